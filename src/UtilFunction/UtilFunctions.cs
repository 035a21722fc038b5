using System.Data;
using System.Data.SqlClient;
using IOC;

namespace UtilFunction
{
    public class UtilFunctions
    {
        Util util = new Util();

        public DataTable Select(string query)
        {
            return util.Select(query);
        }

        public int Insert(string query)
        {
            return Util.Execute(new SqlCommand(query));
        }

        public int Delete(string query)
        {
            return Util.Execute(new SqlCommand(query));
        }

        public DataTable ProcedureCallForSelect(string proc, SqlParameter[] param)
        {
            return util.ProcedureCallForSelect(proc, param);
        }

        public string getIpAddress()
        {
            return util.getIpAddress();
        }

        //numbers SrNo 1..n again after a row was deleted
        public DataTable afterDelete(DataTable dt)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["SrNo"] = i + 1;
            }
            dt.AcceptChanges();
            return dt;
        }
    }
}
