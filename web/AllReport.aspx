<%@ Page Language="C#" AutoEventWireup="true" Inherits="AllReport" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Receipt</title></head>
<body>
<form id="form1" runat="server">
    <h2>Receipt</h2>
    <p>Receipt no. <asp:Label ID="lblReceiptNumber" runat="server" /> Date <asp:Label ID="lblDate" runat="server" /></p>
    <p>Received from <asp:Label ID="lblName" runat="server" /></p>
    <p>On account of <asp:Label ID="lblType" runat="server" /></p>
    <p>Amount Rs <asp:Label ID="lblAmount" runat="server" /> by <asp:Label ID="lblPayMode" runat="server" /></p>
    <p><asp:Label ID="lblRemarks" runat="server" /></p>
    <p><asp:Label ID="lblFooter" runat="server" /></p>
</form>
</body>
</html>
