/*
 * Adds and edits year rows in YearMaster. MaxCode fills the code box from dbf.maxID on a MAX(ID)
 * query, and btnSave_Click inserts a new row under that code. Admins also see a year dropdown.
 * Picking a year loads its row and swaps Save for Update. Both save paths accept only an end year
 * exactly one greater than the start year, and store the pair as "start-end" in the Year column.
 * After a success, clearControls empties the form and refreshes the code.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MideVia.classes;
using IOC;

public partial class AdminLogin_YearMaster : System.Web.UI.Page
{
    Util objUtil = new Util();
    DBFunction dbf = new DBFunction();
   
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null || Session["UserName"].ToString() == "")
        {
            Response.Redirect("SignIN.aspx");
            return;
        }
        if(!IsPostBack)
        {
            if (Session["UserType"].ToString() == "Admin")
            {

                MaxCode();
                lblYear.Visible = true;
                ddlYear.Visible = true;
            }
            else
            {
                MaxCode();
                lblYear.Visible = false;
                ddlYear.Visible = false;
            }
        }
    }
    private static string EscapeSql(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
    public void MaxCode()
    {
        long mxcur_code = dbf.maxID("Select MAX(ID) from  YearMaster");
        txtCode.Text = mxcur_code.ToString();
    }
    /// <summary>
    /// Loads the selected row only when exactly one row matches the ID. It then switches the
    /// buttons to update mode so btnUpdate_Click writes back to that ID.
    /// </summary>
    protected void ddlYear_SelectedIndexChanged(object sender, EventArgs e)
    {
        DataTable dt = objUtil.Select("Select ID,StartYear, EndYear from YearMaster where ID='" + EscapeSql(ddlYear.SelectedValue) + "'");
        if (dt.Rows.Count == 1)
        {
            txtCode.Text = dt.Rows[0]["ID"].ToString().Trim();
            txtStartYear.Text = dt.Rows[0]["StartYear"].ToString().Trim();
            txtEndYear.Text = dt.Rows[0]["EndYear"].ToString().Trim();
            btnUpdate.Visible = true;
            btnSave.Visible = false;
        }
    }
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
      
            short startYear, endYear;
            // Both years are parsed as short. If either parse fails the span is 0 and the input is
            // rejected. For example, 10 and 11 give a span of 1 and a Year of "10-11".
            int yearSpan = short.TryParse(txtEndYear.Text, out endYear) && short.TryParse(txtStartYear.Text, out startYear) ? endYear - startYear : 0;
            if (yearSpan == 1)
            {
                string year = txtStartYear.Text + "-" + txtEndYear.Text;
                lblmsg.Text = dbf.insertQuery("Update YearMaster Set StartYear=N'" + EscapeSql(txtStartYear.Text) + "',EndYear=N'" + EscapeSql(txtEndYear.Text) + "',Year=N'" + EscapeSql(year) + "' where ID='" + EscapeSql(txtCode.Text) + "'");
                // dbf.insertQuery's result is shown directly. Only the exact text " failed", with
                // its leading space, is treated as an error.
                if (lblmsg.Text == " failed")
                {
                    lblmsg.Text = "Updating failed";
                }
                else
                {
                    lblmsg.Text = "Year Updated Successfully";
                    clearControls();
                    btnUpdate.Visible = false;
                    btnSave.Visible = true;
                }
            }
            else
            {
                lblmsg.Text = "Please check Start Year and End Year";
                lblmsg.CssClass = "Label";
                lblmsg.ForeColor = System.Drawing.Color.Red;
            }
        
    }
    public void clearControls()
    {
       
        txtStartYear.Text = "";
        txtEndYear.Text = "";          
        ddlYear.ClearSelection();
        txtCode.Text = "";
        MaxCode();
    }

    /// <summary>
    /// Returns 1 when either year box is blank and 0 when both are filled. btnSave_Click uses this
    /// to stop before any parsing.
    /// </summary>
    public int checkempty()
    {
        int blnflg = 0;
        string msg = "Enter ";
       
        if (txtStartYear.Text == "" || txtStartYear.Text == null)
        {

            blnflg = 1;
            msg += " Start Year ";
           
        }
        if (txtEndYear.Text == "" || txtEndYear.Text == null)
        {

            blnflg = 1;
            msg += " End Year ";

        }


        return blnflg;

    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        int emptychk = checkempty();
        if (emptychk == 1)
        {
            EmptyMsg.Visible = true;
            return;
        }
       
            short startYear, endYear;
            // Applies the same one-year rule as btnUpdate_Click. The ID inserted is whatever is in
            // the code box, which MaxCode filled.
            int yearSpan = short.TryParse(txtEndYear.Text, out endYear) && short.TryParse(txtStartYear.Text, out startYear) ? endYear - startYear : 0;
            if(yearSpan==1)
            {
                string year = txtStartYear.Text + "-" + txtEndYear.Text;
                lblmsg.Text = dbf.insertQuery("insert into YearMaster (ID,StartYear,EndYear,Year) values(N'" + EscapeSql(txtCode.Text) + "',N'" + EscapeSql(txtStartYear.Text) + "',N'" + EscapeSql(txtEndYear.Text) + "',N'" + EscapeSql(year) + "')");
                if (lblmsg.Text == " failed")
                {
                    lblmsg.Text = "Year Adding failed";
                }
                else
                {
                    lblmsg.Text = "Year Added Successfully";
                    lblmsg.CssClass="Label";
                    lblmsg.ForeColor = System.Drawing.Color.Green;
                    clearControls();
                }
            }
            else
            {
                lblmsg.Text = "Please check Start Year and End Year";
                lblmsg.CssClass = "Label";
                lblmsg.ForeColor = System.Drawing.Color.Red;
            }
    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        clearControls();
        lblmsg.Text = "";
    }
}
