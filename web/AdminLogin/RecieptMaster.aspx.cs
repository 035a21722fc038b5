/*
 * Maintains receipt types in ReceiptMaster: it creates them, loads one for editing, updates it and
 * soft-deletes it. Page_Load requires a UserName session value and, on the first request, fills
 * txtCode through MaxCode. Save and update first validate with checkempty and turn checkboxes into
 * 'y'/'n' flags with chkcheck. They then send SQL through dbf.insertQuery, whose result " failed"
 * marks an error, and reset the form with clearControls. A record is loaded by typing "name#id"
 * into the receipt name box or by picking a row in the popup grid. showData fills the controls and
 * locks fields when entries exist or the user type is "User". Grid data is cached in
 * Session["GridData"] so paging needs no new query.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using MideVia.classes;
using System.Data.SqlClient;
using IOC;

public partial class AdminLogin_RecieptMaster : System.Web.UI.Page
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
        if (!Page.IsPostBack)
        {
            // The code box is filled only on the first request, so a postback keeps the code shown
            // or loaded.
            MaxCode();
        }

    }

    //-------------------------------Function for checkempty--------------------------------------------//
    public int checkempty()
    {
        // Returns 1 if any required field is missing and builds the message step by step; with no
        // year and no start number it reads "Enter  Working Year , Start Number, ".
        int check = 0;
        string empty = "Enter ";
       
        // This text is the placeholder item of the year list, so choosing it counts as no year.
        if (ddlYear.SelectedItem.Text == "----Select----")
        {
            check = 1; empty += " Working Year ,";
        }
        if (txtStartNo.Text == "" || txtStartNo.Text == null)
        {
            check = 1; empty += " Start Number, ";
        }
        if (txtReceiptName.Text == "" || txtReceiptName.Text == null)
        {
            check = 1; empty += " Reciept Name, ";
        }
        // The message is always set, but callers show it only when check is 1.
        EmptyMsg.Text = empty;
        return check;
    }//End of function
    protected void btnSave_Click(object sender, EventArgs e)//Open of btnSave Click Event
    {
        int check1 = checkempty();
        if (check1==1)
        {
            EmptyMsg.Visible = true;
            return;
        }
        else //Save--
        {
            EmptyMsg.Visible = false;
            {
                string DateOf = chkcheck(chkDateForPooja);
                // New receipts are always stored as not deleted.
                string delete = "n";
                string ImgNeeded = chkcheck(chkimgNeeded);
                string Publish = chkcheck(chkOnline);
                string ShowDashboard = chkcheck(chkDashboard);

                lblMsg.Text = dbf.insertQuery("insert into ReceiptMaster " +
                      "(RecieptID, RecieptType, StartingNo,FooterText,YearID,DateOf,isDeleted,Price,ImageNeeded,ShowOnline,ShowOnDashboard) values (N'" + EscapeSql(txtCode.Text.Trim()) + "',N'" + EscapeSql(txtReceiptName.Text.Trim()) + "',N'" + EscapeSql(txtStartNo.Text.Trim()) + "',N'" + EscapeSql(txtFooter.Text.Trim()) + "',N'" + EscapeSql(ddlYear.SelectedValue.Trim()) + "','" + DateOf + "','" + delete + "'," + Convert.ToDouble(txtRate.Text == "" ? "0" : txtRate.Text) + ",'"+ImgNeeded+"','"+Publish+"','"+ShowDashboard+"')");
                // insertQuery reports failure with the exact text " failed" with a leading space,
                // and any other result is taken as success.
                if (lblMsg.Text == " failed")
                {
                    lblMsg.Text = "Reciept Adding failed"; return;
                }
                else
                {
                    lblMsg.Text = "Receipt Added Successfully"; 
                   clearControls();                }



                    
               
            }//End Save
        }//End Save-
       
    }
    /// <summary>
    /// Checked gives "y" and unchecked gives "n", the same values showData reads back.
    /// </summary>
    public string chkcheck(CheckBox ID)
    {
        string flag = "n";
        if (ID.Checked)
            flag = "y";

        return flag;
    }
    public void MaxCode()
    {
        // txtCode takes whatever dbf.maxID returns for the highest RecieptID, and the insert then
        // uses that value as the new RecieptID.
        Int64 MaxID = dbf.maxID("Select MAX(RecieptID) from  ReceiptMaster");

        txtCode.Text = MaxID.ToString();
      
    }//End of FUnction
    /// <summary>
    /// Puts the form back in "new" mode: it loads a fresh code, empties the fields, shows Save in
    /// place of Update and re-enables the fields that showData may have locked.
    /// </summary>
    public void clearControls()
    {
        MaxCode();
        txtReceiptName.Text = "";
        txtStartNo.Text = "";
        txtFooter.Text = "";
        ddlYear.ClearSelection();
        chkDateForPooja.Checked = false;
        chkimgNeeded.Checked = false;
        txtRate.Text = "";
        btnUpdate.Visible = false;
        btnSave.Visible = true;
        txtStartNo.Enabled = true; ddlYear.Enabled = true;
        chkDateForPooja.Enabled = true;
    }//End of function
    protected void btnUpdate_Click(object sender, EventArgs e)//Open of btnUpdate Click Event
    {
        int check1 = checkempty();
        if (check1==1)
        {
            EmptyMsg.Visible = true;
            return;
        }
        else //Update--
        {
            string DateOf = chkcheck(chkDateForPooja);
            string ImgNeeded =chkcheck(chkimgNeeded);
            string Publish =chkcheck(chkOnline);
            string ShowDashboard =chkcheck(chkDashboard);
            
                EmptyMsg.Visible = false;

                // The row is matched on the RecieptID in txtCode, which is not changed. Values are
                // escaped and the rate is handled the same way as in the insert.
                lblMsg.Text = dbf.insertQuery("Update ReceiptMaster Set  RecieptType=N'" + EscapeSql(txtReceiptName.Text.Trim()) + "', StartingNo=N'" + EscapeSql(txtStartNo.Text.Trim()) + "',FooterText=N'" + EscapeSql(txtFooter.Text.Trim()) + "',YearID='" + EscapeSql(ddlYear.SelectedValue.Trim()) + "',DateOf='" + DateOf + "',Price=" + Convert.ToDouble(txtRate.Text == "" ? "0" : txtRate.Text) + ",ImageNeeded='" + ImgNeeded + "',ShowOnline='" + Publish + "',ShowOnDashboard='"+ShowDashboard+"' where RecieptID='" + EscapeSql(txtCode.Text.Trim()) + "'");

                if (lblMsg.Text == " failed")
                {
                    lblMsg.Text = "Updating failed"; return;
                }
                else
                {
                    lblMsg.Text = "Receipt Updated Successfully";
                    clearControls();
                }
           
        }
    }//End of Update

    protected void btnReset_Click(object sender, EventArgs e)
    {
        // Redirecting causes a fresh non-postback request, so Page_Load runs MaxCode again on a
        // blank form.
        Response.Redirect("RecieptMaster.aspx");
    }
    /// <summary>
    /// Text such as "Annual#15" is split on '#': the first part becomes the name and the second the
    /// code. In that case the name becomes "Annual" and the code "15". Further parts are ignored,
    /// and with no second part the code stays empty.
    /// </summary>
    protected void txtReceiptName_TextChanged(object sender, EventArgs e)
    {
        if (txtReceiptName.Text.Contains("#") == true)
        {
            txtCode.Text = "";
            string s = txtReceiptName.Text;
            string[] values = s.Split('#');
            if (values.Length != 0)
            {
                int i = 0;
                foreach (string SubString in values)
                {

                    if (i == 1)
                    {
                        txtCode.Text = "" + SubString;
                    }
                    else if (i == 0)
                    {
                        txtReceiptName.Text = "" + SubString;
                    }

                    i++;
                }
                // Only receipt types not marked deleted can be loaded.
                showData("SELECT ReceiptMaster.*, YearMaster.Year FROM ReceiptMaster INNER JOIN YearMaster ON ReceiptMaster.YearID = YearMaster.ID where ReceiptMaster.RecieptID='" + EscapeSql(txtCode.Text) + "' and ReceiptMaster.isDeleted<>'y'",0);
            }
        }
    }
    /// <summary>
    /// Fills the form from the given row index of the query result, but only when the result has at
    /// least one row.
    /// </summary>
    public void showData(string query,int row)
    {
        DataTable dt = getData(query);
        if (dt.Rows.Count >= 1)
        {
            // Only "y" and "n" change the checkbox; any other stored value leaves it as it was.
            if (dt.Rows[row]["ImageNeeded"].ToString().Trim() == "y")
            {
                chkimgNeeded.Checked = true;
            }
            if (dt.Rows[row]["ImageNeeded"].ToString().Trim() == "n")
            {
                chkimgNeeded.Checked = false;
            }
            if (dt.Rows[row]["DateOf"].ToString().Trim() == "y")
            {
                chkDateForPooja.Checked = true;
            }
            if (dt.Rows[row]["DateOf"].ToString().Trim() == "n")
            {
                chkDateForPooja.Checked = false;
            }
            txtStartNo.Text=dt.Rows[row]["StartingNo"].ToString().Trim();
            txtFooter.Text=dt.Rows[row]["FooterText"].ToString().Trim();
            txtCode.Text = dt.Rows[row]["RecieptID"].ToString().Trim();
            txtReceiptName.Text = dt.Rows[row]["RecieptType"].ToString().Trim();
            ddlYear.ClearSelection();
            // If the stored YearID is not in the list, no year is selected.
            ListItem yearItem = ddlYear.Items.FindByValue(dt.Rows[row]["YearID"].ToString().Trim());
            if (yearItem != null)
            {
                yearItem.Selected = true;
            }
            txtRate.Text = dt.Rows[row]["Price"].ToString().Trim();

            // selectSingle's result "no" means no live entry was found. Any other value means
            // receipts have already been issued for this type, so start number, year and the date
            // option are locked.
            string entryNumber = dbf.selectSingle("Select Distinct ReceiptNumber from RecieptEntry where isDeleted<>'y' and ReceiptTypeID='" + EscapeSql(txtCode.Text) + "'");
            if (entryNumber != "no")
            {
                txtStartNo.Enabled = false;
                ddlYear.Enabled = false;
                chkDateForPooja.Enabled = false;
                lblMsg.Text = "Can not Edit other details as Reciept Entry of this reciept already Exists";
            }

            lblEdit.Text = "Edit";
            btnUpdate.Visible = true;
            btnSave.Visible = false;
        }
        // This runs even when no record was found. For the "User" type it makes the form read-only
        // and disables both Save and Update.
        if (Session["UserType"].ToString() == "User")
        {
        
            txtStartNo.Enabled = false;
            txtFooter.Enabled = false; ddlYear.Enabled = false;
            chkDateForPooja.Enabled = false;
            btnUpdate.Enabled = false;
            btnSave.Enabled = false;
            lblMsg.Text = "You Dont Have Access to Edit";
            
        
        }

    }
    public DataTable getData(string query)
    {
        DataTable dt = objUtil.Select(query);
        return dt;
    }
    /// <summary>
    /// Opens the popup and fills the grid from the stored procedure spGetRecieptDetails. The result
    /// is cached in Session so paging can rebind without querying again.
    /// </summary>
    protected void btnShow_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        modal_gridPopup.Show();
        DataTable dt1 = objUtil.getUsingStoredProc("spGetRecieptDetails");
        GridView1.DataSource = dt1; GridView1.DataBind();
        Session["GridData"] = dt1;

    }
    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The receipt ID is read from the second cell of the selected row.
        string ReceiptID = GridView1.SelectedRow.Cells[1].Text.Trim();
        showData("SELECT ReceiptMaster.*, YearMaster.Year FROM ReceiptMaster INNER JOIN YearMaster ON ReceiptMaster.YearID = YearMaster.ID where ReceiptMaster.RecieptID='" + EscapeSql(ReceiptID) + "' and ReceiptMaster.isDeleted<>'y'",0);

    }
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        int row = e.RowIndex;
        string ReceiptID = GridView1.Rows[row].Cells[1].Text.Trim();
        // The join finds any live entry for this receipt type, and the type itself must also not
        // be deleted.
        string entryNumber = dbf.selectSingle("SELECT RecieptEntry.ReceiptNumber FROM ReceiptMaster INNER JOIN RecieptEntry ON ReceiptMaster.RecieptID = RecieptEntry.ReceiptTypeID where ReceiptMaster.isDeleted<>'y' and RecieptEntry.isDeleted<>'y' and RecieptEntry.ReceiptTypeID='" + EscapeSql(ReceiptID) + "' ");
        if (entryNumber != "no")
        {
            lblMsg.Text = "Can not Delete this Reciept as Reciept Entry of this reciept already Exists";
            modal_gridPopup.Hide();
        }
        // Exactly one of the two branches runs, because they test the same value for opposite
        // results.
        if(entryNumber=="no")
        {
        string del="y";
        // Deleting only sets isDeleted to 'y', and the load queries then skip the row.
        lblMsg.Text = dbf.insertQuery("Update ReceiptMaster set isDeleted='" + del + "' where RecieptID='" + EscapeSql(ReceiptID) + "'");

        if (lblMsg.Text == " failed")
        {
            lblMsg.Text = "Updating failed"; return;
        }
        else
        {
            lblMsg.Text = "Receipt Deleted Successfully";
            clearControls();
        }        
        }
    }
    /// <summary>
    /// For data rows, the first control in the first cell is made visible. For the "User" type, the
    /// button in the eleventh cell is hidden.
    /// </summary>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            
            for (int i = 0; i < e.Row.Cells.Count; i++)
            {
                Button b = (Button)e.Row.Cells[0].Controls[0];
                b.Visible = true;
                if (Session["UserType"].ToString() == "User")
                {
                    Button b1 = (Button)e.Row.Cells[10].Controls[0];
                    b1.Visible = false;
                }

            }

        }

    }
    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Paging rebinds from the Session copy filled by btnShow_Click instead of running the
        // stored procedure again.
        GridView1.PageIndex = e.NewPageIndex;
        DataTable dt = (DataTable)Session["GridData"];
        GridView1.DataSource = dt;
        GridView1.DataBind();
    }

    //escape quotes of a value used inside an SQL string literal
    private static string EscapeSql(string value)
    {
        // Null becomes an empty string, and each quote is doubled so the value stays inside its
        // SQL string literal.
        return value == null ? "" : value.Replace("'", "''");
    }

}
