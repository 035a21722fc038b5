/// <summary>
///AdminLogin_AddEvents class.
///</summary>
/// <remarks>
///Auto-generated class.
///</remarks>
public partial class AdminLogin_AddEvents {
    
    /// <summary>
    ///txtEventName control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.TextBox txtEventName;
    
    /// <summary>
    ///txtEventShortDetails control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.TextBox txtEventShortDetails;
    
    /// <summary>
    ///txtEventDate control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.TextBox txtEventDate;
    
    /// <summary>
    ///txtEventDetails control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.TextBox txtEventDetails;
    
    /// <summary>
    ///btnSave control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.Button btnSave;
    
    /// <summary>
    ///lblEventID control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.Label lblEventID;
    
    /// <summary>
    ///lblUserID control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.Label lblUserID;
    
    /// <summary>
    ///lblSrNo control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.Label lblSrNo;
    
    /// <summary>
    ///lblMsg control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.Label lblMsg;
    
    /// <summary>
    ///btnReset control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.Button btnReset;
    
    /// <summary>
    ///FileUpload1 control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
    
    /// <summary>
    ///lblEventImage control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.Label lblEventImage;
    
    /// <summary>
    ///btnUploadImage control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.Button btnUploadImage;
    
    /// <summary>
    ///DataRepeater control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.Repeater DataRepeater;
    
    /// <summary>
    ///Repeater1 control.
    ///</summary>
    /// <remarks>
    ///Auto-generated field.
    ///To modify move field declaration from designer file to code-behind file.
    ///</remarks>
    protected global::System.Web.UI.WebControls.Repeater Repeater1;
    
    /// <summary>
    ///Profile property.
    ///</summary>
    /// <remarks>
    ///Auto-generated property.
    ///</remarks>
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    ///ApplicationInstance property.
    ///</summary>
    /// <remarks>
    ///Auto-generated property.
    ///</remarks>
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}
