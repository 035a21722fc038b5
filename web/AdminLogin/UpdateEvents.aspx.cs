/*
 * Creates or edits an event and its images. Page_Load keeps all of tbl_EventsMaster in ViewState
 * as "dtEventsMaster" for Repeater1, and a Show button copies one event into the form through
 * getData. Uploaded images go into a folder named after the event date and are collected in the
 * "dtFiles" ViewState table shown in DataRepeater. btnSave_Click saves the event through
 * Proc_tbl_EventsMaster; only after an event ID comes back does it insert each collected image
 * against that ID. The date box must hold the event date before uploading or deleting, because
 * both build the folder path from it.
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


public partial class AdminLogin_UpdateEvents : System.Web.UI.Page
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
                    BindDT();
                    DataTable dtEventsMaster = util.Select(@"select * from tbl_EventsMaster");
                    ViewState["dtEventsMaster"] = dtEventsMaster;
                    Repeater1.DataSource = dtEventsMaster;
                    Repeater1.DataBind();
                }
            }
        }
        catch (Exception)
        {
            Response.Redirect("SignIN.aspx");
        }
    }
    /// <summary>
    /// Same columns as an image list plus ImagePath, the full server path of the saved file; it
    /// starts empty, so it only ever holds images uploaded since the page was opened.
    /// </summary>
    public void BindDT()
    {
        DataTable dtFiles = new DataTable();
        dtFiles.Columns.Add("SrNo");
        dtFiles.Columns.Add("ImgName");
        dtFiles.Columns.Add("PStat");
        dtFiles.Columns.Add("ImagePath");

        ViewState["dtFiles"] = dtFiles;
        DataRepeater.DataSource = dtFiles;
        DataRepeater.DataBind();
    }
    protected void btnUploadImage_Click(object sender, EventArgs e)
    {
        DataTable dtFiles = (DataTable)ViewState["dtFiles"];
        // Slashes in the date become dashes, so a date typed as dd/MM/yyyy gives the folder
        // EventImages/dd-MM-yyyy/.
        string savePath = Server.MapPath("~/Images/EventImages/" + txtEventDate.Text.Replace('/', '-') + "/");
        // Containment is checked against the EventImages root, so a date text that resolves
        // outside it is refused along with the file name.
        if (FileUpload1.HasFile && util.IsImageFile(FileUpload1.FileName) && IsInsideFolder(Server.MapPath("~/Images/EventImages/"), savePath + FileUpload1.FileName))
        {
            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }
            if (Directory.Exists(savePath))
            {
                string targetFilePath = savePath + FileUpload1.FileName;
                System.IO.FileInfo TheFile = new System.IO.FileInfo(targetFilePath);
                // An existing file of the same name in that date folder leaves everything
                // unchanged.
                if (!TheFile.Exists)
                {
                    FileUpload1.PostedFile.SaveAs(savePath + FileUpload1.FileName);
                    DataRow dr = dtFiles.NewRow();
                    // SrNo is one more than the current row count, e.g. 2 rows give 3.
                    dr["SrNo"] = dtFiles.Rows.Count + 1;
                    dr["ImgName"] = FileUpload1.FileName;
                    dr["ImagePath"] = savePath + FileUpload1.FileName;
                    dr["PStat"] = "New";
                    dtFiles.Rows.Add(dr);
                    dtFiles.AcceptChanges();
                    ViewState["dtFiles"] = dtFiles;
                    DataRepeater.DataSource = dtFiles;
                    DataRepeater.DataBind();
                    // The most recently uploaded name becomes the event image that btnSave_Click
                    // sends as @EventImage.
                    lblEventImage.Text = FileUpload1.FileName;
                }
            }
        }
    }
    /// <summary>
    /// Inserts one tbl_EventImages row per collected image using lblEventID, so it must run after
    /// the save has filled in the event ID.
    /// </summary>
    public void AddImages()
    {
        DataTable dtFiles = (DataTable)ViewState["dtFiles"];
        foreach (DataRow dr in dtFiles.Rows)
        {
            util.Insert(@"Insert into tbl_EventImages(ImageName,EventID) values ('" + dr["ImgName"].ToString().Replace("'", "''") + "'," + lblEventID.Text + ")");
        }
    }
    public void deleteFile(string filename)
    {
        // Uses the date currently in the box, so it must be the same date the image was uploaded
        // under.
        string path = Server.MapPath("~/Images/EventImages/" + txtEventDate.Text.Replace('/','-') + "/" + filename);
        FileInfo file = new FileInfo(path);
        if (IsInsideFolder(Server.MapPath("~/Images/EventImages/"), path) && file.Exists)
            file.Delete();
    }
    private static bool IsInsideFolder(string folder, string path)
    {
        string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }
    protected void btnDeleteImage_Click(object sender, EventArgs e)
    {
        string filename = (sender as System.Web.UI.WebControls.Button).CommandArgument;
        RepeaterItem item = (sender as System.Web.UI.WebControls.Button).NamingContainer as RepeaterItem;
        Label srNo = (Label)item.FindControl("lblSrNo");
        string srno = srNo.Text;

        DataTable dtFiles = (DataTable)ViewState["dtFiles"];
        DataRow[] dr1;
        dr1 = dtFiles.Select("SrNo='" + srno.Replace("'", "''") + "'");

        foreach (DataRow dr in dr1)
        {
            // The database row is matched on the current event ID and the button's file name,
            // passed as parameters.
            util.Delete("Delete from tbl_EventImages where EventID=@EventID and ImageName=@ImageName", new SqlParameter("@EventID", lblEventID.Text), new SqlParameter("@ImageName", filename));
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
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Response.Redirect("AddEvents.aspx");
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {

            // Nine slots, each filled below in the order the procedure call receives them.
            SqlParameter[] sqlParameter = new SqlParameter[9];
            string QueryType = "Insert";
            // getData sets the caption to "Update" when an event was loaded; otherwise the event
            // is inserted.
            if (btnSave.Text == "Update")
            {
                QueryType = "Update";
            }
            sqlParameter[0] = new SqlParameter("@QueryType", QueryType);
            sqlParameter[1] = new SqlParameter("@EventName", txtEventName.Text);
            sqlParameter[2] = new SqlParameter("@EventDetails", txtEventDetails.Text);
            sqlParameter[3] = new SqlParameter("@EventDate", txtEventDate.Text);
            sqlParameter[4] = new SqlParameter("@EventID", lblEventID.Text);
            sqlParameter[5] = new SqlParameter("@EventShortDetails", txtEventShortDetails.Text);
            sqlParameter[6] = new SqlParameter("@EventImage", lblEventImage.Text);
            sqlParameter[7] = new SqlParameter("@UserID", lblUserID.Text);
            sqlParameter[8] = new SqlParameter("@IPAddress", util.getIpAddress());
            DataTable dataTable = util.ProcedureCallForSelect("Proc_tbl_EventsMaster", sqlParameter);
            // The first cell of the first returned row is the event ID; no rows makes Rows[0]
            // throw into the catch.
            lblEventID.Text = dataTable.Rows[0][0].ToString();
            if (lblEventID.Text != "")
            {
                // Images are stored before the script alerts and moves to AddEvents.aspx.
                AddImages();
                Response.Write("<script>alert('Event added successfully..');window.location = 'AddEvents.aspx';</script>");
            }
            else
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Error while adding Event')", true);
            }
        }
        catch (Exception ex)
        {
            // JavaScriptStringEncode escapes quotes and line breaks so the message cannot break
            // the alert script.
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }
    }
    public void getData(string EventID)
    {
        DataTable dtEventsMaster = (DataTable)ViewState["dtEventsMaster"];
        // The matching row fills the form, and its date is formatted dd/MM/yyyy so uploads and
        // deletes build the same folder name.
        foreach (DataRow dr in dtEventsMaster.Select("EventID=" + EventID))
        {
            txtEventName.Text = dr["EventName"].ToString();
            txtEventDetails.Text = dr["EventDetails"].ToString();
            txtEventDate.Text = Convert.ToDateTime(dr["EventDate"]).ToString("dd/MM/yyyy");
            lblEventID.Text = dr["EventID"].ToString();
            txtEventShortDetails.Text = dr["EventShortDetails"].ToString();
            btnSave.Text = "Update";
        }
    }
    protected void btnShowDetails_Click(object sender, EventArgs e)
    {
        System.Web.UI.WebControls.Button btn = sender as System.Web.UI.WebControls.Button;
        // The button's CommandArgument carries the event ID.
        string EvtID = btn.CommandArgument;
        getData(EvtID);
    }
}
