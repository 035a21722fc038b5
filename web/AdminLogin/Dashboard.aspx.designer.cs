public partial class AdminLogin_Dashboard {
    protected global::System.Web.UI.WebControls.GridView GridDashboard;
    protected global::System.Web.UI.WebControls.GridView GridOnlineReciept;
    protected global::System.Web.UI.WebControls.GridView GridContactUs;
}
