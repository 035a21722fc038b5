<%@ Page Language="C#" AutoEventWireup="true" Inherits="Success" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Payment successful</title></head>
<body>
<form id="form1" runat="server">
    <h2><asp:Label ID="lblTranID" runat="server" /></h2>
    <p>Receipt no. <asp:Label ID="lblRecieptNo" runat="server" /></p>
    <p>Receipt type <asp:Label ID="lblRecType" runat="server" /></p>
    <p>Amount <asp:Label ID="lblAmount" runat="server" /></p>
    <p>Mobile no. <asp:Label ID="lblMobileNo" runat="server" /></p>
    <p>When <asp:Label ID="lblWhenn" runat="server" /> <asp:Label ID="lblDateOF" runat="server" Visible="false" /></p>
    <p>From <asp:TextBox ID="txtDateOf" runat="server" ReadOnly="true" /> to <asp:TextBox ID="txtDateTo" runat="server" ReadOnly="true" /></p>
    <asp:Label ID="lblMsg" runat="server" ForeColor="Red" />
</form>
</body>
</html>
