<%@ Page Language="C#" AutoEventWireup="true" Inherits="AdminLogin_SignIN" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Sign in</title></head>
<body>
<form id="form1" runat="server">
    <h2>Sign in</h2>
    <p>User name <asp:TextBox ID="txtUserName" runat="server" /></p>
    <p>Password <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
    <p><asp:Button ID="btnSignIn" runat="server" Text="Sign in" OnClick="btnSignIn_Click" /></p>
    <asp:Label ID="lblMsg" runat="server" ForeColor="Red" />
</form>
</body>
</html>
