<%@ Page Language="C#" AutoEventWireup="true" Inherits="AdminLogin_Dashboard" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Dashboard</title></head>
<body>
<form id="form1" runat="server">
    <p>
        <a href="RecieptEntry.aspx">Receipt entry</a> | <a href="RecieptEntryReport.aspx">Receipt report</a> |
        <a href="RecieptMaster.aspx">Receipt types</a> | <a href="YearMaster.aspx">Years</a> | <a href="UserMaster.aspx">Users</a> |
        <a href="CompanyMaster.aspx">Company</a> | <a href="AddEvents.aspx">Events</a> | <a href="UpdateEvents.aspx">Update events</a> |
        <a href="AddImages.aspx">Images</a> | <a href="AddImagesGallery.aspx">Gallery</a> | <a href="ContactUSResponse.aspx?ID=0">Contact us</a>
    </p>
    <p>Visitors: <span id="visitors"><%= Application["NoOfVisitors"] %></span></p>
    <h3>Receipts</h3>
    <asp:GridView ID="GridDashboard" runat="server" />
    <h3>Online receipts</h3>
    <asp:GridView ID="GridOnlineReciept" runat="server" />
    <h3>Contact us</h3>
    <asp:GridView ID="GridContactUs" runat="server" AutoGenerateSelectButton="true" OnSelectedIndexChanged="GridContactUs_SelectedIndexChanged" />
</form>
</body>
</html>
