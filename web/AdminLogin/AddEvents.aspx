<%@ Page Language="C#" AutoEventWireup="true" Inherits="AdminLogin_AddEvents" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Events</title></head>
<body>
<form id="form1" runat="server">
    <h2>Events <asp:Label ID="lblEventID" runat="server" /></h2>
    <p>Name <asp:TextBox ID="txtEventName" runat="server" /></p>
    <p>Short details <asp:TextBox ID="txtEventShortDetails" runat="server" /></p>
    <p>Date <asp:TextBox ID="txtEventDate" runat="server" /></p>
    <p>Details <asp:TextBox ID="txtEventDetails" runat="server" TextMode="MultiLine" /></p>
    <p>Image <asp:FileUpload ID="FileUpload1" runat="server" /> <asp:Button ID="btnUploadImage" runat="server" Text="Upload" OnClick="btnUploadImage_Click" />
        <asp:Label ID="lblEventImage" runat="server" /></p>
    <asp:Repeater ID="DataRepeater" runat="server">
        <ItemTemplate>
            <p><asp:Label ID="lblSrNo" runat="server" Text='<%# Eval("SrNo") %>' /> <%# Eval("ImgNm") %>
                <asp:Button ID="btnDeleteImage" runat="server" Text="Delete" CommandArgument='<%# Eval("ImgNm") %>' OnClick="btnDeleteImage_Click" /></p>
        </ItemTemplate>
    </asp:Repeater>
    <p>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
    </p>
    <asp:Label ID="lblMsg" runat="server" /><asp:Label ID="lblUserID" runat="server" Visible="false" />
    <asp:Repeater ID="Repeater1" runat="server">
        <ItemTemplate>
            <p><%# Eval("EventName") %> (<%# Eval("EventDate") %>)
                <asp:Button ID="btnShowDetails" runat="server" Text="Show details" CommandArgument='<%# Eval("EventID") %>' OnClick="btnShowDetails_Click" /></p>
        </ItemTemplate>
    </asp:Repeater>
</form>
</body>
</html>
