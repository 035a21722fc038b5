/*
 * Tests the admin master pages for company details, users and years through a signed-in
 * SiteClient, checking each save on the page and in the database. MakeFile is the helper the other
 * test classes also use to create upload files. The company test saves, reloads, uploads a header
 * logo and updates. The user test creates a user who can sign in but cannot open user
 * administration. The year test walks through validation, add and update, then ends with a
 * postback from a session that has ended.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using MideVia.classes;
using Xunit;

[Collection("site")]
public class MasterTests
{
    DBFunction dbf = new DBFunction();

    //a small file the test makes: a PNG header is enough for the pages, which look at names only
    public static string MakeFile(string name)
    {
        // The file goes in the temp folder under the given name, so repeated calls with the same
        // name overwrite it, and the upload keeps that name.
        string path = Path.Combine(Path.GetTempPath(), name);
        // Eleven bytes in all, which is the length the logo download is later checked against.
        File.WriteAllBytes(path, new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 1, 2, 3 });
        return path;
    }

    [Fact]
    public void CompanyMasterSavesThenUpdatesWithItsLogo()
    {
        SiteClient c = SiteClient.SignedIn();
        c.Get("CompanyMaster.aspx");
        c.Post("btnSave", new Dictionary<string, string> { { "txtCompanyName", "Temple Trust" }, { "txtContactNo", "020-1234" } });
        Assert.Contains("CompanyDetails added successfully", c.Html);
        c.Get("CompanyMaster.aspx");
        Assert.Equal("Temple Trust", c.Text("txtCompanyName"));
        // Once a company row exists, the save button reads Update.
        Assert.Equal("Update", c.Text("btnSave"));

        c.Post("btnHeaderLogo", null, new Dictionary<string, string> { { "UploadHeaderlogo", MakeFile("header-logo.png") } });
        Assert.Equal("Header Image uploaded successfully", c.Text("lblMsg"));
        // The path is stored app-relative with ~, while the page renders it as ../ relative to the
        // admin folder.
        Assert.Equal("~/CompanyImages/header-logo.png", c.Text("txtHeaderLogo"));
        Assert.Contains("src=\"../CompanyImages/header-logo.png\"", c.Html);
        // Downloading the logo by URL shows it was saved under the web root and is served with its
        // full eleven bytes.
        Assert.Equal(11, new WebClient().DownloadData(SiteClient.Root + "CompanyImages/header-logo.png").Length);

        // Only the name is posted; the count of 1 and the kept logo and contact number show that
        // the one row was updated, not added to.
        c.Post("btnSave", new Dictionary<string, string> { { "txtCompanyName", "Temple Trust Pune" } });
        Assert.Equal("1|Temple Trust Pune|~/CompanyImages/header-logo.png|020-1234",
            dbf.selectSingle("select convert(varchar(5), count(*)) + '|' + max(CompanyName) + '|' + max(HeaderLogo) + '|' + max(ContactNo) from tbl_CompanyDetails"));
    }

    [Fact]
    public void UserMasterAddsAUserWhoSignsInAndUpdatesIt()
    {
        SiteClient c = SiteClient.SignedIn();
        c.Get("UserMaster.aspx");
        c.Post("btnSave", new Dictionary<string, string> { { "txtName", "Priya" }, { "txtUserName", "priya" }, { "txtPassword", "secret1" }, { "ddlUserType", "User" } });
        Assert.Contains("User added successfully", c.Html);
        // The stored password must not equal the typed one.
        Assert.NotEqual("secret1", dbf.selectSingle("select Password from UserTable where UserName='priya'"));

        SiteClient priya = SiteClient.SignedIn("priya", "secret1");
        Assert.EndsWith("/Dashboard.aspx", priya.Url.AbsolutePath);
        priya.Get("UserMaster.aspx");
        // A User-type account asking for the user master is sent back to the dashboard.
        Assert.EndsWith("/Dashboard.aspx", priya.Url.AbsolutePath);

        c.Get("UserMaster.aspx");
        string id = dbf.selectSingle("select ID from UserTable where UserName='priya'");
        // Lazy matching finds the first show-details button after the Priya cell, which is the one
        // in that user's row.
        System.Text.RegularExpressions.Match show = System.Text.RegularExpressions.Regex.Match(c.Html, "Priya</td>.*?name=\"([^\"]*btnShowDetails)\"", System.Text.RegularExpressions.RegexOptions.Singleline);
        c.Post(show.Groups[1].Value);
        // The edit form must not echo the password.
        Assert.DoesNotContain("secret1", c.Html);
        Assert.Equal(id, c.Text("lblID"));
        c.Post("btnSave", new Dictionary<string, string> { { "txtName", "Priya Joshi" } });
        // Posting only a new name must keep the user type, and the old password must still sign
        // in.
        Assert.Equal("Priya Joshi|User", dbf.selectSingle("select Name + '|' + UserType from UserTable where ID=" + id));
        Assert.EndsWith("/Dashboard.aspx", SiteClient.SignedIn("priya", "secret1").Url.AbsolutePath);
    }

    [Fact]
    public void YearMasterAddsChecksAndUpdatesYears()
    {
        SiteClient c = SiteClient.SignedIn();
        c.Get("YearMaster.aspx");
        string code = c.Text("txtCode");
        // The code box is prefilled with one more than the highest year ID, the same value maxID
        // gives.
        Assert.Equal(dbf.maxID("Select MAX(ID) from YearMaster").ToString(), code);

        c.Post("btnSave", new Dictionary<string, string> { { "txtStartYear", "" }, { "txtEndYear", "" } });
        Assert.Equal("Enter Start Year and End Year", c.Text("EmptyMsg"));
        // A span of two years, 2030 to 2032, is rejected, and so is the letter O in 2O30; 2030 to
        // 2031 is then accepted.
        c.Post("btnSave", new Dictionary<string, string> { { "txtStartYear", "2030" }, { "txtEndYear", "2032" } });
        Assert.Equal("Please check Start Year and End Year", c.Text("lblmsg"));
        c.Post("btnSave", new Dictionary<string, string> { { "txtStartYear", "2O30" }, { "txtEndYear", "2031" } });
        Assert.Equal("Please check Start Year and End Year", c.Text("lblmsg"));
        c.Post("btnSave", new Dictionary<string, string> { { "txtStartYear", "2030" }, { "txtEndYear", "2031" } });
        Assert.Equal("Year Added Successfully", c.Text("lblmsg"));
        // The stored Year label joins the two years as 2030-2031.
        Assert.Equal("2030-2031", dbf.selectSingle("select Year from YearMaster where ID=" + code));

        c.Get("YearMaster.aspx");
        // Choosing the new year in the drop-down loads it for editing.
        c.Post("ddlYear|", new Dictionary<string, string> { { "ddlYear", code } });
        Assert.Equal("2030", c.Text("txtStartYear"));
        // An empty end year is rejected on update as well.
        c.Post("btnUpdate", new Dictionary<string, string> { { "txtStartYear", "2031" }, { "txtEndYear", "" } });
        Assert.Equal("Please check Start Year and End Year", c.Text("lblmsg"));
        c.Post("btnUpdate", new Dictionary<string, string> { { "txtStartYear", "2031" }, { "txtEndYear", "2032" } });
        Assert.Equal("Year Updated Successfully", c.Text("lblmsg"));
        Assert.Equal("2031-2032", dbf.selectSingle("select Year from YearMaster where ID=" + code));

        //the session has ended: a postback of the page saves nothing and goes to sign in
        SiteClient expired = new SiteClient { Url = c.Url, Html = c.Html };
        expired.Post("btnSave", new Dictionary<string, string> { { "txtStartYear", "2040" }, { "txtEndYear", "2041" } });
        // Both the redirect and the absent 2040-2041 row show that the save did not happen.
        Assert.EndsWith("/SignIN.aspx", expired.Url.AbsolutePath);
        Assert.Equal("no", dbf.selectSingle("select Year from YearMaster where Year='2040-2041'"));
    }
}
