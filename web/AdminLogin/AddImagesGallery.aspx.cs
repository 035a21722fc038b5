/*
 * Lets a signed-in admin upload image files into the images folder one level up, record each file
 * name in tbl_UploadImages, and list the images in a repeater. The list is kept in
 * ViewState["dtFiles"] between postbacks. The first load fills it with stored rows marked 'Old'.
 * An upload appends rows marked 'New', inserts them, then reloads the list from the table. A
 * delete removes matching rows from the database, the disk and the ViewState table, then renumbers
 * them through util.afterDelete.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;
using System.Data.SqlClient;
using UtilFunction;

public partial class AdminLogin_AddImagesGallery : System.Web.UI.Page
{
    UtilFunctions util = new UtilFunctions();
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (Session["UserID"] == null)
                Response.Redirect("SignIN.aspx");
            if (!IsPostBack)
            {
                if (Session["UserID"].ToString() == null)
                {
                    Response.Redirect("SignIN.aspx");
                }
                else
                {
                    BindDT();
                    // Prefixing ImgName with '../images/' gives the repeater a relative image URL,
                    // and the constant PStat 'Old' marks rows that are already stored.
                    DataTable dt = util.Select("Select *,'Old' as PStat,'../images/'+ ImgName AS ImgName " +
              "from tbl_UploadImages");
                    ViewState["dtFiles"] = dt;
                    DataRepeater.DataSource = dt;
                    DataRepeater.DataBind();

                }              
            }
        }
        catch(Exception ex)
        {
            // Any exception during loading, including one from a missing session value, ends in a
            // redirect to the sign-in page.
            Response.Redirect("SignIN.aspx");
        }
    }


    /// <summary>
    /// Builds an empty table with the three columns AddImages fills, so the repeater binds to
    /// nothing and ViewState holds a table with the right schema.
    /// </summary>
    public void BindDT()
    {
        DataTable dt=new DataTable();
        dt.Columns.Add("SrNo");
        dt.Columns.Add("ImgName");
        dt.Columns.Add("PStat");
        ViewState["dtFiles"] = dt;
        DataRepeater.DataSource=dt;
        DataRepeater.DataBind();
    }
   
    protected void btnUploadImage_Click(object sender, EventArgs e)
    {
        AddImages();
        //bind fresh data
        DataTable dt = util.Select("Select *,'Old' as PStat from tbl_UploadImages");
        // The reloaded rows replace the ViewState table, so a later delete looks up SrNo values
        // that come from the database.
        ViewState["dtFiles"] = dt;
        DataRepeater.DataSource = dt;
        DataRepeater.DataBind();
    }
    public void AddImages()
    {
        DataTable dt = (DataTable)ViewState["dtFiles"];
        //save each file to database
        foreach (HttpPostedFile file in FileUpload1.PostedFiles)
        {
            // Empty uploads and names that util.IsImageFile rejects are skipped, and the loop goes
            // on with the next file.
            if (file.ContentLength == 0 || !util.IsImageFile(file.FileName))
            {
                continue;
            }
            
            string serverPath = Server.MapPath("../images/");
            if (!Directory.Exists(serverPath))//May cause security exception
            {
                Directory.CreateDirectory(serverPath);
            }
            if (Directory.Exists(serverPath))
            {
                if (file.ContentLength > 0)
                {
                    // Path.GetFileName drops any directory part the browser sent, so the file is
                    // written directly into the images folder.
                    file.SaveAs(Server.MapPath("../images/" + Path.GetFileName(file.FileName)));
                }

                //save data to table 
                DataRow row = dt.NewRow();
                // The serial number follows the current row count; with 3 rows the new row gets 4.
                row["SrNo"] = dt.Rows.Count + 1;
                row["ImgName"] = file.FileName;
                row["PStat"] = "New";
                dt.Rows.Add(row);
                // AcceptChanges marks the new row as unchanged, so the table keeps no pending row
                // states.
                dt.AcceptChanges();
                ViewState["dtFiles"] = dt;
                DataRepeater.DataSource = dt;
                DataRepeater.DataBind();
                // Only the file name is inserted, with its quotes doubled by EscapeSql.
                util.Insert("Insert into tbl_UploadImages(ImgName) values ('" + EscapeSql(file.FileName) + "')");   
            }

        }
    }
    /// <summary>
    /// Deletes the file only if it exists, so a missing file raises no error.
    /// </summary>
    public void deleteFile(string filename)
    {
        string serverPath = Server.MapPath("~/Images/" + filename);
        FileInfo objFile=new FileInfo(serverPath);
        if(objFile.Exists)
        {
            objFile.Delete();
        }        
    }
    protected void btnDeleteImage_Click(object sender, EventArgs e)
    {
        // The button's CommandArgument carries the image name, and the serial number is read from
        // the label in the same repeater item.
        string name = (sender as Button).CommandArgument;
        RepeaterItem ri = (sender as Button).NamingContainer as RepeaterItem;
        Label lb = (Label)ri.FindControl("lblSrNo");
        string sno = lb.Text;
        DataTable dt = (DataTable)ViewState["dtFiles"];
        //delete from database and dt
        foreach (DataRow row in dt.Select("SrNo='" + EscapeSql(sno) + "'"))
        {
            util.Delete("Delete from tbl_UploadImages where SrNo='" + EscapeSql(sno) + "' and ImgName='" + EscapeSql(name) + "'");
            deleteFile(row["ImgName"].ToString());
            row.Delete();
            dt.AcceptChanges();

        }

        //refresh SrNo
        dt = util.afterDelete(dt);
        // The renumbered table is stored again so the next postback sees the new serial numbers.
        ViewState["dtFiles"] = dt;
        DataRepeater.DataSource = dt;
        DataRepeater.DataBind();
    }
    //escape quotes of a value used inside an SQL string literal
    private static string EscapeSql(string value)
    {
        // Null becomes an empty string, and each quote is doubled, so O'Neil becomes O''Neil.
        return value == null ? "" : value.Replace("'", "''");
    }
}
