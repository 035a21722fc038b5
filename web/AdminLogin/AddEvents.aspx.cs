/*
 * Runs an admin page for creating and editing events and attaching images to them. On first load
 * it checks the session, hides the upload controls, seeds an empty image table in view state and
 * lists every row of tbl_EventsMaster. Saving calls a stored procedure whose first returned cell
 * becomes the event ID in lblEventID, and the upload controls are shown only after that. Uploaded
 * images are written to a folder per event and kept as "New" rows in the view-state table until
 * the next save inserts them into tbl_EventImages. Choosing an event from the list fills the form
 * from the cached event table and loads its images from the database.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public partial class AdminLogin_AddEvents : System.Web.UI.Page
{
    /// <summary>
    /// Helper for every database call, the image-type check and the IP lookup on this page.
    /// </summary>
    private UtilFunction.UtilFunctions util = new UtilFunction.UtilFunctions();
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Without a UserID in session the user goes to sign-in, and any exception thrown in
            // this method also redirects there.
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
                    // Upload stays hidden until an event ID exists, because uploaded files are
                    // stored in a folder named after that ID.
                    FileUpload1.Visible = false;
                    btnUploadImage.Visible = false;
                    BindDT();
                    // EDate holds EventDate as style 126 (ISO 8601) text, so getData can put it
                    // straight into the date box; the table is cached in view state so getData can
                    // filter it without another query.
                    DataTable dtbl = util.Select("select *,convert(varchar(20),EventDate,126) as EDate from tbl_EventsMaster");
                    ViewState["dtEventsMaster"] = dtbl;
                    Repeater1.DataSource = dtbl;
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
    /// Puts an empty image table with SrNo, ImgNm, PStat and ImagePath columns into view state; the
    /// upload and delete handlers read and rewrite this table on later postbacks.
    /// </summary>
    public void BindDT()
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("SrNo");
        dt.Columns.Add("ImgNm");
        dt.Columns.Add("PStat");
        dt.Columns.Add("ImagePath");
        ViewState.Add("dtFiles", dt);
        DataRepeater.DataSource = dt;
        DataRepeater.DataBind();
    }

    protected void btnUploadImage_Click(object sender, EventArgs e)
    {
        DataTable dt = (DataTable)ViewState["dtFiles"];
        // For event ID 7 this maps to the ~/Images/EventImages/7/ folder on disk.
        string OriginalFilepath = Server.MapPath("~/Images/EventImages/" + lblEventID.Text + "/");
        if (FileUpload1.HasFile && util.IsImageFile(FileUpload1.FileName))
        {
            if (!System.IO.Directory.Exists(OriginalFilepath))
            {
                System.IO.Directory.CreateDirectory(OriginalFilepath);
            }

            if (System.IO.Directory.Exists(OriginalFilepath))
            {
                FileUpload1.PostedFile.SaveAs(OriginalFilepath + FileUpload1.FileName);
                DataRow dr = dt.NewRow();
                // SrNo is the row count plus one, so when two rows exist the new image gets 3.
                dr["SrNo"] = dt.Rows.Count + 1;
                dr["ImgNm"] = FileUpload1.FileName;
                dr["ImagePath"] = OriginalFilepath + FileUpload1.FileName;
                // "New" marks rows that AddImages has not yet inserted into the database.
                dr["PStat"] = "New";
                dt.Rows.Add(dr);
                dt.AcceptChanges();
                ViewState["dtFiles"] = dt;
                DataRepeater.DataSource = dt;
                DataRepeater.DataBind();
                // The most recent upload becomes the event image that btnSave_Click sends with the
                // next save.
                lblEventImage.Text = FileUpload1.FileName;
            }
        }
    }

    /// <summary>
    /// Inserts each "New" row under the current event ID and marks it "Saved" in place, so a later
    /// save skips it; btnSave_Click calls this only after the procedure has returned the ID.
    /// </summary>
    public void AddImages()
    {
        DataTable dt = (DataTable)ViewState["dtFiles"];
        foreach (DataRow dr in dt.Rows)
        {
            if (dr["PStat"].ToString() != "New") continue;
            dr["PStat"] = "Saved";
            util.Insert("Insert into tbl_EventImages(ImageName,EventID) values ('" + dr["ImgNm"].ToString().Replace("'", "''") + "'," + lblEventID.Text + ")");
        }
    }

    public void deleteFile(string filename)
    {
        // Missing files are ignored, so deleting a row whose file is already gone still succeeds.
        string filePath = Server.MapPath("~/Images/EventImages/" + lblEventID.Text.Replace('/', '-') + "/" + filename);
        System.IO.FileInfo file = new System.IO.FileInfo(filePath);
        if (file.Exists)
        {
            file.Delete();
        }
    }
    protected void btnDeleteImage_Click(object sender, EventArgs e)
    {
        Button lb = sender as Button;
        string ImageName = lb.CommandArgument;

        // The serial number comes from the lblSrNo label in the clicked button's repeater item and
        // picks the view-state row to remove.
        System.Web.UI.WebControls.RepeaterItem item = lb.NamingContainer as System.Web.UI.WebControls.RepeaterItem;
        Label l = (Label)item.FindControl("lblSrNo");
        string SrNo = l.Text;

        DataTable dt = (DataTable)ViewState["dtFiles"];
        // Single quotes are doubled because DataTable filter expressions use quoted string
        // literals.
        DataRow[] dr = dt.Select("SrNo='" + SrNo.Replace("'", "''") + "'");

        foreach (DataRow d in dr)
        {
            util.Delete("Delete from tbl_EventImages where EventID=@EventID and ImageName=@ImageName", new SqlParameter("@EventID", lblEventID.Text), new SqlParameter("@ImageName", ImageName));
            deleteFile(d["ImgNm"].ToString());
            d.Delete();
            // Calling AcceptChanges after Delete removes the row from the table, so it is no
            // longer bound.
            dt.AcceptChanges();
        }

        dt = util.afterDelete(dt);
        ViewState["dtFiles"] = dt;
        DataRepeater.DataSource = dt;
        DataRepeater.DataBind();
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        // Redirecting yields a fresh request, so Page_Load runs its first-load branch and the form
        // starts empty.
        Response.Redirect("AddEvents.aspx");
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            SqlParameter[] SaveParams = new SqlParameter[9];
            string qType = "Insert";
            // The button text turns to "Update" once an event ID exists, which switches the
            // procedure from insert to update.
            if (btnSave.Text == "Update")
            {
                qType = "Update";
            }
            SaveParams[0] = new SqlParameter("@QueryType", qType);
            SaveParams[1] = new SqlParameter("@EventName", txtEventName.Text);
            SaveParams[2] = new SqlParameter("@EventDetails", txtEventDetails.Text);
            SaveParams[3] = new SqlParameter("@EventDate", txtEventDate.Text);
            SaveParams[4] = new SqlParameter("@EventID", lblEventID.Text);
            SaveParams[5] = new SqlParameter("@EventShortDetails", txtEventShortDetails.Text);
            SaveParams[6] = new SqlParameter("@EventImage", lblEventImage.Text);
            SaveParams[7] = new SqlParameter("@UserID", lblUserID.Text);
            SaveParams[8] = new SqlParameter("@IPAddress", util.getIpAddress());

            DataTable dt = util.ProcedureCallForSelect("Proc_tbl_EventsMaster", SaveParams);
            // Reads the first cell of the first row as the event ID; an empty result throws and
            // the catch shows the message.
            lblEventID.Text = dt.Rows[0][0].ToString();
            if (lblEventID.Text != "")
            {
                btnSave.Text = "Update";
                AddImages();
                Response.Write("<script>alert('Event added successfully..');</script>");
                FileUpload1.Visible = true;
                btnUploadImage.Visible = true;
            }
            else
            {
                ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Error while adding Event')", true);
            }

        }
        catch (Exception ex)
        {
            // The message is JavaScript-encoded so quotes in it cannot break the alert string.
            ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }
    }

    public void getData(string EventID)
    {
        DataTable dt = (DataTable)ViewState["dtEventsMaster"];
        // The cached events table is filtered by the ID taken from the clicked list button.
        foreach (DataRow drw in dt.Select("EventID=" + EventID))
        {
            txtEventName.Text = drw["EventName"].ToString();
            txtEventDetails.Text = drw["EventDetails"].ToString();
            txtEventDate.Text = drw["EDate"].ToString();
            lblEventID.Text = drw["EventID"].ToString();
            txtEventShortDetails.Text = drw["EventShortDetails"].ToString();

            FileUpload1.Visible = true;
            btnUploadImage.Visible = true;
            
            // ImgNM is a relative web path built from the event ID and image name, and srno starts
            // at 0 so the loop below can renumber it.
            DataTable dt1 = util.Select("select 0 as srno, *,'..\\images\\EventImages\\' + convert(nvarchar(20),Eventid) +'\\' + imagename as ImgNM from tbl_EventImages where eventid=" + lblEventID.Text + "");
            for (int i = 0; i < dt1.Rows.Count; i++)
            {
                // Renumbers from 1 to match the SrNo scheme, so three images get 1, 2 and 3.
                dt1.Rows[i]["srno"] = (i + 1).ToString();
            }
            dt1.AcceptChanges();
            DataRepeater.DataSource = dt1;
            DataRepeater.DataBind();
            btnSave.Text = "Update";
        }
    }
    
    protected void btnShowDetails_Click(object sender, EventArgs e)
    {
        Button lb = sender as Button;
        // CommandArgument carries the event ID of the clicked Repeater1 row.
        string EventID = lb.CommandArgument;
        getData(EventID);
    }
}
