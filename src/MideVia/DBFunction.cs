/*
 * Wraps IOC.Util for pages that run statements and read one value. Each outcome becomes status
 * text, "no", or a number taken from the first cell of the result.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using IOC;

namespace MideVia.classes
{
    public class DBFunction
    {
        Util util = new Util();

        public string insertQuery(string query)
        {
            try
            {
                // The affected row count is ignored, so a statement that changes no rows still
                // reports success. Only a SqlException gives " failed".
                Util.Execute(new SqlCommand(query));
                return " Successfull";
            }
            catch (SqlException)
            {
                return " failed";
            }
        }

        //the next number: MAX + 1, 1 when there is none
        public long maxID(string query)
        {
            string max = util.SelectString(query);
            // max is "" when the query fails, returns no rows or has a NULL MAX, which gives 1. A
            // MAX of 12 gives 13.
            return max == "" ? 1 : Convert.ToInt64(Convert.ToDecimal(max)) + 1;
        }

        public string selectSingle(string query)
        {
            DataTable dt = util.Select(query);
            return dt != null && dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "no";
        }

        public long getId(string query)
        {
            string id = util.SelectString(query);
            return id == "" ? 0 : Convert.ToInt64(id);
        }

        public DataTable ProcedureCallForSelect(string proc, SqlParameter param)
        {
            return Util.Fill(Util.Procedure(proc, param));
        }
    }
}

namespace MideVia.handlers
{
}
