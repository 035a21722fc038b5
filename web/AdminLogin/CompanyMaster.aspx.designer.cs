public partial class AdminLogin_CompanyMaster {
    protected global::System.Web.UI.WebControls.Label lblMsg;
    protected global::System.Web.UI.WebControls.Label lblUserID;
    protected global::System.Web.UI.WebControls.Label lblID;
    protected global::System.Web.UI.WebControls.TextBox txtCompanyName;
    protected global::System.Web.UI.WebControls.TextBox txtCompanyRegAddress;
    protected global::System.Web.UI.WebControls.TextBox txtCompanyCorpAddress;
    protected global::System.Web.UI.WebControls.TextBox txtCompanyEMailID;
    protected global::System.Web.UI.WebControls.TextBox txtContactNo;
    protected global::System.Web.UI.WebControls.TextBox txtAboutUsShortDesc;
    protected global::System.Web.UI.WebControls.TextBox txtAboutUsLongDesc;
    protected global::System.Web.UI.WebControls.TextBox txtWhyChooseUSShort;
    protected global::System.Web.UI.WebControls.TextBox txtWhyChooseUSLong;
    protected global::System.Web.UI.WebControls.TextBox txtTwitterID;
    protected global::System.Web.UI.WebControls.TextBox txtFacebookID;
    protected global::System.Web.UI.WebControls.TextBox txtLinkedInID;
    protected global::System.Web.UI.WebControls.TextBox txtInstagramID;
    protected global::System.Web.UI.WebControls.TextBox txtDeliveryCharges;
    protected global::System.Web.UI.WebControls.TextBox txtDeliveryDays;
    protected global::System.Web.UI.WebControls.FileUpload UploadHeaderlogo;
    protected global::System.Web.UI.WebControls.TextBox txtHeaderLogo;
    protected global::System.Web.UI.WebControls.Image imgHeaderLogo;
    protected global::System.Web.UI.WebControls.FileUpload UploadFooterLogo;
    protected global::System.Web.UI.WebControls.TextBox txtFooterLogo;
    protected global::System.Web.UI.WebControls.Image imgFooterLogo;
    protected global::System.Web.UI.WebControls.Button btnSave;
}
