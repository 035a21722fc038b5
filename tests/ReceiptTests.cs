/*
 * Drives the receipt pages of the running site through SiteClient, then checks both the returned
 * HTML and the database rows through DBFunction. Each test first calls DonateTests.ReceiptTypes()
 * and signs in, and then relies on receipt type ids 901 to 904 and year id 90. The tests cover
 * receipt types, receipt entries with their SMS and image uploads, the entry report with its Excel
 * export, and the printable receipt page. Extra rows are inserted straight into the tables with
 * fixed ids and are later marked deleted by setting isDeleted to 'y', never removed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using MideVia.classes;
using Xunit;

/// <summary>
/// xUnit runs the tests of one collection one after another, so these never run alongside other
/// "site" classes that share the same site and database.
/// </summary>
[Collection("site")]
public class ReceiptTests
{
    /// <summary>
    /// Runs raw SQL to set up rows and to read back what the pages wrote.
    /// </summary>
    DBFunction dbf = new DBFunction();

    /// <summary>
    /// Reads the text served by the outbox on a separate local port; the SMS tests search it for a
    /// mobile number and message pair. Proxy is null so no system proxy is used, and UTF-8 keeps
    /// non-ASCII message text comparable.
    /// </summary>
    static string Outbox()
    {
        WebClient web = new WebClient { Proxy = null, Encoding = System.Text.Encoding.UTF8 };
        return web.DownloadString("http://127.0.0.1:18090/outbox");
    }

    [Fact]
    public void RecieptMasterAddsShowsUpdatesLoadsAndDeletesATypeOnlyWithoutEntries()
    {
        DonateTests.ReceiptTypes();
        SiteClient c = SiteClient.SignedIn();
        c.Get("RecieptMaster.aspx");
        string code = c.Text("txtCode");
        // The code box of a new type must match what dbf.maxID gives for this query, compared as
        // text.
        Assert.Equal(dbf.maxID("Select MAX(RecieptID) from ReceiptMaster").ToString(), code);
        c.Post("btnSave");
        // Save with every field empty lists the missing required fields; the doubled spaces belong
        // to the expected message and must match exactly.
        Assert.Equal("Enter  Working Year , Start Number,  Reciept Name,", c.Text("EmptyMsg"));
        c.Post("btnSave", new Dictionary<string, string> { { "txtReceiptName", "Annadaan" }, { "ddlYear", "90" }, { "txtStartNo", "3001" }, { "txtRate", "51" }, { "txtFooter", "Thanks" }, { "chkOnline", "on" } });
        Assert.Equal("Receipt Added Successfully", c.Text("lblMsg"));
        // Columns are joined with '|' (numbers through convert to varchar(9)): name, start number
        // 3001, year 90, DateOf 'n', ImageNeeded 'n', price 51, ShowOnline 'y' from the checked
        // chkOnline, ShowOnDashboard 'n'.
        Assert.Equal("Annadaan|3001|90|n|n|51|y|n", dbf.selectSingle("select RecieptType + '|' + convert(varchar(9), StartingNo) + '|' + convert(varchar(9), YearID) + '|' + DateOf + '|' + ImageNeeded + '|' + convert(varchar(9), Price) + '|' + ShowOnline + '|' + ShowOnDashboard from ReceiptMaster where RecieptID=" + code));

        // The grid is only rendered after Show is clicked.
        Assert.DoesNotContain("GridView1", c.Html);
        c.Post("btnShow");
        // RowButton returns "target|argument" for the Select button in the row whose cell equals
        // the code, so Post raises that postback.
        c.Post(c.RowButton(code, "Select"));
        Assert.Equal("Annadaan", c.Text("txtReceiptName"));
        Assert.Equal("51", c.Text("txtRate"));
        c.Post("btnUpdate", new Dictionary<string, string> { { "txtRate", "61" } });
        Assert.Equal("Receipt Updated Successfully", c.Text("lblMsg"));
        Assert.Equal("61", dbf.selectSingle("select Price from ReceiptMaster where RecieptID=" + code));
        // After the update the code box already holds the next id, so it is read before the second
        // Save to find that row.
        string next = c.Text("txtCode");
        c.Post("btnSave", new Dictionary<string, string> { { "txtReceiptName", "Deepdaan" }, { "ddlYear", "90" }, { "txtStartNo", "3501" }, { "txtRate", "" } });
        Assert.Equal("Receipt Added Successfully", c.Text("lblMsg"));
        // An empty rate is stored as price 0.
        Assert.Equal("Deepdaan|0", dbf.selectSingle("select RecieptType + '|' + convert(varchar(9), Price) from ReceiptMaster where RecieptID=" + next));

        //a row on the grid's second page loads that row's receipt
        for (int i = 1; i <= 20; i++)
            dbf.insertQuery("insert into ReceiptMaster (RecieptID, RecieptType, StartingNo, YearID, DateOf, isDeleted, Price, ShowOnline) values (" + (9500 + i) + ", N'Filler " + i + "', 1, 90, 'n', 'n', 1, 'n')");
        // The 20 filler rows, ids 9501 to 9520, spread the grid over more than one page; "Page$2"
        // is the pager argument the grid posts.
        c.Post("btnShow");
        c.Post("GridView1|Page$2");
        c.Post(c.RowButton("9520", "Select"));
        // Select on the second page must load the record shown in that row, here 9520.
        Assert.Equal("9520", c.Text("txtCode"));
        Assert.Equal("Filler 20", c.Text("txtReceiptName"));
        // The fillers are marked deleted so that later grids in this test do not show them.
        dbf.insertQuery("update ReceiptMaster set isDeleted='y' where RecieptID > 9500 and RecieptID <= 9520");

        //the session has ended: a postback of the page saves nothing and goes to sign in
        SiteClient expired = new SiteClient { Url = c.Url, Html = c.Html };
        // This client has the page's URL and HTML but its own empty cookie container, so the form
        // is posted without the session cookie.
        expired.Post("btnUpdate", new Dictionary<string, string> { { "txtRate", "71" } });
        Assert.EndsWith("/SignIN.aspx", expired.Url.AbsolutePath);
        // The price of 9520 is still the 1 inserted above, so nothing from the expired postback
        // was written.
        Assert.Equal("1", dbf.selectSingle("select Price from ReceiptMaster where RecieptID=9520"));

        c.Get("RecieptMaster.aspx");
        // Typing "name#code" into the name box raises its change postback (empty argument), which
        // loads that type by its code.
        c.Post("txtReceiptName|", new Dictionary<string, string> { { "txtReceiptName", "Annadaan#" + code } });
        Assert.Equal(code, c.Text("txtCode"));
        Assert.Equal("Thanks", c.Text("txtFooter"));
        Assert.Equal("Update", c.Text("btnUpdate"));

        // An entry that is not deleted and points at the type blocks deleting it; once that
        // entry's IsDeleted is 'y', the same delete succeeds.
        dbf.insertQuery("insert into RecieptEntry (ReceiptNoID, ReceiptTypeID, ReceiptNumber, Name, IsDeleted) values (8801, " + code + ", 3001, N'Guest', 'n')");
        c.Get("RecieptMaster.aspx");
        c.Post("btnShow");
        c.Post(c.RowButton(code, "Delete"));
        Assert.Equal("Can not Delete this Reciept as Reciept Entry of this reciept already Exists", c.Text("lblMsg"));
        dbf.insertQuery("update RecieptEntry set IsDeleted='y' where ReceiptNoID=8801");
        c.Post("btnShow");
        c.Post(c.RowButton(code, "Delete"));
        Assert.Equal("Receipt Deleted Successfully", c.Text("lblMsg"));
        // Deleting a type keeps the row and sets isDeleted to 'y'.
        Assert.Equal("y", dbf.selectSingle("select isDeleted from ReceiptMaster where RecieptID=" + code));
    }

    [Fact]
    public void RecieptEntrySavesSendsSmsTakesImagesAndIsShownUpdatedPrintedAndDeleted()
    {
        DonateTests.ReceiptTypes();
        SiteClient c = SiteClient.SignedIn();
        c.Get("RecieptEntry.aspx");
        // The SMS credit balance is shown as soon as the page opens.
        Assert.StartsWith("SMS Credits : ", c.Text("lblBal"));

        // "ddlReceiptType|" posts the type list's change event, which fills the rate-based amount.
        c.Post("ddlReceiptType|", new Dictionary<string, string> { { "ddlReceiptType", "901" } });
        DateTime today = DateTime.Today;
        // From today to today+13 there are two days with today's weekday (day 0 and day 7), so the
        // amount is 2 × 100 = 200 and the remark reads "Total 2" plus the day. The end date is
        // sent as dd/MM/yyyy.
        c.Post("drpWhen|", new Dictionary<string, string> { { "drpWhen", today.DayOfWeek.ToString() }, { "txtDateTo", today.AddDays(13).ToString("dd/MM/yyyy") } });
        Assert.Equal("200", c.Text("txtAmt"));
        Assert.Equal("Total 2 " + today.DayOfWeek, c.Text("txtRemarks"));
        // Daily from today to today+2 is 3 days, so 3 × 100 = 300.
        c.Post("drpWhen|", new Dictionary<string, string> { { "drpWhen", "Daily" }, { "txtDateTo", today.AddDays(2).ToString("dd/MM/yyyy") } });
        Assert.Equal("300", c.Text("txtAmt"));

        c.Get("RecieptEntry.aspx");
        c.Post("ddlReceiptType|", new Dictionary<string, string> { { "ddlReceiptType", "904" } });
        Assert.Equal("50", c.Text("txtAmt"));
        string number = c.Text("txtReceiptNo");
        // "name#mobile" typed in the name box is split into the name and mobile boxes.
        c.Post("txtName|", new Dictionary<string, string> { { "txtName", "Ramesh#9800000003" } });
        Assert.Equal("Ramesh", c.Text("txtName"));
        Assert.Equal("9800000003", c.Text("txtMobNo"));
        c.Post("btnSave");
        Assert.Equal("Receipt Entry Successfull", c.Text("lblMsg"));
        // The entry is found by its name, so that name must occur only once in RecieptEntry.
        string id = dbf.selectSingle("select ReceiptNoID from RecieptEntry where Name=N'Ramesh'");
        // EntryDateTime must lie within the last five minutes of the test machine's clock.
        Assert.InRange(DateTime.Parse(dbf.selectSingle("select EntryDateTime from RecieptEntry where Name=N'Ramesh'")), DateTime.Now.AddMinutes(-5), DateTime.Now);
        // The SMS text is built from the amount, the type name and the receipt number shown on the
        // page, and must appear in the outbox with the mobile number.
        string sms = "Received Rs 50 On A/c of Office only , Vide Rec. No.-" + number + ". EXAMPLE CHARITY TRUST";
        Assert.Contains("{\"number\": \"9800000003\", \"message\": \"" + sms + "\"", Outbox());

        // The files entry is posted as the FileImg1 upload; SiteClient reads the value as a file
        // path.
        c.Post("btnImg1", null, new Dictionary<string, string> { { "FileImg1", MasterTests.MakeFile("lamp.png") } });
        // Uploaded images are named "<entry id>-<receipt number>-1.png", e.g. id 12 with number
        // 3001 gives "12-3001-1.png".
        string image = id + "-" + number + "-1.png";
        Assert.Equal(image, c.Text("txtUPimg1"));
        Assert.True(File.Exists(Path.Combine(SiteClient.WebRoot, "AdminLogin/DonationItems/" + image)));
        // RecieptImages stores "./DonationItems/<name>", and the entry's items column lists the
        // name followed by ", ".
        Assert.Equal("./DonationItems/" + image + "|" + image + ", ", dbf.selectSingle("select ImageURL + '|' + (select items from RecieptEntry where ReceiptNoID=" + id + ") from RecieptImages where ReceiptNoID=" + id));

        c.Get("RecieptEntry.aspx");
        c.Post("btnShow");
        c.Post(c.RowButton(id, "Select"));
        Assert.Equal("Ramesh", c.Text("txtName"));
        // The selected entry shows the type list with its placeholder option 0 and type 904
        // selected.
        Assert.Contains("<option value=\"0\">----Select----</option>", c.Html);
        Assert.Matches("<option selected=\"selected\" value=\"904\">Office only</option>", c.Html);
        Assert.Contains("DonationItems/" + image, c.Html);
        c.Post("btnUpdate", new Dictionary<string, string> { { "txtAmt", "75" } });
        Assert.Equal("75", dbf.selectSingle("select Amount from RecieptEntry where ReceiptNoID=" + id));
        // Matches are counted before and after Resend, so older messages to this number do not
        // change the result.
        int sent = Regex.Matches(Outbox(), "9800000003").Count;
        c.Post("btnSMS");
        Assert.Equal(sent + 1, Regex.Matches(Outbox(), "9800000003").Count);

        c.Post("btnPrint");
        // Print redirects to AllReport at the site root with the type in ch, the entry id in ch1
        // and the receipt number in ch2.
        Assert.Equal("/AllReport.aspx?ch=904&ch1=" + id + "&ch2=" + number, c.Url.PathAndQuery);
        // Url now sits at the site root, so the path has to include AdminLogin/.
        c.Get("AdminLogin/RecieptEntry.aspx");
        c.Post("btnShow");
        c.Post(c.RowButton(id, "Select"));
        c.Post("btnDelete");
        Assert.Equal("Reciept Entry Deleted Successfully", c.Text("lblMsg"));
        Assert.Equal("y", dbf.selectSingle("select IsDeleted from RecieptEntry where ReceiptNoID=" + id));

        //deleting a row on the grid's second page deletes that row's entry
        for (int i = 1; i <= 21; i++)
            dbf.insertQuery("insert into RecieptEntry (ReceiptNoID, ReceiptTypeID, ReceiptNumber, Name, ReceivedDate, IsDeleted) values (" + (9600 + i) + ", 903, " + (8600 + i) + ", N'Filler', '" + today.ToString("yyyy-MM-dd") + "', 'n')");
        // The 21 fillers of type 903 have ids 9601 to 9621; the test expects 9601 on the grid's
        // second page.
        c.Get("RecieptEntry.aspx");
        c.Post("ddlReceiptType|", new Dictionary<string, string> { { "ddlReceiptType", "903" } });
        c.Post("btnShow");
        c.Post("GridView1|Page$2");
        c.Post(c.RowButton("9601", "Delete"));
        // Only 9601 becomes 'y'; 9621 must stay 'n'.
        Assert.Equal("y|n", dbf.selectSingle("select IsDeleted + '|' + (select IsDeleted from RecieptEntry where ReceiptNoID=9621) from RecieptEntry where ReceiptNoID=9601"));
    }

    [Fact]
    public void ReportFiltersEntriesShowsItemImagesAndExportsExcel()
    {
        DonateTests.ReceiptTypes();
        // One column list serves every insert below; items holds the image names shown in the
        // report.
        string columns = "insert into RecieptEntry (ReceiptNoID, ReceiptTypeID, ReceiptNumber, Name, ReceivedDate, Amount, RecieverName, IsDeleted, PoojaDate, items) values ";
        // Of 9101 to 9103, only 9101 has an image, 9102 is deleted and 9103 falls in February.
        dbf.insertQuery(columns + "(9101, 902, 7101, N'Lata', '2025-01-05', 101, N'Clerk A', 'n', '2025-01-05', N'9101-7101-1.png, ')");
        dbf.insertQuery(columns + "(9102, 902, 7102, N'Mohan', '2025-01-20', 102, N'Clerk B', 'y', '2025-01-20', N'')");
        dbf.insertQuery(columns + "(9103, 902, 7103, N'Nisha', '2025-02-02', 103, N'Clerk A', 'n', '2025-02-02', N'')");
        SiteClient c = SiteClient.SignedIn();
        c.Get("RecieptEntryReport.aspx");
        // Both the type and the receiver lists open with an "All" option.
        Assert.Matches("<select name=\"ddlReceiptType\"[^>]*>\\s*<option[^>]*value=\"All\">All</option>", c.Html);
        Assert.Matches("<select name=\"ddlRecieptBy\"[^>]*>\\s*<option[^>]*value=\"All\">All</option>", c.Html);

        Dictionary<string, string> filter = new Dictionary<string, string> { { "ddlReceiptType", "902" }, { "txtFromDate", "01/01/2025" }, { "txtToDate", "31/01/2025" } };
        // The January filter on type 902 lists 9101 and the deleted 9102 but not 9103.
        c.Post("btnShow", filter);
        Assert.Contains("<td>Lata</td>", c.Html);
        Assert.Contains("<td>Mohan</td>", c.Html);
        Assert.DoesNotContain("Nisha", c.Html);
        // Each name in items becomes a link wrapping a thumbnail under DonationItems.
        Assert.Contains("<a href='DonationItems/9101-7101-1.png' target='_blank'> <img src='DonationItems/9101-7101-1.png'", c.Html);
        // ddlYes "No" together with receiver "Clerk A" leaves out 9102, which is deleted and has
        // another receiver.
        filter["ddlYes"] = "No";
        filter["ddlRecieptBy"] = "Clerk A";
        c.Post("btnShow", filter);
        Assert.Contains("<td>Lata</td>", c.Html);
        Assert.DoesNotContain("Mohan", c.Html);

        // The export uses the same filters; its file name is the type id plus the dates with '/'
        // turned into '_'.
        c.Post("btnPrint", filter);
        Assert.StartsWith("application/vnd.ms-excel", c.ContentType);
        Assert.Equal("attachment;filename=902Report from 01_01_2025-31_01_2025.xls", c.Disposition);
        Assert.Contains("<td>Lata</td>", c.Html);
        Assert.DoesNotContain("Mohan", c.Html);

        c.Get("RecieptEntryReport.aspx");
        c.Post("ddlReceiptType|", new Dictionary<string, string> { { "ddlReceiptType", "901" } });
        // Type 901 changes the date label; the text is compared exactly as rendered.
        Assert.Equal("Date of प्रसाद", c.Text("lblDateOf"));

        //a user's export, like the user's report, leaves deleted receipts out
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        // Both rows are dated today; 9104 is deleted.
        dbf.insertQuery(columns + "(9104, 902, 7104, N'Omkar', '" + today + "', 104, N'Clerk A', 'y', null, N'')");
        dbf.insertQuery(columns + "(9105, 902, 7105, N'Prakash', '" + today + "', 105, N'Clerk A', 'n', null, N'')");
        // The password is stored as EncryptionHelper.Encrypt output, the form the sign-in is
        // expected to match against.
        dbf.insertQuery("insert into UserTable (Name, UserName, Password, UserType) values (N'Clerk C', N'clerkc', N'" + EncryptionHelper.EncryptionHelper.Encrypt("clerk1") + "', N'User')");
        SiteClient user = SiteClient.SignedIn("clerkc", "clerk1");
        user.Get("RecieptEntryReport.aspx");
        // Only the type is posted; every other filter keeps the value rendered on the page.
        user.Post("btnPrint", new Dictionary<string, string> { { "ddlReceiptType", "902" } });
        Assert.Contains("<td>Prakash</td>", user.Html);
        Assert.DoesNotContain("Omkar", user.Html);
    }

    [Fact]
    public void AllReportShowsTheReceiptToASignedInUser()
    {
        DonateTests.ReceiptTypes();
        dbf.insertQuery("insert into RecieptEntry (ReceiptNoID, ReceiptTypeID, ReceiptNumber, Name, ReceivedDate, Amount, PayMode, Remarks, IsDeleted) values (9201, 901, 5201, N'Vasant', '2026-03-04', 500, N'Cheque', N'For the lamp', 'n')");
        SiteClient c = new SiteClient();
        c.Get("AllReport.aspx?ch=901&ch1=9201&ch2=5201");
        // A client without a session is redirected to the sign-in page under AdminLogin.
        Assert.EndsWith("/AdminLogin/SignIN.aspx", c.Url.AbsolutePath);
        c = SiteClient.SignedIn();
        // After sign-in Url lies under AdminLogin, so "../" reaches the page at the root.
        c.Get("../AllReport.aspx?ch=901&ch1=9201&ch2=5201");
        // The labels are joined with '|': number, date as dd/MM/yyyy, name, type name, amount, pay
        // mode, remarks and footer.
        Assert.Equal("5201|04/03/2026|Vasant|प्रसाद|500|Cheque|For the lamp|Thank you",
            string.Join("|", c.Text("lblReceiptNumber"), c.Text("lblDate"), c.Text("lblName"), c.Text("lblType"), c.Text("lblAmount"), c.Text("lblPayMode"), c.Text("lblRemarks"), c.Text("lblFooter")));
        c.Get("AllReport.aspx?ch=901&ch1=9201&ch2=5202");
        // With receipt number 5202 instead of 5201 no name is shown, so the id and the number must
        // both match.
        Assert.Equal("", c.Text("lblName"));
    }
}
