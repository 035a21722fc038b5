/*
 * Drives the admin sign-in and dashboard pages through SiteClient and checks database effects with
 * a DBFunction. The first test checks three things: an anonymous dashboard request lands on
 * sign-in, a wrong password shows a message and leaves access blocked, and a valid sign-in reaches
 * the dashboard. The second test inserts a contact message, opens it from the dashboard grid, and
 * checks that sending a response marks it read.
 */
using System.Collections.Generic;
using MideVia.classes;
using Xunit;

/// <summary>
/// Shares the "site" collection with the other page tests, so xUnit runs them one after another
/// rather than in parallel against the same site and database.
/// </summary>
[Collection("site")]
public class AdminTests
{
    DBFunction dbf = new DBFunction();

    [Fact]
    public void SignInChecksThePasswordAndOpensTheDashboard()
    {
        SiteClient c = new SiteClient();
        c.Get("AdminLogin/Dashboard.aspx");
        Assert.EndsWith("/AdminLogin/SignIN.aspx", c.Url.AbsolutePath);
        c.Post("btnSignIn", new Dictionary<string, string> { { "txtUserName", "admin" }, { "txtPassword", "wrong" } });
        Assert.Equal("Wrong user name or password", c.Text("lblMsg"));
        // Requested relative to the sign-in page, so a failed sign-in must still leave the
        // dashboard redirecting away.
        c.Get("Dashboard.aspx");
        Assert.EndsWith("/SignIN.aspx", c.Url.AbsolutePath);

        c = SiteClient.SignedIn();
        Assert.EndsWith("/AdminLogin/Dashboard.aspx", c.Url.AbsolutePath);
        // The visitor counter must be a positive whole number; int.Parse throws if the text is not
        // numeric.
        Assert.True(int.Parse(c.Text("visitors")) > 0);
    }

    [Fact]
    public void DashboardContactRowOpensItsResponseWhichMarksItRead()
    {
        dbf.insertQuery("insert into ContactUs (ContactName, ContactMailID, ContactMessage) values (N'Asha', N'asha@example.org', N'Timings of the aarti?')");
        string id = dbf.selectSingle("select ID from ContactUs where ContactName=N'Asha'");
        SiteClient c = SiteClient.SignedIn();
        Assert.Contains("Timings of the aarti?", c.Html);
        // Counts the Select$ postback links after the grid name and subtracts one, giving the
        // zero-based index of the last row, where the message just inserted is expected; for
        // example, three links give row 2.
        int row = System.Text.RegularExpressions.Regex.Matches(c.Html.Substring(c.Html.IndexOf("GridContactUs")), "Select\\$").Count - 1;
        c.Post("GridContactUs|Select$" + row);
        Assert.Equal("/AdminLogin/ContactUSResponse.aspx?ID=" + id, c.Url.PathAndQuery);
        Assert.Equal("Asha", c.Text("txtName"));
        Assert.Equal("asha@example.org", c.Text("txtEmailID"));
        c.Post("btnSubmit");
        Assert.Equal("Response sending Successfull", c.Text("lblMsg"));
        // Sending the response must set the message's Status to Read.
        Assert.Equal("Read", dbf.selectSingle("select Status from ContactUs where ID=" + id));
        Assert.DoesNotContain("Timings of the aarti?", c.Get("ContactUSResponse.aspx?ID=" + id));
    }
}
