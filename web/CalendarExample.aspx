<%@ Page Language="C#" %>
<!DOCTYPE html>
<script runat="server">
    // an example of the DataBindCalendar control: ?date=... is bound to BindDate and shown selected
    protected void Page_Load(object sender, EventArgs e)
    {
        calDate.DataBind();
        calDate.VisibleDate = calDate.SelectedDate;
    }
</script>
<html>
<head runat="server"><title>Calendar</title></head>
<body>
<form id="form1" runat="server">
    <cc1:DataBindCalendar ID="calDate" runat="server" BindDate='<%# Request.QueryString["date"] %>' SelectedDayStyle-CssClass="selected" />
</form>
</body>
</html>
