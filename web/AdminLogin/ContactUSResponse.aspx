<%@ Page Language="C#" AutoEventWireup="true" Inherits="AdminLogin_ContactUsResponse" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Contact us response</title></head>
<body>
<form id="form1" runat="server">
    <p>ID <asp:TextBox ID="txtReqID" runat="server" ReadOnly="true" /></p>
    <p>Name <asp:TextBox ID="txtName" runat="server" /></p>
    <p>E-mail <asp:TextBox ID="txtEmailID" runat="server" /></p>
    <p>Message <asp:TextBox ID="txtMsg" runat="server" TextMode="MultiLine" /></p>
    <p>Response <asp:TextBox ID="txtResponse" runat="server" TextMode="MultiLine" Enabled="false" /></p>
    <p><asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" /></p>
    <asp:Label ID="lblMsg" runat="server" ForeColor="Green" /><asp:Label ID="lblError" runat="server" ForeColor="Red" />
    <asp:GridView ID="GridContactUs" runat="server" DataSourceID="dsContactUs" AutoGenerateSelectButton="true" OnSelectedIndexChanged="GridContactUs_SelectedIndexChanged" />
    <asp:SqlDataSource ID="dsContactUs" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>" SelectCommand="spGetContactUs" SelectCommandType="StoredProcedure" />
</form>
</body>
</html>
