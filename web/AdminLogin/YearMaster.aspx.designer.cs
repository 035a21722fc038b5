public partial class AdminLogin_YearMaster {
    protected global::System.Web.UI.WebControls.TextBox txtCode;
    protected global::System.Web.UI.WebControls.TextBox txtStartYear;
    protected global::System.Web.UI.WebControls.TextBox txtEndYear;
    protected global::System.Web.UI.WebControls.Label lblYear;
    protected global::System.Web.UI.WebControls.DropDownList ddlYear;
    protected global::System.Web.UI.WebControls.Label EmptyMsg;
    protected global::System.Web.UI.WebControls.Label lblmsg;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnUpdate;
}
