<%@ Page Language="C#" AutoEventWireup="true" Inherits="Payment" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Payment</title></head>
<body>
<form id="form1" runat="server">
    <h2>Payment</h2>
    <p>Receipt <asp:TextBox ID="txtReciept" runat="server" ReadOnly="true" /></p>
    <p>Amount <asp:TextBox ID="txtAmount" runat="server" ReadOnly="true" /></p>
    <p>Name <asp:TextBox ID="txtName" runat="server" /></p>
    <p>E-mail <asp:TextBox ID="txtMailID" runat="server" /></p>
    <p>Mobile no. <asp:TextBox ID="txtMobNumber" runat="server" /></p>
    <asp:HiddenField ID="txnid" runat="server" />
    <asp:HiddenField ID="key" runat="server" />
    <asp:HiddenField ID="salt" runat="server" />
    <asp:HiddenField ID="hash" runat="server" />
    <p><asp:Button ID="btnPayNow" runat="server" Text="Pay Now" OnClick="btnPayNow_Click" /></p>
</form>
</body>
</html>
