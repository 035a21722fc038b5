/*
 * Provides script-callable lookup methods that take typed text and query one table each from the
 * "ConnectionString" database with a LIKE filter. Every method except GetMember follows the same
 * steps. It opens a connection, fills a DataSet through a SqlDataAdapter and sizes a string array
 * to the row count. It then writes each row as "display#key" and closes the connection in a
 * finally block. A caller splits each entry on '#' to get the shown text and its identifier.
 * GetGroup returns names only.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI. HtmlControls;
using System.Web.Services;
using System.Data.SqlClient;
using System.Web.Configuration;



[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
[System.Web.Script.Services.ScriptService]
public class AutoComplete : System.Web.Services.WebService
{    
    [WebMethod]
    public string[] GetUser(string prefixText)
    {
        DataSet ds = new DataSet();
        SqlConnection con = new SqlConnection(WebConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString.Trim());
        string strq = "SELECT ID,Name FROM UserTable WHERE Name LIKE '%' + @prefix + '%' ";
        SqlCommand cmd = new SqlCommand(strq, con);
        // A null prefix is sent as an empty string, so the pattern becomes '%%' and every row with
        // a non-null Name matches.
        cmd.Parameters.AddWithValue("@prefix", prefixText ?? string.Empty);
        con.Open();
        SqlDataAdapter da = new SqlDataAdapter();
        da.SelectCommand = cmd;
        // If Fill throws, the connection is closed before the exception is rethrown. That catch
        // runs before the try/finally further down, which would not yet close it.
        try { da.Fill(ds); } catch { con.Close(); throw; }
        // The array length equals the row count, so the index i below stays within bounds. No rows
        // gives an empty array, not null.
        string[] str = new string[ds.Tables[0].Rows.Count];
        int i = 0;
        try
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                str.SetValue((dr["Name"].ToString() + "#" + dr["ID"].ToString()), i);
                i = i + 1;
            }
        }
        catch
        {
        }
        finally
        {
            // The connection is closed on every path that reaches this block, whether or not
            // building the strings succeeded.
            con.Close();
        }
        return str;
    }


    [WebMethod]
    public string[] GetReceipt(string prefixText)
    {
        DataSet ds = new DataSet();
        SqlConnection con = new SqlConnection(WebConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString.Trim());
        string strq = "SELECT RecieptID,RecieptType FROM ReceiptMaster WHERE RecieptType LIKE '%' + @prefix + '%' ";
        SqlCommand cmd = new SqlCommand(strq, con);
        cmd.Parameters.AddWithValue("@prefix", prefixText ?? string.Empty);
        con.Open();
        SqlDataAdapter da = new SqlDataAdapter();
        da.SelectCommand = cmd;
        try { da.Fill(ds); } catch { con.Close(); throw; }
        string[] str = new string[ds.Tables[0].Rows.Count];
        int i = 0;
        try
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                str.SetValue((dr["RecieptType"].ToString() + "#" + dr["RecieptID"].ToString()), i);
                i = i + 1;
            }
        }
        catch
        {
        }
        finally
        {
            con.Close();
        }
        return str;
    }
    [WebMethod]
    public string[] GetEmployee(string prefixText)
    {
        DataSet ds = new DataSet();
        SqlConnection con = new SqlConnection(WebConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString.Trim());
        string strq = "SELECT EmpCode,EmpName FROM EmpMaster WHERE EmpName LIKE '%' + @prefix + '%' ";
        SqlCommand cmd = new SqlCommand(strq, con);
        cmd.Parameters.AddWithValue("@prefix", prefixText ?? string.Empty);
        con.Open();
        SqlDataAdapter da = new SqlDataAdapter();
        da.SelectCommand = cmd;
        try { da.Fill(ds); } catch { con.Close(); throw; }
        string[] str = new string[ds.Tables[0].Rows.Count];
        int i = 0;
        try
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                str.SetValue((dr["empName"].ToString() + "#" + dr["EmpCode"].ToString()), i);
                i = i + 1;
            }
        }
        catch
        {
        }
        finally
        {
            con.Close();
        }
        return str;
    }
    [WebMethod]
    public string[] GetMember(string prefixText)
    {
        // The lookup runs only for text longer than five characters. A five-character prefix such
        // as "98765" returns null, while "987654" runs the query.
        if (prefixText.Length > 5)
        {
            DataTable dt = new DataTable();
            int i = 0;
            string strq = "SELECT distinct Name,MobileNo FROM RecieptEntry WHERE MobileNo LIKE '%' + @prefix + '%' ";
            using (SqlConnection con = new SqlConnection(WebConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString.Trim()))
            using (SqlCommand cmd = new SqlCommand(strq, con))
            {
                cmd.Parameters.AddWithValue("@prefix", prefixText);
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                // Fill opens and closes the connection itself, and the using blocks dispose the
                // command and connection afterwards.
                da.Fill(dt);
            }
            int count = dt.Rows.Count;
            if (count == 0)
            {
                // When nothing matches, the caller gets a single "Not Found" entry rather than an
                // empty array.
                return new string[] { "Not Found" };
            }
            string[] str = new string[count];
            for (i = 0; i < dt.Rows.Count; i++)
            {
                // Column 0 is Name and column 1 is MobileNo, which follows the order in the SELECT
                // list.
                str[i] = (dt.Rows[i][0].ToString() + "#" + dt.Rows[i][1].ToString());
            }
            return str;
        }
        return null;
    }
    [WebMethod]
    public string[] GetEmail(string prefixText)
    {
        DataSet ds = new DataSet();
        SqlConnection con = new SqlConnection(WebConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString.Trim());
        string strq = "SELECT Code,EmailID FROM MailMaster WHERE EmailID LIKE '%' + @prefix + '%' ";
        SqlCommand cmd = new SqlCommand(strq, con);
        cmd.Parameters.AddWithValue("@prefix", prefixText ?? string.Empty);
        con.Open();
        SqlDataAdapter da = new SqlDataAdapter();
        da.SelectCommand = cmd;
        try { da.Fill(ds); } catch { con.Close(); throw; }
        string[] str = new string[ds.Tables[0].Rows.Count];
        int i = 0;
        try
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                str.SetValue((dr["EmailID"].ToString() + "#" + dr["Code"].ToString()), i);
                i = i + 1;
            }
        }
        catch
        {
        }
        finally
        {
            con.Close();
        }
        return str;
    }

    [WebMethod]
    public string[] GetReason(string prefixText)
    {
        DataSet ds = new DataSet();
        SqlConnection con = new SqlConnection(WebConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString.Trim());
        string strq = "SELECT Code,Leave FROM LeaveMaster WHERE Leave LIKE '%' + @prefix + '%' ";
        SqlCommand cmd = new SqlCommand(strq, con);
        cmd.Parameters.AddWithValue("@prefix", prefixText ?? string.Empty);
        con.Open();
        SqlDataAdapter da = new SqlDataAdapter();
        da.SelectCommand = cmd;
        try { da.Fill(ds); } catch { con.Close(); throw; }
        string[] str = new string[ds.Tables[0].Rows.Count];
        int i = 0;
        try
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                str.SetValue((dr["Leave"].ToString() + "#" + dr["Code"].ToString()), i);
                i = i + 1;
            }
        }
        catch
        {
        }
        finally
        {
            con.Close();
        }
        return str;
    }

    [WebMethod]
    public string[] GetWork(string prefixText)
    {
        DataSet ds = new DataSet();
        SqlConnection con = new SqlConnection(WebConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString.Trim());
        string strq = "SELECT Code,[Workname] FROM WorkMaster WHERE [Workname] LIKE '%' + @prefix + '%' ";
        SqlCommand cmd = new SqlCommand(strq, con);
        cmd.Parameters.AddWithValue("@prefix", prefixText ?? string.Empty);
        con.Open();
        SqlDataAdapter da = new SqlDataAdapter();
        da.SelectCommand = cmd;
        try { da.Fill(ds); } catch { con.Close(); throw; }
        string[] str = new string[ds.Tables[0].Rows.Count];
        int i = 0;
        try
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                str.SetValue((dr["Workname"].ToString() + "#" + dr["Code"].ToString()), i);
                i = i + 1;
            }
        }
        catch
        {
        }
        finally
        {
            con.Close();
        }
        return str;
    }

    [WebMethod]
    public string[] GetGroup(string prefixText)
    {
        DataSet ds = new DataSet();
        SqlConnection con = new SqlConnection(WebConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString.Trim());
        string strq = "Select Distinct GroupName from ItemGroup where GroupName  LIKE @prefix + '%' order by GroupName  ";
        SqlCommand cmd = new SqlCommand(strq, con);
        cmd.Parameters.AddWithValue("@prefix", prefixText ?? string.Empty);
        con.Open();
        SqlDataAdapter da = new SqlDataAdapter();
        da.SelectCommand = cmd;
        try { da.Fill(ds); } catch { con.Close(); throw; }
        string[] str = new string[ds.Tables[0].Rows.Count];
        int i = 0;
        try
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                str.SetValue((dr["GroupName"].ToString()), i);
                i = i + 1;
            }
        }
        catch
        {
        }
        finally
        {
            con.Close();
        }
        return str;
    }

    [WebMethod]
    public string[] GetMedicine(string prefixText)
    {
        DataSet ds = new DataSet();
        SqlConnection con = new SqlConnection(WebConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString.Trim());
        string strq = "";
        if (strq == "")
        {
            strq = "Select Distinct GroupName,ItemName,Content,bf,lu,di,dys  from ItemMaster where  ItemName like '%' + @prefix + '%' order by ItemName";
        }
        SqlCommand cmd = new SqlCommand(strq, con);
        cmd.Parameters.AddWithValue("@prefix", prefixText ?? string.Empty);
        con.Open();
        SqlDataAdapter da = new SqlDataAdapter();
        da.SelectCommand = cmd;
        try { da.Fill(ds); } catch { con.Close(); throw; }
        string[] str = new string[ds.Tables[0].Rows.Count];
        int i = 0;
        try
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                str.SetValue((dr["ItemName"].ToString()+ "#" + dr["GroupName"].ToString()), i);
         
                i = i + 1;
            }
        }
        catch
        {
        }
        finally
        {
            con.Close();
        }
        return str;
    }

    /// <summary>
    /// EnableSession is needed because the query reads the "DocID" and "date" values from the
    /// caller's session.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public string[] GetPatient(string prefixText)
    {
        DataSet ds = new DataSet();
        SqlConnection con = new SqlConnection(WebConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString.Trim());
        // The DocID session value is inserted as text inside both IN lists, while the date and
        // prefix are bound as parameters. The inner select fills a "patt" column from patreg for
        // the same date.
        string strq = "SELECT Visit.ID, Visit.Pat_Id, Patient.Name,date,visit.amount,visit.xray,visit.other,(select distinct opdno from patreg where visit.pat_id=patreg.opdno and patreg.opddate=@date  and docid in (" + Session["DocID"].ToString() + ")) as patt,docid,tfees FROM Visit INNER JOIN Patient ON Visit.Pat_Id = Patient.patID where date=@date and docid in (" + Session["DocID"].ToString() + ")  and  Name like '%' + @prefix + '%' order by Visit.ID desc";
        SqlCommand cmd = new SqlCommand(strq, con);
        // The session date is passed as a string, and SQL Server converts it when comparing it
        // with the date columns.
        cmd.Parameters.AddWithValue("@date", Session["date"].ToString());
        cmd.Parameters.AddWithValue("@prefix", prefixText ?? string.Empty);
        con.Open();
        SqlDataAdapter da = new SqlDataAdapter();
        da.SelectCommand = cmd;
        try { da.Fill(ds); } catch { con.Close(); throw; }
        string[] str = new string[ds.Tables[0].Rows.Count];
        int i = 0;
        try
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Each visit becomes "Name#pat_id", with the newest visit ID first. A patient with
                // several visits that day appears once per visit.
                str.SetValue((dr["Name"].ToString() + "#" + dr["pat_id"].ToString()), i);
                i = i + 1;
            }
        }
        catch
        {
        }
        finally
        {
            con.Close();
        }
        return str;
    }

}
