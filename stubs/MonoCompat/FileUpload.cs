// Stand-in for what Mono's System.Web lacks of .NET 4.5's FileUpload: AllowMultiple and PostedFiles.
// A page whose code reads PostedFiles declares its upload with this type; Web.config maps asp:FileUpload to it.
using System.Collections.Generic;
using System.Web;
using System.Web.UI;

namespace MonoCompat
{
    public class FileUpload : System.Web.UI.WebControls.FileUpload
    {
        public bool AllowMultiple { get; set; }

        //every file posted under this control's name
        public new IList<HttpPostedFile> PostedFiles
        {
            get
            {
                List<HttpPostedFile> files = new List<HttpPostedFile>();
                HttpFileCollection posted = Page.Request.Files;
                for (int i = 0; i < posted.Count; i++)
                {
                    if (posted.GetKey(i) == UniqueID) files.Add(posted[i]);
                }
                return files;
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);
            if (AllowMultiple) writer.AddAttribute("multiple", "multiple");
        }
    }
}
