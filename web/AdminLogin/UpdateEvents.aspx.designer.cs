public partial class AdminLogin_UpdateEvents {
    protected global::System.Web.UI.WebControls.TextBox txtEventName;
    protected global::System.Web.UI.WebControls.TextBox txtEventShortDetails;
    protected global::System.Web.UI.WebControls.TextBox txtEventDate;
    protected global::System.Web.UI.WebControls.TextBox txtEventDetails;
    protected global::System.Web.UI.WebControls.Label lblEventID;
    protected global::System.Web.UI.WebControls.Label lblUserID;
    protected global::System.Web.UI.WebControls.Label lblEventImage;
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
    protected global::System.Web.UI.WebControls.Repeater DataRepeater;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Repeater Repeater1;
}
