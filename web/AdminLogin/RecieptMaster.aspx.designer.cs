public partial class AdminLogin_RecieptMaster {
    protected global::System.Web.UI.WebControls.TextBox txtCode;
    protected global::System.Web.UI.WebControls.TextBox txtReceiptName;
    protected global::System.Web.UI.WebControls.DropDownList ddlYear;
    protected global::System.Web.UI.WebControls.TextBox txtStartNo;
    protected global::System.Web.UI.WebControls.TextBox txtRate;
    protected global::System.Web.UI.WebControls.TextBox txtFooter;
    protected global::System.Web.UI.WebControls.CheckBox chkDateForPooja;
    protected global::System.Web.UI.WebControls.CheckBox chkimgNeeded;
    protected global::System.Web.UI.WebControls.CheckBox chkOnline;
    protected global::System.Web.UI.WebControls.CheckBox chkDashboard;
    protected global::System.Web.UI.WebControls.Label EmptyMsg;
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.Label lblEdit;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.Button btnUpdate;
    protected global::AjaxControlToolkit.ModalPopupExtender modal_gridPopup;
    protected global::System.Web.UI.WebControls.GridView GridView1;
}
