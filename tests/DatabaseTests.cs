/*
 * Calls DBFunction, UtilFunction.UtilFunctions, IOC.Util and AutoComplete directly against the
 * test database, without any page requests. The tests fix the return conventions these helpers are
 * expected to follow. These are status strings from insertQuery, one more than the maximum from
 * maxID, "no" and 0 when nothing matches, a negative result from a failed procedure call, and
 * parameter values matched as text rather than run as SQL.
 */
using System.Data;
using System.Data.SqlClient;
using MideVia.classes;
using Xunit;

/// <summary>
/// Has no Collection attribute, so xUnit gives it its own collection, and it may run in parallel
/// with the site tests.
/// </summary>
public class DatabaseTests
{
    DBFunction dbf = new DBFunction();

    [Fact]
    public void InsertQueryReportsSuccessAndFailure()
    {
        Assert.Equal(" Successfull", dbf.insertQuery("insert into EmpMaster (EmpCode, EmpName) values (N'501', N'Ravi')"));
        // An unknown column and a repeated EmpCode 501 must both come back as the same " failed"
        // string rather than as an exception.
        Assert.Equal(" failed", dbf.insertQuery("insert into EmpMaster (EmpCode, Missing) values (N'502', N'x')"));
        Assert.Equal(" failed", dbf.insertQuery("insert into EmpMaster (EmpCode, EmpName) values (N'501', N'again')"));
    }

    [Fact]
    public void MaxIdIsOneOnAnEmptyTableAndTheNextOnAFilledOne()
    {
        // An empty table gives a NULL maximum, which maxID must turn into 1; after Code 41 is
        // inserted it returns 41 + 1 = 42. The test relies on WorkMaster starting empty.
        Assert.Equal(1, dbf.maxID("Select MAX(Code) from WorkMaster"));
        dbf.insertQuery("insert into WorkMaster (Code, Workname) values (41, N'Painting')");
        Assert.Equal(42, dbf.maxID("Select MAX(Code) from WorkMaster"));
    }

    [Fact]
    public void SelectSingleAndGetIdWhenNothingMatches()
    {
        Assert.Equal("no", dbf.selectSingle("Select Leave from LeaveMaster where Code=-1"));
        Assert.Equal(0, dbf.getId("Select Code from LeaveMaster where Code=-1"));
    }

    [Fact]
    public void OneProcedureInsertsThenUpdates()
    {
        UtilFunction.UtilFunctions util = new UtilFunction.UtilFunctions();
        // The first cell of the procedure's result is the row ID for both Insert and Update, so
        // the update must return the same ID and leave exactly one row.
        string id = util.ProcedureCallForSelect("Proc_UserTable", User("Insert", "", "Meera")).Rows[0][0].ToString();
        Assert.Equal(id, util.ProcedureCallForSelect("Proc_UserTable", User("Update", id, "Meera Rao")).Rows[0][0].ToString());
        DataTable dt = util.Select("Select Name, UserType from UserTable where ID=" + id);
        Assert.Equal("Meera Rao", dt.Rows[0]["Name"]);
        Assert.Equal(1, dt.Rows.Count);
    }

    [Fact]
    public void ProcedureCallIsNegativeWhenTheCallFails()
    {
        // A call missing the procedure's other parameters must be reported as a negative number by
        // ProcedureCall, while ProcedureCallForSelect lets the SqlException through.
        Assert.True(new IOC.Util().ProcedureCall("proc_tbl_ReceiptEntry", new[] { new SqlParameter("@QueryType", "Insert") }) < 0);
        Assert.Throws<SqlException>(() => new IOC.Util().ProcedureCallForSelect("NoSuchProcedure", new SqlParameter[0]));
    }

    [Fact]
    public void ParameterisedQueryMatchesTheValueAsText()
    {
        dbf.insertQuery("insert into MailMaster (Code, EmailID) values (7, N'o''brien@example.org')");
        // The doubled quote stores o'brien. GetEmail returns entries as email#code, and the
        // injection-shaped text must match nothing.
        Assert.Equal(new[] { "o'brien@example.org#7" }, new AutoComplete().GetEmail("o'brien"));
        Assert.Empty(new AutoComplete().GetEmail("' or 1=1 --"));
    }

    /// <summary>
    /// Builds the eight parameters that Proc_UserTable is called with; only the query type, ID and
    /// name differ between insert and update.
    /// </summary>
    static SqlParameter[] User(string queryType, string id, string name)
    {
        return new[]
        {
            new SqlParameter("@QueryType", queryType), new SqlParameter("@ID", id), new SqlParameter("@Name", name),
            new SqlParameter("@UserName", "meera"), new SqlParameter("@Password", "x"), new SqlParameter("@UserType", "User"),
            new SqlParameter("@UserID", "1"), new SqlParameter("@IPAddress", "127.0.0.1")
        };
    }
}
