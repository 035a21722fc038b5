<%@ Page Language="C#" AutoEventWireup="true" Inherits="AdminLogin_UserMaster" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Users</title></head>
<body>
<form id="form1" runat="server">
    <h2>Users <asp:Label ID="lblID" runat="server" /></h2>
    <p>Name <asp:TextBox ID="txtName" runat="server" /></p>
    <p>User name <asp:TextBox ID="txtUserName" runat="server" /></p>
    <p>Password <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
    <p>Type
        <asp:DropDownList ID="ddlUserType" runat="server">
            <asp:ListItem>Admin</asp:ListItem><asp:ListItem>User</asp:ListItem>
        </asp:DropDownList>
    </p>
    <p>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
    </p>
    <asp:Label ID="lblUserID" runat="server" Visible="false" />
    <table>
        <asp:Repeater ID="rptUsers" runat="server" DataSourceID="dsUsers">
            <ItemTemplate>
                <tr><td><%# Eval("Name") %></td><td><%# Eval("UserName") %></td><td><%# Eval("UserType") %></td>
                    <td><asp:Button ID="btnShowDetails" runat="server" Text="Show" CommandArgument='<%# Eval("ID") %>' OnClick="btnShowDetails_Click" /></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <asp:SqlDataSource ID="dsUsers" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>" SelectCommand="Select ID, Name, UserName, UserType from UserTable" />
</form>
</body>
</html>
