<%@ Page Language="C#" AutoEventWireup="true" Inherits="AdminLogin_AddImagesGallery" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Images</title></head>
<body>
<form id="form1" runat="server">
    <h2>Images</h2>
    <p><asp:FileUpload ID="FileUpload1" runat="server" AllowMultiple="true" /> <asp:Button ID="btnUploadImage" runat="server" Text="Upload" OnClick="btnUploadImage_Click" /></p>
    <asp:Repeater ID="DataRepeater" runat="server">
        <ItemTemplate>
            <p><asp:Label ID="lblSrNo" runat="server" Text='<%# Eval("SrNo") %>' /> <%# Eval("ImgName") %>
                <img src='../Images/<%# Eval("ImgName") %>' height="60" alt="" />
                <asp:Button ID="btnDeleteImage" runat="server" Text="Delete" CommandArgument='<%# Eval("ImgName") %>' OnClick="btnDeleteImage_Click" /></p>
        </ItemTemplate>
    </asp:Repeater>
</form>
</body>
</html>
