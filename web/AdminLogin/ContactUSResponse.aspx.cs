/*
 * Shows one contact-us request so an admin can answer it and mark it read. The request ID comes in
 * the query string, as Dashboard's grid selection sends it. Page_Load loads that ContactUs row
 * only while its Status is not 'Read', and enables the response box. btnSubmit_Click sets the
 * row's Status to 'Read' and reports the outcome from the string DBFunction.insertQuery returns.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

public partial class AdminLogin_ContactUsResponse : System.Web.UI.Page
{
    IOC.Util objUtil = new IOC.Util();
    MideVia.classes.DBFunction dbf = new MideVia.classes.DBFunction();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null || Session["UserName"].ToString() == "")
        {
            Response.Redirect("SignIN.aspx");
            return;
        }
        if (!IsPostBack)
        {
            // The ID parameter must be present on first load, since ToString is called on it
            // directly.
            txtReqID.Text = Request.QueryString["ID"].ToString().Trim();
            DataTable dtContacts = objUtil.Select("Select * from ContactUs where ID='" + txtReqID.Text.Replace("'", "''") + "' and Status<>'Read'");
            // A request already marked Read matches no row, so the fields stay empty and the
            // response box is not enabled here.
            if (dtContacts.Rows.Count > 0)
            {
                txtEmailID.Text = dtContacts.Rows[0]["ContactMailID"].ToString().Trim();
                txtName.Text = dtContacts.Rows[0]["ContactName"].ToString().Trim();
                txtMsg.Text = dtContacts.Rows[0]["ContactMessage"].ToString().Trim();
                txtResponse.Enabled = true;
            }
        }
    }

    protected void GridContactUs_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Grid cells are read by position: 1 ID, 2 name, 3 e-mail, 4 message.
        int i = GridContactUs.SelectedRow.RowIndex;
        txtReqID.Text = GridContactUs.Rows[i].Cells[1].Text.Trim();
        txtEmailID.Text = GridContactUs.Rows[i].Cells[3].Text.Trim();
        txtName.Text = GridContactUs.Rows[i].Cells[2].Text.Trim();
        txtMsg.Text = GridContactUs.Rows[i].Cells[4].Text.Trim();
        txtResponse.Enabled = true;
    }
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
       string returnval= dbf.insertQuery("Update ContactUs Set Status='Read' where ID='" + txtReqID.Text.Replace("'", "''") + "'");
        // Only these two exact strings, each with its leading space, are recognised; any other
        // return value shows no message.
        if (returnval == " failed")
        {
            lblError.Text = "Response sending failed. Please Try Again";
        }
        if (returnval == " Successfull")
        {
            lblMsg.Text = "Response sending Successfull";
        }
    }
}
