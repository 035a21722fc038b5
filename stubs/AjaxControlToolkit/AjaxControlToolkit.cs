// Stand-in for AjaxControlToolkit (NuGet does not serve it): only the members this site calls.
// ModalPopupExtender shows and hides its popup panel on the server; AutoCompleteExtender holds its markup properties.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class ModalPopupExtender : Control
    {
        public string TargetControlID { get; set; }
        public string PopupControlID { get; set; }
        public string OkControlID { get; set; }
        public string BackgroundCssClass { get; set; }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.IsPostBack) Hide();
        }

        public void Show()
        {
            Popup().Visible = true;
        }

        public void Hide()
        {
            Popup().Visible = false;
        }

        Control Popup()
        {
            return NamingContainer.FindControl(PopupControlID);
        }
    }

    public class AutoCompleteExtender : Control
    {
        public string TargetControlID { get; set; }
        public string ServicePath { get; set; }
        public string ServiceMethod { get; set; }
        public int MinimumPrefixLength { get; set; }
        public int CompletionInterval { get; set; }
        public int CompletionSetCount { get; set; }
        public bool EnableCaching { get; set; }
        public bool FirstRowSelected { get; set; }
    }
}
