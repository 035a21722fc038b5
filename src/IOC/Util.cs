/*
 * Runs SQL against the database named ConnectionString in the config file, and holds small helpers
 * for web forms. Fill and Execute each open a connection of their own for one command and close it
 * before returning. Procedure builds the stored-procedure commands they run. Select and
 * ProcedureCall turn a SqlException into null or -1, while ProcedureCallForSelect and
 * getUsingStoredProc let it reach the caller. The date helpers read day-first text.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;

namespace IOC
{
    public class Util
    {
        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString; }
        }

        public DataTable Select(string query)
        {
            try
            {
                return Fill(new SqlCommand(query));
            }
            catch (SqlException)
            {
                return null;
            }
        }

        public string SelectString(string query)
        {
            DataTable dt = Select(query);
            // Gives "" alike when the query fails, when it returns no rows, or when its first cell
            // is NULL (DBNull prints as ""), so callers can't tell these apart.
            return dt != null && dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
        }

        public int ProcedureCall(string proc, SqlParameter[] param)
        {
            try
            {
                return Execute(Procedure(proc, param));
            }
            catch (SqlException)
            {
                return -1;
            }
        }

        public DataTable ProcedureCallForSelect(string proc, SqlParameter[] param)
        {
            return Fill(Procedure(proc, param));
        }

        public DataTable getUsingStoredProc(string proc)
        {
            return Fill(Procedure(proc));
        }

        public string getIpAddress()
        {
            return HttpContext.Current == null ? "" : HttpContext.Current.Request.UserHostAddress;
        }

        //"" when the box holds a number, else the message to show
        public string ValidateNumber(TextBox txt)
        {
            double number;
            // NumberStyles.Number with the invariant culture accepts a sign, a '.' decimal point
            // and ',' group separators in the whole part. "1,234.50" passes and "1.234,50" does
            // not.
            return double.TryParse(txt.Text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out number) ? "" : "Enter a valid number";
        }

        public string getDateYYMMDD(string date)
        {
            return dateDDMMYYYY_To_YYYYMMDD_Format(date);
        }

        //dd/MM/yyyy -> yyyy-MM-dd
        public string dateDDMMYYYY_To_YYYYMMDD_Format(string date)
        {
            // Day and month may have one or two digits and the year must have four. Any other
            // shape, or a day that doesn't exist, throws FormatException.
            return DateTime.ParseExact(date.Trim(), "d/M/yyyy", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        //a date written with - or . -> dd/MM/yyyy
        public string dateDDMMYYYYY_Format(string date)
        {
            return DateTime.ParseExact(date.Trim().Replace('-', '/').Replace('.', '/'), "d/M/yyyy", CultureInfo.InvariantCulture).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        public static SqlCommand Procedure(string proc, params SqlParameter[] param)
        {
            SqlCommand cmd = new SqlCommand(proc);
            cmd.CommandType = CommandType.StoredProcedure;
            // Once added, an SqlParameter belongs to this command, so passing the same array to a
            // second call throws ArgumentException. A call with no parameters adds an empty array.
            cmd.Parameters.AddRange(param);
            return cmd;
        }

        public static DataTable Fill(SqlCommand cmd)
        {
            DataTable dt = new DataTable();
            using (SqlConnection con = new SqlConnection(ConnectionString))
            {
                cmd.Connection = con;
                // The adapter opens and closes the connection itself, so no Open is needed here,
                // unlike in Execute.
                new SqlDataAdapter(cmd).Fill(dt);
            }
            return dt;
        }

        public static int Execute(SqlCommand cmd)
        {
            using (SqlConnection con = new SqlConnection(ConnectionString))
            {
                cmd.Connection = con;
                con.Open();
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
