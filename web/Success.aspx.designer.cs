public partial class Success {
    protected global::System.Web.UI.WebControls.Label lblTranID;
    protected global::System.Web.UI.WebControls.Label lblRecieptNo;
    protected global::System.Web.UI.WebControls.Label lblMobileNo;
    protected global::System.Web.UI.WebControls.Label lblWhenn;
    protected global::System.Web.UI.WebControls.Label lblAmount;
    protected global::System.Web.UI.WebControls.Label lblRecType;
    protected global::System.Web.UI.WebControls.TextBox txtDateOf;
    protected global::System.Web.UI.WebControls.TextBox txtDateTo;
    protected global::System.Web.UI.WebControls.Label lblDateOF;
    protected global::System.Web.UI.WebControls.Label lblMsg;
}
