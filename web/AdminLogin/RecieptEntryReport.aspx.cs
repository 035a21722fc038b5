/*
 * Builds and shows a filtered receipt report, and exports a second variant of it as an Excel
 * download. Page_Load fills the receipt-type and receiver dropdowns, and clearControls sets the
 * date fields by user type. btnShow_Click and btnPrint_Click each add WHERE conditions to a SELECT
 * on ReceiptView through sqlquery. btnShow_Click binds the result to GridView1. btnPrint_Click
 * binds its result to GridView2, which ExportGridToExcel renders into the response. Choosing a
 * receipt type decides whether filtering uses the pooja-date range or the received-date range.
 */
using System;
using System.Data;
using MideVia.classes;
using System.Web.UI.WebControls;
using System.Web.UI;


using System.IO;
using System.Web;
using IOC;
using System.Web.UI.HtmlControls;
using System.Linq;
using System.Drawing;

public partial class AdminLogin_RecieptEntryReport : System.Web.UI.Page
{
    Util objUtil = new Util();
    DBFunction dbf = new DBFunction();
    /// <summary>
    /// Sends visitors without a session user name to sign-in. On the first load it fills the
    /// receipt-type list from non-deleted ReceiptMaster rows and the receiver list from distinct
    /// receiver names on non-deleted entries, then sets the date fields through clearControls.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserName"] == null || Session["UserName"].ToString() == "")
        {
            Response.Redirect("SignIN.aspx");
            return;
        }
        if (!IsPostBack)
        {
            DataTable dt = new DataTable();
            dt = objUtil.Select("Select RecieptType,RecieptID from ReceiptMaster where isDeleted<>'y'");
            ddlReceiptType.DataSource = dt;
            ddlReceiptType.DataTextField = "RecieptType";
            ddlReceiptType.DataValueField = "RecieptID";
            ddlReceiptType.DataBind();
            DataTable dts = new DataTable();
            dts = objUtil.Select("Select distinct RecieverName from RecieptEntry where isDeleted<>'y'");
            ddlRecieptBy.DataSource = dts;
            ddlRecieptBy.DataTextField = "RecieverName";
            ddlRecieptBy.DataValueField = "RecieverName";
            ddlRecieptBy.DataBind();
           
            clearControls();
           
        }

    }
    /// <summary>
    /// Left empty so the page's check that a control sits inside a server form does not fire when
    /// ExportGridToExcel calls GridView2.RenderControl on its own writer.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }
    /// <summary>
    /// Doubles each single quote so a value can sit inside a quoted SQL literal, and turns null
    /// into an empty string. For example, O'Neil becomes O''Neil.
    /// </summary>
    private static string EscapeSql(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }
    /// <summary>
    /// Appends one condition to a query. It joins with " and " if the text already contains the
    /// lowercase word "where", and otherwise with " where ". An empty condition returns the query
    /// unchanged. For example, the admin query gets " where IsDeleted='n'", but the user query,
    /// which already ends in a where clause, gets " and IsDeleted='n'".
    /// </summary>
    public string sqlquery(string query, string addtoquery)
    {
     
        string sqlstr = "";
        string where = "";
        if (addtoquery != "")
        {
            if (query.Contains("where"))
                where = " and ";
            else
                where = " where ";
            sqlstr = sqlstr + query + where + addtoquery + "";
        }
        else
        {
            sqlstr = query;
        }
        return sqlstr;

    }
    protected void btnShow_Click(object sender, EventArgs e)
    {
        string sqlstr = "";
        // Admins see deleted and non-deleted receipts. Users start from a query that already
        // excludes rows with IsDeleted 'y'.
        if (Session["UserType"].ToString() == "Admin")
            sqlstr = "SELECT 0 as Sr,[ReceiptNoID], [ReceiptNumber], [RecieptType], [Name], PayMode,[Amount], Remarks,convert(varchar(20),[ReceivedDate],103) as [ReceivedDate], items as Item,[PoojaDate] as PoojaDate,[PoojaDateTo] as ToPoojaDate,  [RecieverName],IsDeleted FROM [ReceiptView]";
        if (Session["UserType"].ToString() == "User")
            sqlstr = "SELECT 0 as Sr,[ReceiptNoID], [ReceiptNumber], [RecieptType], [Name], PayMode,[Amount], Remarks,convert(varchar(20),[ReceivedDate],103) as [ReceivedDate], items as Item,[PoojaDate] as PoojaDate,[PoojaDateTo] as ToPoojaDate, [RecieverName],IsDeleted FROM [ReceiptView] where IsDeleted<>'y'";
        string other = "";

        string Yes;

        if (ddlYes.SelectedItem.Text == "No")
        {
            Yes = "n";
            other = "IsDeleted='" + Yes + "'";
            sqlstr = sqlquery(sqlstr, other);
        }
        if (ddlYes.SelectedItem.Text == "Yes")
        {
            Yes = "y";
            other = "IsDeleted='" + Yes + "'";
            sqlstr = sqlquery(sqlstr, other);
        }
        if (ddlReceiptType.SelectedItem.Text != "All")
        {
            other = "ReceiptTypeID='" + EscapeSql(ddlReceiptType.SelectedValue) + "'";
            sqlstr = sqlquery(sqlstr, other);
        }

        // The received-date range applies only when no pooja start date is entered and both
        // received dates are filled in. Otherwise the pooja range on poojadatefrom1 is used, and
        // the sort order further down follows the same choice.
        if (txtPoojaFrom.Text == "")
        {
            if (txtFromDate.Text != "" && txtToDate.Text != "")
            {
                other = "ReceivedDate between '" + EscapeSql(objUtil.dateDDMMYYYY_To_YYYYMMDD_Format(txtFromDate.Text)) + "' and '" + EscapeSql(objUtil.dateDDMMYYYY_To_YYYYMMDD_Format(txtToDate.Text)) + "'";
                sqlstr = sqlquery(sqlstr, other);
            }
        }
        else
        {
            // The dd/mm/yyyy text boxes are converted to yyyy-mm-dd before they are quoted into
            // the BETWEEN.
            other = "poojadatefrom1 between '" + EscapeSql(objUtil.dateDDMMYYYY_To_YYYYMMDD_Format(txtPoojaFrom.Text)) + "' and '" + EscapeSql(objUtil.dateDDMMYYYY_To_YYYYMMDD_Format(txtPoojaTo.Text)) + "'";
            sqlstr = sqlquery(sqlstr, other);
        }
        if (ddlRecieptBy.SelectedItem.Text != "All")
        {
            other = "RecieverName='" + EscapeSql(ddlRecieptBy.SelectedItem.Text) + "'";
            sqlstr = sqlquery(sqlstr, other);
        }
      
        if (txtPoojaFrom.Text == "")
        {
            sqlstr = sqlstr + " ORDER BY ReceiptNoID";
        }
        else
        {
            sqlstr = sqlstr + " ORDER BY poojadatefrom1";

        }
        DataTable dt = objUtil.Select(sqlstr);
        if (dt != null)
        {

            if (dt.Rows.Count >= 0)
            {

                // Numbers the rows 1, 2, 3 into the Sr placeholder column and rewrites each
                // non-empty comma-separated item list as HTML thumbnails.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dt.Rows[i]["Sr"] = (i + 1);
                    string str = "";
                    string actualimg = dt.Rows[i]["item"].ToString();

                    if (dt.Rows[i]["item"].ToString() != "")
                    {

                        string[] itemNames = actualimg.Split(',');

                        foreach (string ss in itemNames)
                        {
                            // Entries of five characters or fewer are dropped. Each kept name is
                            // trimmed and HTML-encoded, then used as both the link target and the
                            // 100px image source under DonationItems/.
                            if (ss.Length > 5)
                            {

                                string itemFile = HttpUtility.HtmlEncode(ss.Trim());
                                str += "<a href='DonationItems/" + itemFile + "' target='_blank'> <img src='DonationItems/" + itemFile + "' height='100px' width='100px'> </a>";


                            }
                        }
                        dt.Rows[i]["item"] = str;
                    }
                 
                }
               
                GridView1.DataSource = dt;
                GridView1.DataBind();
                // The bound table is also kept in the session under GridTab.
                Session["GridTab"] = dt;
                GridView1.Visible = true;
            }
            else
            {
                GridView1.Visible = false;
            }

        }
        else
        {
            GridView1.Visible = false;
        }
       
    }
    /// <summary>
    /// Sets the date filter by user type. Admins get empty, visible date boxes and the
    /// deleted-status filter. Everyone else gets both dates fixed to the database server's current
    /// date in dd/mm/yyyy (style 103) and hidden, so their reports only cover receipts received
    /// today.
    /// </summary>
    public void clearControls()
    {
        string UserTypeAdmin = "Admin";
        txtFromDate.Text = "";
        txtToDate.Text = "";
      

        if (Session["UserType"].ToString() == UserTypeAdmin)
        {
            
            lblisdeleted.Visible = true;
          
            ddlYes.Visible = true;
           
           

            txtFromDate.Visible = true;
            txtToDate.Visible = true;
        }
        if (Session["UserType"].ToString() != UserTypeAdmin)
        {
            txtFromDate.Text = objUtil.SelectString("select convert(varchar(20),getdate(),103)");
            txtToDate.Text = txtFromDate.Text;
            ddlYes.Visible = false;       
            lblisdeleted.Visible = false;
            txtFromDate.Visible = false;
            txtToDate.Visible = false;
        }
        ddlYes.ClearSelection();
        ddlYes.SelectedItem.Text = "----Select----";

    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        Response.Redirect("RecieptEntryReport.aspx");
    }
    /// <summary>
    /// Clears the response and renders GridView2 as HTML into a string. It then sends that string
    /// as an attachment with the Excel content type.
    /// </summary>
    private void ExportGridToExcel()
    {
        Response.Clear();
        Response.Buffer = true;
        Response.ClearContent();
        Response.ClearHeaders();
        Response.Charset = "";
        string FileName = "";
        // The file name carries the date range with slashes replaced by underscores, so dd/MM/yyyy
        // becomes dd_MM_yyyy. With no range it falls back to today's date.
        if (txtFromDate.Text != "" && txtToDate.Text != "")
            FileName = ddlReceiptType.Text + "Report from " + txtFromDate.Text.Replace("/", "_") + "-" + txtToDate.Text.Replace("/", "_") + ".xls";
        else
            FileName = ddlReceiptType.Text + DateTime.Now.ToString("dd_MM_yyyy").Replace("/", "_") + ".xls";
        StringWriter strwritter = new StringWriter();
        HtmlTextWriter htmltextwrtter = new HtmlTextWriter(strwritter);
        Response.Cache.SetCacheability(HttpCacheability.NoCache);
        Response.ContentType = "application/vnd.ms-excel";
        Response.AddHeader("Content-Disposition", "attachment;filename=" + FileName);
        GridView2.GridLines = GridLines.Both;
        GridView2.HeaderStyle.Font.Bold = true;
        GridView2.RenderControl(htmltextwrtter);
        Response.Write(strwritter.ToString());
        // Response.End stops the request here, so the rendered grid is the whole response body.
        Response.End();
    }
    /// <summary>
    /// Builds the export query with the same filters as btnShow_Click but with contact columns and
    /// formatted pooja dates. It always orders by ReceiptNoID, numbers the rows, binds them to
    /// GridView2 and sends them out through ExportGridToExcel.
    /// </summary>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        string sqlstr = "";

        // The base query already holds a where clause, so sqlquery joins every later condition
        // with " and ".
        sqlstr = "SELECT 0 as Sr,[ReceiptNoID], [ReceiptNumber],convert(varchar(20),[ReceivedDate],103) as [ReceivedDate], [RecieptType], [Name], [Amount], Address,MobileNo,EMailID,convert(varchar(20),[PoojaDate],103) as PoojaDate,convert(varchar(20),[PoojaDateTo],103) as ToPoojaDate,Remarks, [RecieverName],IsDeleted FROM [ReceiptView] where IsDeleted<>'.'";
        if (Session["UserType"].ToString() != "Admin")
            sqlstr = sqlquery(sqlstr, "IsDeleted<>'y'");
        string other = "";

        string Yes;

        if (ddlYes.SelectedItem.Text == "No")
        {
            Yes = "n";
            other = "IsDeleted='" + Yes + "'";
            sqlstr = sqlquery(sqlstr, other);
        }
        if (ddlYes.SelectedItem.Text == "Yes")
        {
            Yes = "y";
            other = "IsDeleted='" + Yes + "'";
            sqlstr = sqlquery(sqlstr, other);
        }
        if (ddlReceiptType.SelectedItem.Text != "All")
        {
            other = "ReceiptTypeID='" + EscapeSql(ddlReceiptType.SelectedValue) + "'";
            sqlstr = sqlquery(sqlstr, other);
        }
      
        if (txtPoojaFrom.Text == "")
        {
            if (txtFromDate.Text != "" && txtToDate.Text != "")
            {
                other = "ReceivedDate between '" + EscapeSql(objUtil.dateDDMMYYYY_To_YYYYMMDD_Format(txtFromDate.Text)) + "' and '" + EscapeSql(objUtil.dateDDMMYYYY_To_YYYYMMDD_Format(txtToDate.Text)) + "'";
                sqlstr = sqlquery(sqlstr, other);
            }
        }
        else
        {
            other = "poojadatefrom1 between '" + EscapeSql(objUtil.dateDDMMYYYY_To_YYYYMMDD_Format(txtPoojaFrom.Text)) + "' and '" + EscapeSql(objUtil.dateDDMMYYYY_To_YYYYMMDD_Format(txtPoojaTo.Text)) + "'";
            sqlstr = sqlquery(sqlstr, other);
        }
        if (ddlRecieptBy.SelectedItem.Text != "All")
        {
            other = "RecieverName='" + EscapeSql(ddlRecieptBy.SelectedItem.Text) + "'";
            sqlstr = sqlquery(sqlstr, other);
        }
        sqlstr = sqlstr + " ORDER BY ReceiptNoID";

        DataTable dt = objUtil.Select(sqlstr);
        if (dt != null)
        {

            if (dt.Rows.Count >= 0)
            {

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dt.Rows[i]["Sr"] = (i + 1);

                }
                GridView2.DataSource = dt;
                GridView2.DataBind();
                GridView2.Visible = true;
                ExportGridToExcel();
                GridView2.Visible = false;
            }
            else
            {
                GridView2.Visible = false;

            }

        }
        else
        {
            GridView2.Visible = false;
            lblMsg.Text = "Please check Grid Data";
        }
    }
  

  
    /// <summary>
    /// Reads the selected type's DateOf flag. If it is "y", the pooja-date box and its label are
    /// shown. Otherwise they are hidden and the box is cleared, so the report handlers fall back to
    /// the received-date range. The flag is copied into lblYes either way.
    /// </summary>
    protected void ddlReceiptType_SelectedIndexChanged(object sender, EventArgs e)
    {

        string strdateOf = objUtil.SelectString("Select DateOf from ReceiptMaster where RecieptID='" + EscapeSql(ddlReceiptType.SelectedValue) + "'").Trim();
        if (strdateOf == "y")
        {
            lblDateOf.Text = "Date of " + ddlReceiptType.SelectedItem.ToString() + "";
            lblDateOf.Visible = true;
            txtPoojaFrom.Visible = true;
            lblYes.Text = strdateOf;
        }
        else
        {
            lblDateOf.Visible = false;
            txtPoojaFrom.Visible = false;
            txtPoojaFrom.Text = "";
            lblYes.Text = strdateOf;
        }

    }

    /// <summary>
    /// For each data row, attaches a browser confirm naming the text of the first cell to every
    /// Delete button in the third cell. Answering no returns false and cancels the postback.
    /// </summary>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string Namestring = e.Row.Cells[0].Text;
            foreach (Button button in e.Row.Cells[2].Controls.OfType<Button>())
            {

                if (button.CommandName == "Delete")
                {

                    button.Attributes["onclick"] = "if(!confirm('Do you want to delete " + Namestring +
                                                   "?')){ return false; };";

                }
            }
        }
    }
}
