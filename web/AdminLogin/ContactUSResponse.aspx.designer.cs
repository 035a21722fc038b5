public partial class AdminLogin_ContactUsResponse {
    protected global::System.Web.UI.WebControls.TextBox txtReqID;
    protected global::System.Web.UI.WebControls.TextBox txtName;
    protected global::System.Web.UI.WebControls.TextBox txtEmailID;
    protected global::System.Web.UI.WebControls.TextBox txtMsg;
    protected global::System.Web.UI.WebControls.TextBox txtResponse;
    protected global::System.Web.UI.WebControls.Label lblError;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.GridView GridContactUs;
}
