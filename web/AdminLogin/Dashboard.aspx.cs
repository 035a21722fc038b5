/*
 * Fills the admin dashboard after a session check: three stored procedures load dashboard figures,
 * online receipts and contact-us requests into three grids. Selecting a contact-us row opens
 * ContactUSResponse.aspx for that request.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

public partial class AdminLogin_Dashboard : System.Web.UI.Page
{
    UtilFunction.UtilFunctions util = new UtilFunction.UtilFunctions();
    IOC.Util objUtil = new IOC.Util();
    MideVia.classes.DBFunction dbf = new MideVia.classes.DBFunction();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["UserName"] == null || Session["UserName"].ToString() == "")
            {
                Response.Redirect("SignIN.aspx");
                return;
            }
            getData("spGetDashboardData", GridDashboard);
            getData("spGetOnlineReciept", GridOnlineReciept);
            getData("spGetContactUs", GridContactUs);
            string Counter = Application["NoOfVisitors"].ToString();
        }
    }
    /// <summary>
    /// Runs the named parameterless stored procedure on the "ConnectionString" connection, binds
    /// the result to the given grid and returns its row count. SqlDataAdapter.Fill opens and closes
    /// the connection itself when it starts closed.
    /// </summary>
    public int getData(string proc, GridView grid)
    {
        DataTable dt = new DataTable();
        SqlConnection con = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString);
        SqlCommand cmd = new SqlCommand(proc, con);
        cmd.CommandType = System.Data.CommandType.StoredProcedure;
        SqlDataAdapter data = new SqlDataAdapter();
        data.SelectCommand = cmd;
        data.Fill(dt);
        int i = dt.Rows.Count;
        grid.DataSource = dt;
        grid.DataBind();
        return i;
    }
    protected void GridContactUs_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Cell 1 of the selected row holds the request ID passed on in the query string.
        int i = GridContactUs.SelectedRow.RowIndex;
        string ID = GridContactUs.Rows[i].Cells[1].Text.Trim();
        Response.Redirect("ContactUSResponse.aspx?ID=" + ID);
    }

}
