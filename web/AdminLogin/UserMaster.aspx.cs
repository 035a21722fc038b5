/*
 * Maintains login users, and only admins can open it. Other user types are sent to the dashboard.
 * On first load the whole UserTable is cached in ViewState. A details button fills the form from
 * the cached row and switches the save button to Update. btnSave_Click sends the form to the
 * Proc_UserTable procedure with the query type taken from that button's text. Passwords are
 * encrypted before saving and decrypted for display, and the encrypted value is kept in ViewState.
 */
using System;
using MideVia.classes;
using System.Data;
using UtilFunction;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class AdminLogin_UserMaster : System.Web.UI.Page
{
    UtilFunction.UtilFunctions util = new UtilFunction.UtilFunctions();
  
    protected void Page_Load(object sender, EventArgs e)
    {

        if (Session["UserName"] == null || Session["UserName"].ToString() == "")
        {
            Response.Redirect("SignIN.aspx");
            return;
        }
     

        // On postbacks an empty password box is refilled by decrypting the value getData saved in
        // ViewState, so an update without retyping keeps the stored password. The method returns
        // before the admin check runs.
        if(IsPostBack==true)
        {
            if (txtPassword.Text == "" && ViewState["Password"] != null) txtPassword.Text = EncryptionHelper.EncryptionHelper.Decrypt(ViewState["Password"].ToString());
            return;
        }
       
        if(IsPostBack==false)
        {
            if(Session["UserType"].ToString()=="Admin")
            {
                lblUserID.Text = Session["UserID"].ToString();
                BindData();
            }
            else
            {
                Response.Redirect("Dashboard.aspx");
            }
        }
        
      
     
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            // The procedure must return at least one row whose first column is the user ID. If it
            // returns no rows, indexing it throws, and the catch shows the exception message as an
            // alert.
            SqlParameter[] para = new SqlParameter[8];

            string querytype = "Insert";
            if(btnSave.Text=="Update")
            {
                querytype="Update";
            }
            para[0] = new SqlParameter("@QueryType", querytype);  
            para[1] = new SqlParameter("@Name", txtName.Text);      
            para[2] = new SqlParameter("@UserName", txtUserName.Text);
            para[3] = new SqlParameter("@Password", EncryptionHelper.EncryptionHelper.Encrypt(txtPassword.Text));        
            para[4] = new SqlParameter("@UserType", ddlUserType.SelectedItem.Text);     
            para[5] = new SqlParameter("@ID", lblID.Text);  
            para[6] = new SqlParameter("@UserID", lblUserID.Text);
            para[7] = new SqlParameter("@IPAddress", util.getIpAddress());  
            DataTable dt = util.ProcedureCallForSelect("Proc_UserTable", para);
            lblID.Text = dt.Rows[0][0].ToString();
            // A non-empty ID counts as success, and the page reloads with the form emptied.
            if (lblID.Text != "")
            {
                Response.Write("<script>alert('User added successfully..');window.location = 'UserMaster.aspx';</script>");
            }
            else
            {
                ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('Error while adding User')", true);

            }
        }
        catch (Exception ex)
        {
            ScriptManager.RegisterClientScriptBlock(this, GetType(), "alertMessage", "alert('" + System.Web.HttpUtility.JavaScriptStringEncode(ex.Message) + "')", true);
        }
    }
  
    public void BindData()
    {
        string spUser= "Select * from UserTable";
        DataTable dt = util.Select(spUser);
        ViewState["dtUserTable"] = dt;
    }
    /// <summary>
    /// Finds the row in the cached table by ID, using the button's CommandArgument in a DataTable
    /// filter expression. It fills the form from that row, keeps the encrypted password in
    /// ViewState and switches the save button to Update mode.
    /// </summary>
    public void getData(string ID, object sender, EventArgs e)
    {


        DataTable dt = (DataTable)ViewState["dtUserTable"];
        DataRow[] dr = dt.Select("ID=" + ID + "");
        foreach (DataRow rs in dr)
        {
            txtName.Text = rs["Name"].ToString();
            txtUserName.Text = rs["UserName"].ToString();
            txtPassword.Text = EncryptionHelper.EncryptionHelper.Decrypt(rs["Password"].ToString());
            ViewState["Password"] = rs["Password"].ToString();
            ddlUserType.ClearSelection();
            ddlUserType.Items.FindByText(rs["UserType"].ToString()).Selected = true;
            lblID.Text = rs["ID"].ToString();
            btnSave.Text = "Update";
        }
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        Response.Redirect("UserMaster.aspx");
    }
 

    protected void btnShowDetails_Click(object sender, EventArgs e)
    {
        Button btndetails = sender as Button;
        string ID = btndetails.CommandArgument;
        getData(ID, sender, e);
    }
}
