<%@ Page Language="C#" AutoEventWireup="true" Inherits="Failure" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Payment failed</title></head>
<body>
<form id="form1" runat="server">
    <h2><asp:Label ID="lblTranID" runat="server" /></h2>
    <p><a href="Donate.aspx">Back to the donation form</a></p>
</form>
</body>
</html>
