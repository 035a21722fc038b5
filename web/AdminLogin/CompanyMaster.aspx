<%@ Page Language="C#" AutoEventWireup="true" Inherits="AdminLogin_CompanyMaster" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Company</title></head>
<body>
<form id="form1" runat="server">
    <h2>Company details <asp:Label ID="lblID" runat="server" /></h2>
    <p>Company name <asp:TextBox ID="txtCompanyName" runat="server" /></p>
    <p>Registered address <asp:TextBox ID="txtCompanyRegAddress" runat="server" /></p>
    <p>Corporate address <asp:TextBox ID="txtCompanyCorpAddress" runat="server" /></p>
    <p>E-mail <asp:TextBox ID="txtCompanyEMailID" runat="server" /></p>
    <p>Contact no. <asp:TextBox ID="txtContactNo" runat="server" /></p>
    <p>About us (short) <asp:TextBox ID="txtAboutUsShortDesc" runat="server" /></p>
    <p>About us <asp:TextBox ID="txtAboutUsLongDesc" runat="server" /></p>
    <p>Why choose us (short) <asp:TextBox ID="txtWhyChooseUSShort" runat="server" /></p>
    <p>Why choose us <asp:TextBox ID="txtWhyChooseUSLong" runat="server" /></p>
    <p>Twitter <asp:TextBox ID="txtTwitterID" runat="server" /></p>
    <p>Facebook <asp:TextBox ID="txtFacebookID" runat="server" /></p>
    <p>LinkedIn <asp:TextBox ID="txtLinkedInID" runat="server" /></p>
    <p>Instagram <asp:TextBox ID="txtInstagramID" runat="server" /></p>
    <p>Delivery charges <asp:TextBox ID="txtDeliveryCharges" runat="server" /></p>
    <p>Delivery days <asp:TextBox ID="txtDeliveryDays" runat="server" /></p>
    <p>Header logo <asp:FileUpload ID="UploadHeaderlogo" runat="server" /> <asp:Button ID="btnHeaderLogo" runat="server" Text="Upload" OnClick="btnHeaderLogo_Click" />
        <asp:TextBox ID="txtHeaderLogo" runat="server" ReadOnly="true" /> <asp:Image ID="imgHeaderLogo" runat="server" Height="60" /></p>
    <p>Footer logo <asp:FileUpload ID="UploadFooterLogo" runat="server" /> <asp:Button ID="btnFooterLogo" runat="server" Text="Upload" OnClick="btnFooterLogo_Click" />
        <asp:TextBox ID="txtFooterLogo" runat="server" ReadOnly="true" /> <asp:Image ID="imgFooterLogo" runat="server" Height="60" /></p>
    <p>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" OnClick="btnReset_Click" />
    </p>
    <asp:Label ID="lblMsg" runat="server" /><asp:Label ID="lblUserID" runat="server" Visible="false" />
</form>
</body>
</html>
