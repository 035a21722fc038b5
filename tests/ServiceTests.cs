/*
 * Checks the AutoComplete script service and the calendar page of the running site. Ask posts
 * {prefixText} as JSON through a signed-in SiteClient and unwraps the "d" member that carries the
 * result. The autocomplete test inserts one matching row into each lookup table, then checks each
 * method's answer for a prefix.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using MideVia.classes;
using Xunit;

[Collection("site")]
public class ServiceTests
{
    DBFunction dbf = new DBFunction();

    static object[] Ask(SiteClient c, string method, string prefix)
    {
        string json = c.Call("AutoComplete.asmx/" + method, new JavaScriptSerializer().Serialize(new { prefixText = prefix }));
        // The "d" array deserializes to an ArrayList; when d is null the cast yields null and Ask
        // returns null.
        System.Collections.ArrayList answer = (System.Collections.ArrayList)new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(json)["d"];
        return answer == null ? null : answer.ToArray();
    }

    [Fact]
    public void AutoCompleteAnswersEachMethodFromItsTable()
    {
        DonateTests.ReceiptTypes();
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        // Every insert must answer " Successfull", leading space included.
        foreach (string sql in new[]
        {
            "insert into EmpMaster (EmpCode, EmpName) values (61, N'Shankar Patil')",
            "insert into MailMaster (Code, EmailID) values (62, N'shankar@trust.example')",
            "insert into LeaveMaster (Code, Leave) values (63, N'Shraddha leave')",
            "insert into WorkMaster (Code, Workname) values (64, N'Shringar work')",
            "insert into ItemGroup (GroupName) values (N'Shrifal')",
            "insert into ItemMaster (ItemName, GroupName) values (N'Shatavari', N'Herbs')",
            "insert into RecieptEntry (ReceiptNoID, ReceiptTypeID, ReceiptNumber, Name, MobileNo, IsDeleted) values (9301, 902, 7301, N'Shobha', N'9876512345', 'n')",
            "insert into Patient (patID, Name) values (65, N'Shalini')",
            "insert into Visit (Pat_Id, date, docid) values (65, '" + today + "', 1)",
            "insert into Visit (Pat_Id, date, docid) values (65, '2000-01-01', 1)",
        }) Assert.Equal(" Successfull", dbf.insertQuery(sql));

        SiteClient c = SiteClient.SignedIn();
        // Most methods answer "text#key".
        Assert.Equal(new object[] { "Administrator#1" }, Ask(c, "GetUser", "Administ"));
        Assert.Equal(new object[] { "अभिषेक#902" }, Ask(c, "GetReceipt", "अभि"));
        Assert.Equal(new object[] { "Shankar Patil#61" }, Ask(c, "GetEmployee", "ankar P"));
        Assert.Equal(new object[] { "shankar@trust.example#62" }, Ask(c, "GetEmail", "@trust.ex"));
        Assert.Equal(new object[] { "Shraddha leave#63" }, Ask(c, "GetReason", "raddha"));
        Assert.Equal(new object[] { "Shringar work#64" }, Ask(c, "GetWork", "ringar"));
        Assert.Equal(new object[] { "Shrifal" }, Ask(c, "GetGroup", "Shrif"));
        // GetGroup matches from the start of the name only, so "hrifal" finds nothing, while
        // methods such as GetEmployee match inside the text ("ankar P").
        Assert.Empty(Ask(c, "GetGroup", "hrifal"));
        Assert.Equal(new object[] { "Shatavari#Herbs" }, Ask(c, "GetMedicine", "tavar"));
        Assert.Equal(new object[] { "Shobha#9876512345" }, Ask(c, "GetMember", "987651"));
        // An unknown 7-digit number gives "Not Found", while the 5-digit prefix gives null, so a
        // 5-digit prefix gets no lookup at all.
        Assert.Equal(new object[] { "Not Found" }, Ask(c, "GetMember", "4444444"));
        Assert.Null(Ask(c, "GetMember", "98765"));
        // Patient 65 has two Visit rows, yet only one answer is expected.
        Assert.Equal(new object[] { "Shalini#65" }, Ask(c, "GetPatient", "Shal"));
    }

    [Fact]
    public void CalendarShowsTheBoundDateOrTodaySelected()
    {
        // The calendar page needs no sign-in.
        SiteClient c = new SiteClient();
        c.Get("CalendarExample.aspx?date=2026-02-14");
        // The month heading may or may not carry a comma, so the pattern allows both.
        Assert.Matches(">February,? 2026<", c.Html);
        Assert.Matches("<td class=\"selected\"[^>]*><a[^>]*>14</a>", c.Html);
        // A date that can't be read falls back to today, shown and selected.
        c.Get("CalendarExample.aspx?date=no-date");
        Assert.Matches(">" + DateTime.Today.ToString("MMMM") + ",? " + DateTime.Today.Year + "<", c.Html);
        Assert.Matches("<td class=\"selected\"[^>]*><a[^>]*>" + DateTime.Today.Day + "</a>", c.Html);
    }
}
