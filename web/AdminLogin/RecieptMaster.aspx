<%@ Page Language="C#" AutoEventWireup="true" Inherits="AdminLogin_RecieptMaster" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Receipt types</title></head>
<body>
<form id="form1" runat="server">
    <h2>Receipt types</h2>
    <p>Code <asp:TextBox ID="txtCode" runat="server" ReadOnly="true" /></p>
    <p>Receipt name <asp:TextBox ID="txtReceiptName" runat="server" AutoPostBack="true" OnTextChanged="txtReceiptName_TextChanged" />
        <ajaxToolkit:AutoCompleteExtender ID="txtReceiptName_AutoCompleteExtender" runat="server" TargetControlID="txtReceiptName" ServicePath="~/AutoComplete.asmx" ServiceMethod="GetReceipt" MinimumPrefixLength="1" /></p>
    <p>Working year
        <asp:DropDownList ID="ddlYear" runat="server" DataSourceID="dsYears" DataTextField="Year" DataValueField="ID" AppendDataBoundItems="true">
            <asp:ListItem Value="0">----Select----</asp:ListItem>
        </asp:DropDownList>
    </p>
    <p>Starting no. <asp:TextBox ID="txtStartNo" runat="server" /></p>
    <p>Rate <asp:TextBox ID="txtRate" runat="server" /></p>
    <p>Footer text <asp:TextBox ID="txtFooter" runat="server" /></p>
    <p>
        <asp:CheckBox ID="chkDateForPooja" runat="server" Text="Date of pooja" />
        <asp:CheckBox ID="chkimgNeeded" runat="server" Text="Item images" />
        <asp:CheckBox ID="chkOnline" runat="server" Text="Online" />
        <asp:CheckBox ID="chkDashboard" runat="server" Text="On dashboard" />
    </p>
    <p>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnUpdate" runat="server" Text="Update" Visible="false" OnClick="btnUpdate_Click" />
        <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
    </p>
    <asp:Label ID="EmptyMsg" runat="server" ForeColor="Red" Visible="false" />
    <asp:Label ID="lblMsg" runat="server" /><asp:Label ID="lblEdit" runat="server" Visible="false" />
    <ajaxToolkit:ModalPopupExtender ID="modal_gridPopup" runat="server" TargetControlID="btnShow" PopupControlID="pnlGrid" />
    <asp:Panel ID="pnlGrid" runat="server">
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
            OnSelectedIndexChanged="GridView1_SelectedIndexChanged" OnRowDeleting="GridView1_RowDeleting"
            OnRowDataBound="GridView1_RowDataBound" OnPageIndexChanging="GridView1_PageIndexChanging">
            <Columns>
                <asp:CommandField ShowSelectButton="true" ButtonType="Button" />
                <asp:BoundField DataField="RecieptID" HeaderText="Code" />
                <asp:BoundField DataField="RecieptType" HeaderText="Receipt" />
                <asp:BoundField DataField="StartingNo" HeaderText="Starting no." />
                <asp:BoundField DataField="Year" HeaderText="Year" />
                <asp:BoundField DataField="Price" HeaderText="Rate" />
                <asp:BoundField DataField="DateOf" HeaderText="Date of pooja" />
                <asp:BoundField DataField="ImageNeeded" HeaderText="Item images" />
                <asp:BoundField DataField="ShowOnline" HeaderText="Online" />
                <asp:BoundField DataField="ShowOnDashboard" HeaderText="On dashboard" />
                <asp:CommandField ShowDeleteButton="true" ButtonType="Button" />
            </Columns>
        </asp:GridView>
    </asp:Panel>
    <asp:SqlDataSource ID="dsYears" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>" SelectCommand="Select ID, Year from YearMaster" />
</form>
</body>
</html>
