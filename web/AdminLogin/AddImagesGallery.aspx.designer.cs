public partial class AdminLogin_AddImagesGallery {
    protected global::MonoCompat.FileUpload FileUpload1;
    protected global::System.Web.UI.WebControls.Repeater DataRepeater;
}
