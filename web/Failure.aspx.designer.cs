public partial class Failure {
    protected global::System.Web.UI.WebControls.Label lblTranID;
}
