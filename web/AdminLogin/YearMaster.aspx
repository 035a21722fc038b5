<%@ Page Language="C#" AutoEventWireup="true" Inherits="AdminLogin_YearMaster" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Years</title></head>
<body>
<form id="form1" runat="server">
    <h2>Working years</h2>
    <p><asp:Label ID="lblYear" runat="server" Text="Year" />
        <asp:DropDownList ID="ddlYear" runat="server" DataSourceID="dsYears" DataTextField="Year" DataValueField="ID" AppendDataBoundItems="true" AutoPostBack="true" OnSelectedIndexChanged="ddlYear_SelectedIndexChanged">
            <asp:ListItem Value="0">----Select----</asp:ListItem>
        </asp:DropDownList>
    </p>
    <p>Code <asp:TextBox ID="txtCode" runat="server" ReadOnly="true" /></p>
    <p>Start year <asp:TextBox ID="txtStartYear" runat="server" /></p>
    <p>End year <asp:TextBox ID="txtEndYear" runat="server" /></p>
    <p>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnUpdate" runat="server" Text="Update" Visible="false" OnClick="btnUpdate_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
    </p>
    <asp:Label ID="EmptyMsg" runat="server" ForeColor="Red" Visible="false" Text="Enter Start Year and End Year" />
    <asp:Label ID="lblmsg" runat="server" />
    <asp:SqlDataSource ID="dsYears" runat="server" ConnectionString="<%$ ConnectionStrings:ConnectionString %>" SelectCommand="Select ID, Year from YearMaster" />
</form>
</body>
</html>
