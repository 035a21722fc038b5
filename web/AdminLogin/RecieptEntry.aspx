<%@ Page Language="C#" AutoEventWireup="true" Inherits="AdminLogin_RecieptEntry" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Receipt entry</title></head>
<body>
<form id="form1" runat="server">
    <h2>Receipt entry</h2>
    <p><asp:Label ID="lblBal" runat="server" /> <asp:Label ID="Label2" runat="server" Text="User type" /> <asp:Label ID="lblUserType" runat="server" /></p>
    <p><asp:Label ID="Label1" runat="server" Text="Receipt type" />
        <asp:DropDownList ID="ddlReceiptType" runat="server" AppendDataBoundItems="true" AutoPostBack="true" OnSelectedIndexChanged="ddlReceiptType_SelectedIndexChanged">
            <asp:ListItem Value="0">----Select----</asp:ListItem>
        </asp:DropDownList>
        Receipt no. <asp:TextBox ID="txtReceiptNo" runat="server" ReadOnly="true" /></p>
    <p><asp:Label ID="Label5" runat="server" Text="Name" /> <asp:TextBox ID="txtName" runat="server" AutoPostBack="true" OnTextChanged="txtName_TextChanged" />
        <ajaxToolkit:AutoCompleteExtender ID="txtName_AutoCompleteExtender" runat="server" TargetControlID="txtName" ServicePath="~/AutoComplete.asmx" ServiceMethod="GetMember" MinimumPrefixLength="6" /></p>
    <p><asp:Label ID="Label7" runat="server" Text="Mobile no." /> <asp:TextBox ID="txtMobNo" runat="server" OnTextChanged="txtMobNo_TextChanged" /></p>
    <p><asp:Label ID="Label8" runat="server" Text="Address" /> <asp:TextBox ID="txtAddress" runat="server" /></p>
    <p><asp:Label ID="Label11" runat="server" Text="E-mail" /> <asp:TextBox ID="txtEmailID" runat="server" /></p>
    <p><asp:Label ID="Label3" runat="server" Text="Date" /> <asp:TextBox ID="txtDate" runat="server" /></p>
    <div id="DateFromRow" runat="server">
        <asp:Label ID="DateOf" runat="server" /> <asp:TextBox ID="txtDateOf" runat="server" />
        <asp:DropDownList ID="drpWhen" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drpWhen_SelectedIndexChanged">
            <asp:ListItem>Daily</asp:ListItem><asp:ListItem>Monday</asp:ListItem><asp:ListItem>Tuesday</asp:ListItem>
            <asp:ListItem>Wednesday</asp:ListItem><asp:ListItem>Thursday</asp:ListItem><asp:ListItem>Friday</asp:ListItem>
            <asp:ListItem>Saturday</asp:ListItem><asp:ListItem>Sunday</asp:ListItem>
        </asp:DropDownList>
    </div>
    <div id="DateToRow" runat="server"><asp:Label ID="Label9" runat="server" Text="To" />
        <asp:TextBox ID="txtDateTo" runat="server" AutoPostBack="true" OnTextChanged="txtDateTo_TextChanged" /> Days <asp:Label ID="lblDays" runat="server" /></div>
    <p><asp:Label ID="Label12" runat="server" Text="Pay mode" />
        <asp:DropDownList ID="drpPayMode" runat="server">
            <asp:ListItem>Cash</asp:ListItem><asp:ListItem>Cheque</asp:ListItem><asp:ListItem>Online</asp:ListItem>
        </asp:DropDownList>
    </p>
    <p><asp:Label ID="Label4" runat="server" Text="Amount" /> <asp:TextBox ID="txtAmt" runat="server" /></p>
    <p><asp:Label ID="Label10" runat="server" Text="Remarks" /> <asp:TextBox ID="txtRemarks" runat="server" /></p>
    <p><asp:Label ID="Label6" runat="server" Text="Received by" /> <asp:TextBox ID="txtRcvrname" runat="server" /></p>
    <div id="ImageCaptureOption" runat="server" visible="false">
        <p><asp:FileUpload ID="FileImg1" runat="server" /> <asp:TextBox ID="txtimg1" runat="server" /> <asp:Button ID="btnImg1" runat="server" Text="Upload" OnClick="btnImg1_Click" />
            <asp:TextBox ID="txtUPimg1" runat="server" ReadOnly="true" /> <asp:Image ID="img1" runat="server" Height="60" /></p>
        <p><asp:FileUpload ID="FileImg2" runat="server" /> <asp:TextBox ID="txtimg2" runat="server" /> <asp:Button ID="btnImg2" runat="server" Text="Upload" OnClick="btnImg2_Click" />
            <asp:TextBox ID="txtUPimg2" runat="server" ReadOnly="true" /> <asp:Image ID="img2" runat="server" Height="60" /></p>
        <p><asp:FileUpload ID="FileImg3" runat="server" /> <asp:TextBox ID="txtimg3" runat="server" /> <asp:Button ID="btnImg3" runat="server" Text="Upload" OnClick="btnImg3_Click" />
            <asp:TextBox ID="txtUPimg3" runat="server" ReadOnly="true" /> <asp:Image ID="img3" runat="server" Height="60" /></p>
        <p><asp:FileUpload ID="FileImg4" runat="server" /> <asp:TextBox ID="txtimg4" runat="server" /> <asp:Button ID="btnImg4" runat="server" Text="Upload" OnClick="btnImg4_Click" />
            <asp:TextBox ID="txtUPimg4" runat="server" ReadOnly="true" /> <asp:Image ID="img4" runat="server" Height="60" /></p>
    </div>
    <p>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnUpdate" runat="server" Text="Update" Visible="false" OnClick="btnUpdate_Click" />
        <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
        <asp:Button ID="btnPrint" runat="server" Text="Print" OnClick="btnPrint_Click" />
        <asp:Button ID="btnSMS" runat="server" Text="Resend SMS" Visible="false" OnClick="btnSMS_Click" />
        <asp:Button ID="btnDelete" runat="server" Text="Delete" Visible="false" OnClick="btnDelete_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
    </p>
    <asp:Label ID="EmptyMsg" runat="server" ForeColor="Red" Visible="false" />
    <asp:Label ID="lblMsg" runat="server" />
    <asp:Panel ID="Panel1" runat="server" Visible="false">
        <asp:Label ID="lblAmount" runat="server" /><asp:Label ID="lblImgNeeded" runat="server" /><asp:Label ID="lblYes" runat="server" />
        <asp:Label ID="lblId" runat="server" /><asp:Label ID="lblEdit" runat="server" /><asp:Label ID="lblYear" runat="server" /><asp:Label ID="lblDateOF" runat="server" />
    </asp:Panel>
    <asp:HiddenField ID="HiddenField4Grid" runat="server" />
    <ajaxToolkit:ModalPopupExtender ID="modal_gridPopup" runat="server" TargetControlID="HiddenField4Grid" PopupControlID="pnlGrid" OkControlID="btnPopupOk1" />
    <asp:Panel ID="pnlGrid" runat="server">
        <asp:GridView ID="GridView1" runat="server" AllowPaging="true" PageSize="20"
            OnSelectedIndexChanged="GridView1_SelectedIndexChanged" OnRowDeleting="GridView1_RowDeleting"
            OnRowDataBound="GridView1_RowDataBound" OnPageIndexChanging="GridView1_PageIndexChanging">
            <Columns>
                <asp:CommandField ShowSelectButton="true" ShowDeleteButton="true" ButtonType="Button" />
            </Columns>
        </asp:GridView>
        <asp:LinkButton ID="btnPopupOk1" runat="server" Text="Close" />
    </asp:Panel>
</form>
</body>
</html>
