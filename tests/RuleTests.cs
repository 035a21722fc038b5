/*
 * Unit checks that run without the site: the date conversions and numeric text check in IOC.Util,
 * the renumbering done by afterDelete, and the EncryptionHelper round trip.
 */
using System.Data;
using System.Web.UI.WebControls;
using Xunit;

public class RuleTests
{
    IOC.Util util = new IOC.Util();

    [Fact]
    public void DatesTurnFromDayMonthYearToIsoAndBack()
    {
        Assert.Equal("2026-03-05", util.dateDDMMYYYY_To_YYYYMMDD_Format("05/03/2026"));
        Assert.Equal("2026-12-31", util.getDateYYMMDD("31/12/2026"));
        Assert.Equal("05/03/2026", util.dateDDMMYYYYY_Format("05-03-2026"));
        // Dashes, dots and single-digit parts are all accepted, and the result is padded to
        // dd/MM/yyyy.
        Assert.Equal("05/03/2026", util.dateDDMMYYYYY_Format("5.3.2026"));
    }

    [Fact]
    public void ValidateNumberIsEmptyOnlyForANumber()
    {
        // An empty answer means valid: a decimal passes, while letters or empty text give a
        // message.
        Assert.Equal("", util.ValidateNumber(new TextBox { Text = "150.50" }));
        Assert.NotEqual("", util.ValidateNumber(new TextBox { Text = "12a" }));
        Assert.NotEqual("", util.ValidateNumber(new TextBox { Text = "" }));
    }

    [Fact]
    public void AfterDeleteNumbersTheRowsAgain()
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("SrNo");
        dt.Columns.Add("ImgName");
        dt.Rows.Add("1", "a.jpg");
        dt.Rows.Add("3", "c.jpg");
        dt.Rows.Add("4", "d.jpg");
        dt = new UtilFunction.UtilFunctions().afterDelete(dt);
        // SrNo is renumbered from 1 in row order, so 1, 3, 4 becomes 1, 2, 3.
        Assert.Equal(new[] { "1", "2", "3" }, new[] { dt.Rows[0]["SrNo"], dt.Rows[1]["SrNo"], dt.Rows[2]["SrNo"] });
    }

    [Fact]
    public void EncryptedPasswordDecryptsAndIsStable()
    {
        string stored = EncryptionHelper.EncryptionHelper.Encrypt("pässword 1");
        Assert.NotEqual("pässword 1", stored);
        // The same text encrypts to the same value each time, and non-ASCII text survives
        // decryption.
        Assert.Equal(stored, EncryptionHelper.EncryptionHelper.Encrypt("pässword 1"));
        Assert.Equal("pässword 1", EncryptionHelper.EncryptionHelper.Decrypt(stored));
    }
}
