/*
 * Exercises the public donation flow. It covers choosing a receipt type on Donate.aspx,
 * recalculating the amount from dates, validating and recording an entry, and the online path
 * through Payment.aspx to Success.aspx or Failure.aspx. ReceiptTypes seeds one year and four
 * receipt types, and each test calls it first so the pages have fixed types, starting numbers and
 * prices. Selected reads the chosen option of a drop-down from raw HTML. Results are checked on
 * the pages and in RecieptEntry and RecieptEntryTemp through the shared static DBFunction.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MideVia.classes;
using Xunit;

[Collection("site")]
public class DonateTests
{
    /// <summary>
    /// Static because the static seeding method uses it.
    /// </summary>
    static DBFunction dbf = new DBFunction();

    //receipt types of the tests: 901 prasad (dated, 100 a day), 902 abhishek (any amount), 903 building, 904 not online
    public static void ReceiptTypes()
    {
        // Year 90 marks that seeding has already run; when it exists the four receipt types are
        // taken as present, so repeated calls against one database insert no duplicates.
        if (dbf.selectSingle("select ID from YearMaster where ID=90") != "no") return;
        dbf.insertQuery("insert into YearMaster (ID, StartYear, EndYear, Year) values (90, 2026, 2027, N'2026-2027')");
        // StartingNo 5001 is the receipt number the first 901 entry is expected to show, and Price
        // 100 is the per-day rate the amount is multiplied from.
        dbf.insertQuery("insert into ReceiptMaster (RecieptID, RecieptType, StartingNo, FooterText, YearID, DateOf, isDeleted, Price, ImageNeeded, ShowOnline, ShowOnDashboard) values (901, N'प्रसाद', 5001, N'Thank you', 90, 'y', 'n', 100, 'n', 'y', 'y')");
        dbf.insertQuery("insert into ReceiptMaster (RecieptID, RecieptType, StartingNo, FooterText, YearID, DateOf, isDeleted, Price, ImageNeeded, ShowOnline, ShowOnDashboard) values (902, N'अभिषेक', 7001, N'Blessings', 90, 'n', 'n', 0, 'n', 'y', 'y')");
        dbf.insertQuery("insert into ReceiptMaster (RecieptID, RecieptType, StartingNo, FooterText, YearID, DateOf, isDeleted, Price, ImageNeeded, ShowOnline, ShowOnDashboard) values (903, N'बांधकाम देणगी', 8001, N'', 90, 'n', 'n', 0, 'n', 'y', 'n')");
        dbf.insertQuery("insert into ReceiptMaster (RecieptID, RecieptType, StartingNo, FooterText, YearID, DateOf, isDeleted, Price, ImageNeeded, ShowOnline, ShowOnDashboard) values (904, N'Office only', 9001, N'', 90, 'n', 'n', 50, 'y', 'n', 'n')");
    }

    static string Selected(string html, string select)
    {
        // Lazily matches from the named select to its first option marked selected and captures
        // that option's text; Singleline lets the dot cross line breaks. When nothing matches, the
        // group value is an empty string, so the caller gets "" instead of an exception.
        Match m = Regex.Match(html, "<select[^>]*name=\"" + select + "\".*?<option selected=\"selected\" value=\"[^\"]*\">([^<]*)<", RegexOptions.Singleline);
        return m.Groups[1].Value;
    }

    [Fact]
    public void DonateChoosesATypeRecalculatesAndRecordsTheEntry()
    {
        ReceiptTypes();
        SiteClient c = new SiteClient();
        // The a parameter chooses the starting type: p gives प्रसाद with its price of 100, and a
        // gives अभिषेक.
        c.Get("Donate.aspx?a=p");
        Assert.Equal("text/html; charset=utf-8", c.ContentType);
        Assert.Equal("प्रसाद", Selected(c.Html, "ddlReceiptType"));
        Assert.Equal("100", c.Text("txtAmt"));
        // The placeholder option must come first and must be followed by real options.
        Assert.Matches("<option[^>]*>----Select----</option>\\s*<option", c.Html);
        Assert.DoesNotContain("Office only", c.Html);
        Assert.Equal("अभिषेक", Selected(c.Get("Donate.aspx?a=a"), "ddlReceiptType"));

        c.Post("ddlReceiptType|", new Dictionary<string, string> { { "ddlReceiptType", "901" } });
        Assert.Equal("100", c.Text("txtAmt"));
        Assert.Equal("5001", c.Text("txtReceiptNo"));
        Assert.Equal("Date for प्रसाद From", c.Text("DateOf"));

        string from = c.Text("txtDateOf");
        // Sets the end date two days after the start. Both ends count, so the span is 3 days and
        // the amount is 3 × 100 = 300.
        string to = DateTime.ParseExact(from, "dd/MM/yyyy", null).AddDays(2).ToString("dd/MM/yyyy");
        c.Post("txtDateTo|", new Dictionary<string, string> { { "txtDateTo", to } });
        Assert.Equal("300", c.Text("txtAmt"));
        Assert.Equal("3", c.Text("lblDays"));

        // With both required fields blank, the message must name each of them and no 901 entry may
        // be saved.
        c.Post("btnPay", new Dictionary<string, string> { { "txtName", "" }, { "txtTransaction", "" } });
        Assert.Contains("Name", c.Text("EmptyMsg"));
        Assert.Contains("Transaction Id", c.Text("EmptyMsg"));
        Assert.Equal("no", dbf.selectSingle("select Name from RecieptEntry where ReceiptTypeID=901"));

        // 31/02/2026 is not a real date, so the entry must fail before anything is saved.
        c.Post("btnPay", new Dictionary<string, string> { { "txtName", "Sunita" }, { "txtTransaction", "UPI-7781" }, { "txtDateOf", "31/02/2026" } });
        Assert.Equal("Receipt Entry Unsuccessful", c.Text("lblMsg"));
        c.Post("btnPay", new Dictionary<string, string> { { "txtName", "Sunita" }, { "txtTransaction", "UPI-7781" }, { "txtMobNo", "9800000001" }, { "txtDateOf", from } });
        Assert.Contains("alert('Receipt Entry Successfull.", c.Html);
        // The stored row joins name, amount, transaction, receipt number and both pooja dates. The
        // prefilled start date is today, and the end date is two days later.
        Assert.Equal("Sunita|300|UPI-7781|5001|" + DateTime.Today.ToString("yyyy-MM-dd") + "|" + DateTime.Today.AddDays(2).ToString("yyyy-MM-dd"),
            dbf.selectSingle("select Name + '|' + convert(varchar(10), Amount) + '|' + TransactionID + '|' + convert(varchar(10), ReceiptNumber) + '|' + convert(varchar(10), PoojaDate) + '|' + convert(varchar(10), PoojaDateTo) from RecieptEntry where ReceiptTypeID=901"));
        // The entry time must fall within the last five minutes, so it is stamped when the entry
        // is saved.
        Assert.InRange(DateTime.Parse(dbf.selectSingle("select EntryDateTime from RecieptEntry where ReceiptTypeID=901")), DateTime.Now.AddMinutes(-5), DateTime.Now);
    }

    [Fact]
    public void PayNowGoesThroughPaymentToSuccessAndFailureMarksTheEntry()
    {
        ReceiptTypes();
        SiteClient c = new SiteClient();
        c.Get("Donate.aspx");
        c.Post("ddlReceiptType|", new Dictionary<string, string> { { "ddlReceiptType", "901" } });
        // A bad date stops Pay Now the same way it stops Pay.
        c.Post("btnPayNow", new Dictionary<string, string> { { "txtName", "Kiran" }, { "txtTransaction", "pending" }, { "txtDateOf", "31/02/2026" } });
        Assert.Equal("Receipt Entry Unsuccessful", c.Text("lblMsg"));
        c = new SiteClient();
        c.Get("Donate.aspx");
        c.Post("ddlReceiptType|", new Dictionary<string, string> { { "ddlReceiptType", "902" } });
        // Type 902 has no fixed price, so the typed amount of 251 is carried on to the payment
        // page.
        c.Post("btnPayNow", new Dictionary<string, string> { { "txtName", "Kiran" }, { "txtAmt", "251" }, { "txtMobNo", "9800000002" }, { "txtEmailID", "kiran@example.org" }, { "txtTransaction", "pending" } });
        Assert.EndsWith("/Payment.aspx", c.Url.AbsolutePath);
        Assert.Equal("251", c.Text("txtAmount"));
        Assert.Equal("Kiran", c.Text("txtName"));
        Assert.Equal("अभिषेक", c.Text("txtReciept"));
        // The pending entry sits in RecieptEntryTemp until payment completes; its ReceiptNoID is
        // the id that the later pages and RecieptEntry must carry.
        string id = dbf.selectSingle("select ReceiptNoID from RecieptEntryTemp where Name=N'Kiran'");

        c.Post("btnPayNow");
        Assert.EndsWith("/Success.aspx", c.Url.AbsolutePath);
        // The transaction id is Reciept, then 1 and three digits, then the receipt id.
        Assert.Matches("Transaction with ID Reciept1\\d{3}" + id + " has been successfully completed.", c.Text("lblTranID"));
        Assert.Equal(id, c.Text("lblRecieptNo"));
        Assert.Equal("अभिषेक", c.Text("lblRecType"));
        Assert.Equal("251", c.Text("lblAmount"));
        Assert.Equal("9800000002", c.Text("lblMobileNo"));
        Assert.Equal("Kiran", dbf.selectSingle("select Name from RecieptEntry where ReceiptNoID=" + id));
        // Reloading Success.aspx must show the same receipt without inserting a second
        // RecieptEntry row, which the count check confirms.
        c.Get("Success.aspx");
        Assert.Equal(id, c.Text("lblRecieptNo"));
        Assert.Equal("1", dbf.selectSingle("select count(*) from RecieptEntry where ReceiptNoID=" + id));

        // A failure callback whose txnid ends in the receipt id must mark the saved entry Failed.
        c.Get("Failure.aspx?txnid=Reciept1234" + id);
        Assert.Equal("Transaction with ID :- Reciept1234" + id + " has been failed.", c.Text("lblTranID"));
        Assert.Equal("Failed", dbf.selectSingle("select TStatus from RecieptEntry where ReceiptNoID=" + id));
    }
}
