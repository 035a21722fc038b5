<%@ Page Language="C#" AutoEventWireup="true" Inherits="AdminLogin_RecieptEntryReport" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Receipt report</title></head>
<body>
<form id="form1" runat="server">
    <h2>Receipt report</h2>
    <p>Receipt type
        <asp:DropDownList ID="ddlReceiptType" runat="server" AppendDataBoundItems="true" AutoPostBack="true" OnSelectedIndexChanged="ddlReceiptType_SelectedIndexChanged">
            <asp:ListItem>All</asp:ListItem>
        </asp:DropDownList>
        Received by
        <asp:DropDownList ID="ddlRecieptBy" runat="server" AppendDataBoundItems="true">
            <asp:ListItem>All</asp:ListItem>
        </asp:DropDownList>
        <asp:Label ID="lblisdeleted" runat="server" Text="Deleted" />
        <asp:DropDownList ID="ddlYes" runat="server">
            <asp:ListItem>----Select----</asp:ListItem><asp:ListItem>Yes</asp:ListItem><asp:ListItem>No</asp:ListItem>
        </asp:DropDownList>
    </p>
    <p>Received from <asp:TextBox ID="txtFromDate" runat="server" /> to <asp:TextBox ID="txtToDate" runat="server" /></p>
    <p><asp:Label ID="lblDateOf" runat="server" Visible="false" /> <asp:TextBox ID="txtPoojaFrom" runat="server" Visible="false" />
        to <asp:TextBox ID="txtPoojaTo" runat="server" /> <asp:Label ID="lblYes" runat="server" Visible="false" /></p>
    <p>
        <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
        <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
    </p>
    <asp:Label ID="lblMsg" runat="server" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound">
        <Columns>
            <asp:BoundField DataField="Sr" HeaderText="Sr" />
            <asp:BoundField DataField="ReceiptNoID" HeaderText="ID" />
            <asp:BoundField DataField="ReceiptNumber" HeaderText="Receipt no." />
            <asp:BoundField DataField="RecieptType" HeaderText="Receipt" />
            <asp:BoundField DataField="Name" HeaderText="Name" />
            <asp:BoundField DataField="PayMode" HeaderText="Pay mode" />
            <asp:BoundField DataField="Amount" HeaderText="Amount" />
            <asp:BoundField DataField="Remarks" HeaderText="Remarks" />
            <asp:BoundField DataField="ReceivedDate" HeaderText="Received" />
            <asp:BoundField DataField="Item" HeaderText="Items" HtmlEncode="false" />
            <asp:BoundField DataField="PoojaDate" HeaderText="Pooja from" />
            <asp:BoundField DataField="ToPoojaDate" HeaderText="Pooja to" />
            <asp:BoundField DataField="RecieverName" HeaderText="Received by" />
            <asp:BoundField DataField="IsDeleted" HeaderText="Deleted" />
        </Columns>
    </asp:GridView>
    <asp:GridView ID="GridView2" runat="server" Visible="false" />
</form>
</body>
</html>
