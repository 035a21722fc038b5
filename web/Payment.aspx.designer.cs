public partial class Payment {
    protected global::System.Web.UI.WebControls.TextBox txtAmount;
    protected global::System.Web.UI.WebControls.TextBox txtName;
    protected global::System.Web.UI.WebControls.TextBox txtMailID;
    protected global::System.Web.UI.WebControls.TextBox txtMobNumber;
    protected global::System.Web.UI.WebControls.TextBox txtReciept;
    protected global::System.Web.UI.WebControls.HiddenField txnid;
    protected global::System.Web.UI.WebControls.HiddenField key;
    protected global::System.Web.UI.WebControls.HiddenField salt;
    protected global::System.Web.UI.WebControls.HiddenField hash;
}
