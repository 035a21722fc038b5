/*
 * Edits the company-details record with ID 1. On first load btnShow_Click copies that row from
 * tbl_CompanyDetails into the form and switches the save button caption to "Update". btnSave_Click
 * sends every field plus the user ID and client IP to Proc_tbl_CompanyDetails, choosing Insert or
 * Update from that caption, and reads the resulting ID from the first cell returned. The two logo
 * buttons save an uploaded image into CompanyImages and put its app-relative path into the logo
 * text box and preview. That path reaches the database only when the form is saved afterwards.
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

public partial class AdminLogin_CompanyMaster : System.Web.UI.Page
{
    UtilFunction.UtilFunctions util = new UtilFunction.UtilFunctions();
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Sends the user to sign-in when the session holds at most one entry, as well as when
            // UserName is missing.
            if (Session.Keys.Count <= 1 || Context.Session["UserName"] == null)
            {
                Response.Redirect("SignIN.aspx");
            }
            if (!IsPostBack)
            {
                if (Context.Session["UserName"] != null)
                {
                    // The Show handler is called directly to pre-fill the form; lblUserID is then
                    // overwritten with the session's UserID, replacing the UserID copied from the
                    // record.
                    btnShow_Click(sender, e);
                    lblUserID.Text = Session["UserID"].ToString();
                }
            }
        }
        catch (Exception ex)
        {
            ShowMessage(lblMsg, ex.Message, "R");
        }
    }
    /// <summary>
    /// Empties one label and writes the message into another.
    /// </summary>
    public void ClearLabel(Label clear, Label msg, String msgShow)
    {
        clear.Text = "";
        msg.Text = msgShow;
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // Exactly 21 slots, each filled below; adding a field means enlarging the array and
            // the procedure's parameter list together.
            SqlParameter[] sqlParameter = new SqlParameter[21];
            string QueryType = "Insert";
            // The caption is "Update" only when btnShow_Click found the record, so a form with no
            // stored record inserts.
            if (btnSave.Text == "Update")
            {
                QueryType = "Update";
            }
            sqlParameter[0] = new SqlParameter("@QueryType", QueryType);
            sqlParameter[1] = new SqlParameter("@ID", lblID.Text);
            sqlParameter[2] = new SqlParameter("@CompanyName", txtCompanyName.Text);
            sqlParameter[3] = new SqlParameter("@CompanyRegAddress", txtCompanyRegAddress.Text);
            sqlParameter[4] = new SqlParameter("@CompanyEMailID", txtCompanyEMailID.Text);
            sqlParameter[5] = new SqlParameter("@AboutUsLongDesc", txtAboutUsLongDesc.Text);
            sqlParameter[6] = new SqlParameter("@AboutUsShortDesc", txtAboutUsShortDesc.Text);
            sqlParameter[7] = new SqlParameter("@WhyChooseUSShort", txtWhyChooseUSShort.Text);
            sqlParameter[8] = new SqlParameter("@WhyChooseUSLong", txtWhyChooseUSLong.Text);
            sqlParameter[9] = new SqlParameter("@ContactNo", txtContactNo.Text);
            sqlParameter[10] = new SqlParameter("@TwitterID", txtTwitterID.Text);
            sqlParameter[11] = new SqlParameter("@FacebookID", txtFacebookID.Text);
            sqlParameter[12] = new SqlParameter("@LinkedInID", txtLinkedInID.Text);
            sqlParameter[13] = new SqlParameter("@InstagramID", txtInstagramID.Text);
            sqlParameter[14] = new SqlParameter("@HeaderLogo", txtHeaderLogo.Text);
            sqlParameter[15] = new SqlParameter("@FooterLogo", txtFooterLogo.Text);
            sqlParameter[16] = new SqlParameter("@CompanyCorpAddress", txtCompanyCorpAddress.Text);
            sqlParameter[17] = new SqlParameter("@UserID", lblUserID.Text);
            sqlParameter[18] = new SqlParameter("@IPAddress", util.getIpAddress());
            sqlParameter[19] = new SqlParameter("@DeliveryCharges", txtDeliveryCharges.Text);
            sqlParameter[20] = new SqlParameter("@DeliveryDays", txtDeliveryDays.Text);
            DataTable dataTable = util.ProcedureCallForSelect("Proc_tbl_CompanyDetails", sqlParameter);
            // The first column of the first returned row is taken as the record ID; if the
            // procedure returns no rows, Rows[0] throws and the catch shows the message.
            lblID.Text = dataTable.Rows[0][0].ToString();
            if (lblID.Text != "")
            {
                // On success the script alerts and reloads the page, so the form is refilled from
                // the database.
                Response.Write("<script>alert('CompanyDetails added successfully..');window.location = 'CompanyMaster.aspx';</script>");
            }
            else
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "alertMessage", "alert('Error while adding CompanyDetails')", true);
            }
        }
        catch (Exception ex)
        {
            ShowMessage(lblMsg, ex.Message, "R");
        }
    }
    /// <summary>
    /// Only "R" changes the colour; any other code keeps the label's current colour.
    /// </summary>
    public void ShowMessage(Label msg, String msgShow, string color)
    {
        if (color == "R")
        {
            msg.ForeColor = System.Drawing.Color.Red;
        }
        msg.Text = msgShow;
    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        // A fresh GET discards unsaved edits and ViewState and reloads the stored record.
        Response.Redirect("CompanyMaster.aspx");
    }
    protected void btnShow_Click(object sender, EventArgs e)
    {
        DataTable dataTable = util.Select("Select * from tbl_CompanyDetails");
        // The ID is fixed at "1". If no row has that ID, the loop never runs, the form stays empty
        // and the caption keeps its default, so Save inserts.
        string ID = "1";
        foreach (DataRow dr in dataTable.Select("ID=" + ID))
        {
            lblID.Text = ID;
            txtDeliveryDays.Text = dr["DeliveryDays"].ToString();
            txtDeliveryCharges.Text = dr["DeliveryCharges"].ToString();
            txtCompanyName.Text = dr["CompanyName"].ToString();
            txtCompanyRegAddress.Text = dr["CompanyRegAddress"].ToString();
            txtCompanyEMailID.Text = dr["CompanyEMailID"].ToString();
            txtAboutUsLongDesc.Text = dr["AboutUsLongDesc"].ToString();
            txtAboutUsShortDesc.Text = dr["AboutUsShortDesc"].ToString();
            txtWhyChooseUSShort.Text = dr["WhyChooseUSShort"].ToString();
            txtWhyChooseUSLong.Text = dr["WhyChooseUSLong"].ToString();
            txtContactNo.Text = dr["ContactNo"].ToString();
            txtTwitterID.Text = dr["TwitterID"].ToString();
            txtFacebookID.Text = dr["FacebookID"].ToString();
            txtLinkedInID.Text = dr["LinkedInID"].ToString();
            txtInstagramID.Text = dr["InstagramID"].ToString();
            // Each stored logo path feeds both the preview image and the text box that
            // btnSave_Click sends back.
            imgHeaderLogo.ImageUrl = dr["HeaderLogo"].ToString();
            imgFooterLogo.ImageUrl = dr["FooterLogo"].ToString();
            txtHeaderLogo.Text = dr["HeaderLogo"].ToString();
            txtFooterLogo.Text = dr["FooterLogo"].ToString();
            txtCompanyCorpAddress.Text = dr["CompanyCorpAddress"].ToString();
            lblUserID.Text = dr["UserID"].ToString();
            btnSave.Text = "Update";
        }
    }
    /// <summary>
    /// Saves the upload under CompanyImages with its trimmed file name, creating the folder when
    /// absent, then shows it in the footer preview.
    /// </summary>
    protected void btnFooterLogo_Click(object sender, EventArgs e)
    {
        if (UploadFooterLogo.HasFile && util.IsImageFile(UploadFooterLogo.FileName))
        {
            string savePath = Server.MapPath("~/CompanyImages/");
            string tbPath = "~/CompanyImages/" + UploadFooterLogo.FileName.ToString().Trim();
            if (UploadFooterLogo.HasFile)
            {
                if (!Directory.Exists(savePath))
                {
                    Directory.CreateDirectory(savePath);
                }
                if (Directory.Exists(savePath))
                {
                    UploadFooterLogo.PostedFile.SaveAs(savePath + UploadFooterLogo.FileName.ToString().Trim());
                    txtFooterLogo.Text = tbPath;
                    imgFooterLogo.ImageUrl = tbPath;
                }
                lblMsg.Text = "Footer Image uploaded successfully";
            }
        }
    }
    /// <summary>
    /// Same steps as the footer upload, writing to the header text box and preview instead.
    /// </summary>
    protected void btnHeaderLogo_Click(object sender, EventArgs e)
    {
        if (UploadHeaderlogo.HasFile && util.IsImageFile(UploadHeaderlogo.FileName))
        {
            string savePath = Server.MapPath("~/CompanyImages/");
            string tbPath = "~/CompanyImages/" + UploadHeaderlogo.FileName.ToString().Trim();
            if (UploadHeaderlogo.HasFile)
            {
                if (!Directory.Exists(savePath))
                {
                    Directory.CreateDirectory(savePath);
                }
                if (Directory.Exists(savePath))
                {
                    UploadHeaderlogo.PostedFile.SaveAs(savePath + UploadHeaderlogo.FileName.ToString().Trim());
                    txtHeaderLogo.Text = tbPath;
                    imgHeaderLogo.ImageUrl = tbPath;
                }
                lblMsg.Text = "Header Image uploaded successfully";
            }
        }
    }
}
