public partial class AdminLogin_UserMaster {
    protected global::System.Web.UI.WebControls.Label lblUserID;
    protected global::System.Web.UI.WebControls.Label lblID;
    protected global::System.Web.UI.WebControls.TextBox txtName;
    protected global::System.Web.UI.WebControls.TextBox txtUserName;
    protected global::System.Web.UI.WebControls.TextBox txtPassword;
    protected global::System.Web.UI.WebControls.DropDownList ddlUserType;
    protected global::System.Web.UI.WebControls.Button btnSave;
}
