/*
 * Another facade over IOC.Util for pages. Queries and procedure calls pass straight through, and
 * Insert and Delete each run one command on a fresh connection and return the affected row count.
 * Two helpers check uploads and renumber grid rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web;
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
            // Unlike Select, this does not catch a SqlException, so it reaches the caller.
            return Util.Execute(new SqlCommand(query));
        }

        public int Delete(string query, params SqlParameter[] param)
        {
            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.AddRange(param);
            return Util.Execute(cmd);
        }

        public DataTable ProcedureCallForSelect(string proc, SqlParameter[] param)
        {
            return util.ProcedureCallForSelect(proc, param);
        }

        public string getIpAddress()
        {
            return util.getIpAddress();
        }

        //an uploaded file must map to an image content type by its extension
        public bool IsImageFile(string fileName)
        {
            // Only the extension is looked at. "photo.png" maps to image/png and passes, while an
            // unknown extension maps to a non-image type and fails. The file's bytes are never
            // read.
            string mimeType = MimeMapping.GetMimeMapping(Path.GetFileName(fileName ?? ""));
            return mimeType != null && mimeType.StartsWith("image/", StringComparison.OrdinalIgnoreCase);
        }

        //numbers SrNo 1..n again after a row was deleted
        public DataTable afterDelete(DataTable dt)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["SrNo"] = i + 1;
            }
            // AcceptChanges records the new numbers as the rows' original values. A table with no
            // SrNo column throws ArgumentException at its first row.
            dt.AcceptChanges();
            return dt;
        }
    }
}
