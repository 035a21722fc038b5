public partial class AdminLogin_RecieptEntryReport {
    protected global::System.Web.UI.WebControls.DropDownList ddlReceiptType;
    protected global::System.Web.UI.WebControls.DropDownList ddlRecieptBy;
    protected global::System.Web.UI.WebControls.Label lblisdeleted;
    protected global::System.Web.UI.WebControls.DropDownList ddlYes;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::System.Web.UI.WebControls.Label lblDateOf;
    protected global::System.Web.UI.WebControls.TextBox txtPoojaFrom;
    protected global::System.Web.UI.WebControls.TextBox txtPoojaTo;
    protected global::System.Web.UI.WebControls.Label lblYes;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::System.Web.UI.WebControls.GridView GridView2;
}
