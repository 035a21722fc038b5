public partial class AllReport {
    protected global::System.Web.UI.WebControls.Label lblReceiptNumber;
    protected global::System.Web.UI.WebControls.Label lblDate;
    protected global::System.Web.UI.WebControls.Label lblName;
    protected global::System.Web.UI.WebControls.Label lblType;
    protected global::System.Web.UI.WebControls.Label lblAmount;
    protected global::System.Web.UI.WebControls.Label lblPayMode;
    protected global::System.Web.UI.WebControls.Label lblRemarks;
    protected global::System.Web.UI.WebControls.Label lblFooter;
}
