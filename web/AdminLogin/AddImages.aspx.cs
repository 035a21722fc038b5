/*
 * Lets a signed-in admin upload image files into the site's Images folder, list them in a repeater
 * and delete them again. The list is a DataTable kept in ViewState under "dtFiles". Page_Load
 * fills it from tbl_UploadImages on the first request. Each upload or delete handler reads it
 * back, changes it, stores it again and rebinds DataRepeater. An upload writes the file, adds a
 * row marked "New" and inserts the name into the table; a delete removes the database row, the
 * file and the table row.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.IO;

public partial class AdminLogin_AddImages : System.Web.UI.Page
{
    UtilFunction.UtilFunctions util = new UtilFunction.UtilFunctions();
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (Session["UserID"] == null)
                Response.Redirect("SignIN.aspx");
            if (!IsPostBack)
            {
                if (Session["UserID"].ToString() == null)
                    Response.Redirect("SignIN.aspx");
                else
                {
                    // BindDT first binds an empty table with the expected columns; the loaded
                    // table then replaces it in ViewState and on the repeater. Every loaded row is
                    // marked 'Old' in PStat, while btnUploadImage_Click marks its rows "New".
                    BindDT();
                    DataTable dtFilesUpload = util.Select(@"Select *,'Old' as PStat from tbl_UploadImages");
                    ViewState["dtFiles"] = dtFilesUpload;
                    DataRepeater.DataSource = dtFilesUpload;
                    DataRepeater.DataBind();
                }
            }
        }
        catch (Exception)
        {
            Response.Redirect("SignIN.aspx");
        }
    }
    /// <summary>
    /// Builds an empty SrNo/ImgName/PStat table, stores it as "dtFiles" and binds it, so later
    /// handlers find a table in ViewState.
    /// </summary>
    public void BindDT()
    {
        DataTable dtFiles = new DataTable();
        dtFiles.Columns.Add("SrNo");
        dtFiles.Columns.Add("ImgName");
        dtFiles.Columns.Add("PStat");
        ViewState["dtFiles"] = dtFiles;
        DataRepeater.DataSource = dtFiles;
        DataRepeater.DataBind();
    }
    protected void btnUploadImage_Click(object sender, EventArgs e)
    {
        DataTable dtFiles = (DataTable)ViewState["dtFiles"];
        string savePath = Server.MapPath("~/Images/");
        // The file is saved only if one was posted, util.IsImageFile accepts the name and the
        // combined path resolves inside savePath; otherwise the click does nothing.
        if (FileUpload1.HasFile && util.IsImageFile(FileUpload1.FileName) && IsInsideFolder(savePath, savePath + FileUpload1.FileName))
        {
            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }
            if (Directory.Exists(savePath))
            {
                string targetFilePath = savePath + FileUpload1.FileName;
                System.IO.FileInfo TheFile = new System.IO.FileInfo(targetFilePath);
                // When a file of that name already exists, nothing is saved, added or inserted, so
                // a duplicate upload is ignored.
                if (!TheFile.Exists)
                {
                    FileUpload1.PostedFile.SaveAs(savePath + FileUpload1.FileName);
                    DataRow dr = dtFiles.NewRow();
                    // SrNo is one more than the current row count, e.g. 3 rows give 4; it is a
                    // position in this table, not a database key.
                    dr["SrNo"] = dtFiles.Rows.Count + 1;
                    dr["ImgName"] = FileUpload1.FileName;
                    dr["PStat"] = "New";
                    dtFiles.Rows.Add(dr);
                    dtFiles.AcceptChanges();
                    ViewState["dtFiles"] = dtFiles;
                    DataRepeater.DataSource = dtFiles;
                    DataRepeater.DataBind();
                    util.Insert(@"Insert into tbl_UploadImages(ImgName) values ('" + FileUpload1.FileName.Replace("'", "''") + "')");
                }
            }
        }
    }
    public void deleteFile(string filename)
    {
        string path = Server.MapPath("~/Images/" + filename);
        FileInfo file = new FileInfo(path);
        if (IsInsideFolder(Server.MapPath("~/Images/"), path) && file.Exists)
            file.Delete();
    }
    /// <summary>
    /// Normalises the folder and adds exactly one separator so a plain prefix test cannot match a
    /// sibling: root "...\Images\" accepts "...\Images\a.png" but rejects "...\Images2\a.png" and
    /// "...\Images\..\x.png", which GetFullPath collapses first. Case is ignored.
    /// </summary>
    private static bool IsInsideFolder(string folder, string path)
    {
        string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }
    protected void btnDeleteImage_Click(object sender, EventArgs e)
    {
        // The button's CommandArgument carries the file name and its repeater row's lblSrNo label
        // the serial number.
        string filename = (sender as System.Web.UI.WebControls.Button).CommandArgument;
        RepeaterItem item = (sender as System.Web.UI.WebControls.Button).NamingContainer as RepeaterItem;
        Label srNo = (Label)item.FindControl("lblSrNo");
        string srno = srNo.Text;

        DataTable dtFiles = (DataTable)ViewState["dtFiles"];
        DataRow[] dr1;
        dr1 = dtFiles.Select("SrNo='" + srno.Replace("'", "''") + "'");

        foreach (DataRow dr in dr1)
        {
            // The database row is matched on the label's SrNo and the button's name, while the
            // disk file is found through the name stored in the table row.
            util.Delete(@"Delete from tbl_UploadImages where SrNo='" + srno.Replace("'", "''") + "' and ImgName='" + filename.Replace("'", "''") + "'");
            deleteFile(dr["ImgName"].ToString());
            dr.Delete();
            dtFiles.AcceptChanges();
        }
        // util.afterDelete is applied to the remaining rows before they go back to ViewState and
        // the repeater.
        dtFiles = util.afterDelete(dtFiles);
        ViewState["dtFiles"] = dtFiles;
        DataRepeater.DataSource = dtFiles;
        DataRepeater.DataBind();

    }
}
