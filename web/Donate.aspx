<%@ Page Language="C#" AutoEventWireup="true" Inherits="Donate" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Donate</title></head>
<body>
<form id="form1" runat="server">
    <h2>Donation</h2>
    <div id="hiddenDiv" runat="server"></div>
    <p>Receipt type
        <asp:DropDownList ID="ddlReceiptType" runat="server" AppendDataBoundItems="true" AutoPostBack="true" OnSelectedIndexChanged="ddlReceiptType_SelectedIndexChanged">
            <asp:ListItem Value="0">----Select----</asp:ListItem>
        </asp:DropDownList>
        Receipt no. <asp:TextBox ID="txtReceiptNo" runat="server" ReadOnly="true" />
    </p>
    <p>Name <asp:TextBox ID="txtName" runat="server" /></p>
    <p>Mobile no. <asp:TextBox ID="txtMobNo" runat="server" /></p>
    <p>Address <asp:TextBox ID="txtAddress" runat="server" /></p>
    <p>E-mail <asp:TextBox ID="txtEmailID" runat="server" /></p>
    <p>Date <asp:TextBox ID="txtDate" runat="server" /></p>
    <div id="DateFromRow" runat="server">
        <asp:Label ID="DateOf" runat="server" /> <asp:TextBox ID="txtDateOf" runat="server" />
        <asp:DropDownList ID="drpWhen" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drpWhen_SelectedIndexChanged">
            <asp:ListItem>Daily</asp:ListItem><asp:ListItem>Monday</asp:ListItem><asp:ListItem>Tuesday</asp:ListItem>
            <asp:ListItem>Wednesday</asp:ListItem><asp:ListItem>Thursday</asp:ListItem><asp:ListItem>Friday</asp:ListItem>
            <asp:ListItem>Saturday</asp:ListItem><asp:ListItem>Sunday</asp:ListItem>
        </asp:DropDownList>
    </div>
    <div id="DateToRow" runat="server">To <asp:TextBox ID="txtDateTo" runat="server" AutoPostBack="true" OnTextChanged="txtDateTo_TextChanged" /> Days <asp:Label ID="lblDays" runat="server" /></div>
    <p>Pay mode
        <asp:DropDownList ID="drpPayMode" runat="server">
            <asp:ListItem>Online</asp:ListItem><asp:ListItem>Cash</asp:ListItem><asp:ListItem>Cheque</asp:ListItem>
        </asp:DropDownList>
    </p>
    <p>Amount <asp:TextBox ID="txtAmt" runat="server" /></p>
    <p>Transaction ID <asp:TextBox ID="txtTransaction" runat="server" /></p>
    <p>Remarks <asp:TextBox ID="txtRemarks" runat="server" /></p>
    <p>Received by <asp:TextBox ID="txtRcvrname" runat="server" /></p>
    <p>
        <asp:Button ID="btnPay" runat="server" Text="Pay" OnClick="btnPay_Click" />
        <asp:Button ID="btnPayNow" runat="server" Text="Pay Now" OnClick="btnPayNow_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
    </p>
    <asp:Label ID="EmptyMsg" runat="server" ForeColor="Red" Visible="false" />
    <asp:Label ID="lblMsg" runat="server" ForeColor="Red" />
    <div style="display:none">
        <asp:Label ID="lblId" runat="server" /><asp:Label ID="lblDateOF" runat="server" /><asp:Label ID="lblImgNeeded" runat="server" />
        <asp:Label ID="lblYear" runat="server" /><asp:Label ID="lblAmount" runat="server" /><asp:Label ID="lblYes" runat="server" />
    </div>
</form>
</body>
</html>
