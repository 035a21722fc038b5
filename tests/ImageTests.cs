/*
 * Covers admin image handling: event images on AddEvents and UpdateEvents, single uploads on
 * AddImages, and multi-file uploads on AddImagesGallery. Each test signs in and posts files that
 * MasterTests.MakeFile creates through Upload. It then checks three places that must agree: the
 * file under SiteClient.WebRoot, the rows in tbl_EventImages or tbl_UploadImages, and the page
 * HTML. Delete and show buttons are located with ButtonBeside by text next to them, so file and
 * event names are kept distinct.
 */
using System.Collections.Generic;
using System.IO;
using MideVia.classes;
using Xunit;

[Collection("site")]
public class ImageTests
{
    DBFunction dbf = new DBFunction();

    /// <summary>
    /// Creates a temporary file for each name and returns one form entry that maps the upload field
    /// to all their paths joined with "|", so one field can carry several files.
    /// </summary>
    static Dictionary<string, string> Upload(string field, params string[] names)
    {
        string[] paths = new string[names.Length];
        for (int i = 0; i < names.Length; i++) paths[i] = MasterTests.MakeFile(names[i]);
        return new Dictionary<string, string> { { field, string.Join("|", paths) } };
    }

    [Fact]
    public void AddEventsSavesUploadsDeletesAndShowsAnEvent()
    {
        // A row for another event, EventID 0, so the per-event group_concat checks below also
        // prove that images are filtered by event.
        dbf.insertQuery("insert into tbl_EventImages (EventID, ImageName) values (0, N'other.png')");
        SiteClient c = SiteClient.SignedIn();
        c.Get("AddEvents.aspx");
        // The upload button must not show until the event has been saved.
        Assert.DoesNotContain("btnUploadImage", c.Html);
        c.Post("btnSave", new Dictionary<string, string> { { "txtEventName", "Diwali Puja" }, { "txtEventDate", "08/11/2026" }, { "txtEventShortDetails", "Lamps" }, { "txtEventDetails", "Evening puja" } });
        Assert.Contains("Event added successfully", c.Html);
        string id = c.Text("lblEventID");
        // The date typed as 08/11/2026 must be stored as 8 November, that is, read day first.
        Assert.Equal("2026-11-08", dbf.selectSingle("select EventDate from tbl_EventsMaster where EventID=" + id));

        c.Post("btnUploadImage", null, Upload("FileUpload1", "diya-a.png"));
        c.Post("btnUploadImage", null, Upload("FileUpload1", "diya-b.png"));
        // Event images go into a folder named after the event id.
        string folder = Path.Combine(SiteClient.WebRoot, "Images/EventImages/" + id);
        Assert.True(File.Exists(Path.Combine(folder, "diya-a.png")));
        c.Post(c.ButtonBeside("diya-a.png", "btnDeleteImage"));
        Assert.False(File.Exists(Path.Combine(folder, "diya-a.png")));
        Assert.DoesNotContain("diya-a.png", c.Html);
        // After the delete, the remaining image is renumbered to 1.
        Assert.Matches("lblSrNo[^>]*>1</span> diya-b.png", c.Html);
        c.Post("btnSave");
        // Uploads reach tbl_EventImages only on Save, and only the images still listed: the
        // deleted diya-a.png is absent.
        Assert.Equal("diya-b.png", dbf.selectSingle("select group_concat(ImageName) from tbl_EventImages where EventID=" + id));
        c.Post("btnUploadImage", null, Upload("FileUpload1", "diya-c.png"));
        c.Post("btnSave");
        // A second save adds the new image without duplicating diya-b.png.
        Assert.Equal("diya-b.png,diya-c.png", dbf.selectSingle("select group_concat(ImageName) from tbl_EventImages where EventID=" + id));
        // The span end tag anchors the search on the list entry for diya-c.png rather than any
        // other place the name appears.
        c.Post(c.ButtonBeside("</span> diya-c.png", "btnDeleteImage"));
        // Deleting an image that is already saved removes its row at once, with no further Save.
        Assert.Equal("diya-b.png", dbf.selectSingle("select group_concat(ImageName) from tbl_EventImages where EventID=" + id));

        c.Get("AddEvents.aspx");
        c.Post(c.ButtonBeside("Diwali Puja", "btnShowDetails"));
        Assert.Equal("Lamps", c.Text("txtEventShortDetails"));
        // The reopened event shows its date in ISO form with a time part.
        Assert.Equal("2026-11-08T00:00:00", c.Text("txtEventDate"));
        // The image path on the page uses back slashes and a lowercase images folder.
        Assert.Contains("..\\images\\EventImages\\" + id + "\\diya-b.png", c.Html);
    }

    [Fact]
    public void UpdateEventsKeepsImagesInTheEventDateFolder()
    {
        // UpdateEvents files images by event date, so 12/10/2026 becomes folder 12-10-2026; a
        // folder left by an earlier run is removed first.
        string folder = Path.Combine(SiteClient.WebRoot, "Images/EventImages/12-10-2026");
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
        SiteClient c = SiteClient.SignedIn();
        c.Get("UpdateEvents.aspx");
        // The date is posted with the first upload because the folder is chosen from it before any
        // event exists.
        c.Post("btnUploadImage", new Dictionary<string, string> { { "txtEventDate", "12/10/2026" } }, Upload("FileUpload1", "garba-1.png"));
        c.Post("btnUploadImage", null, Upload("FileUpload1", "garba-2.png"));
        Assert.True(File.Exists(Path.Combine(folder, "garba-1.png")));
        c.Post(c.ButtonBeside("garba-1.png", "btnDeleteImage"));
        Assert.False(File.Exists(Path.Combine(folder, "garba-1.png")));
        Assert.Matches("lblSrNo[^>]*>1</span> garba-2.png", c.Html);

        // Saving creates the event, and only the image left after the delete is recorded.
        c.Post("btnSave", new Dictionary<string, string> { { "txtEventName", "Navratri" }, { "txtEventShortDetails", "Nine nights" } });
        Assert.Contains("Event added successfully", c.Html);
        string id = dbf.selectSingle("select EventID from tbl_EventsMaster where EventName=N'Navratri'");
        Assert.Equal("2026-10-12|garba-2.png", dbf.selectSingle("select convert(varchar(10), EventDate) + '|' + (select group_concat(ImageName) from tbl_EventImages where EventID=" + id + ") from tbl_EventsMaster where EventID=" + id));

        c.Get("UpdateEvents.aspx");
        c.Post(c.ButtonBeside("Navratri", "btnShowDetails"));
        Assert.Equal("Nine nights", c.Text("txtEventShortDetails"));
        // Reopened, the date shows as dd-MM-yyyy, matching the folder name, so later uploads land
        // in the same folder.
        Assert.Equal("12-10-2026", c.Text("txtEventDate"));
        c.Post("btnUploadImage", null, Upload("FileUpload1", "garba-3.png"));
        Assert.True(File.Exists(Path.Combine(folder, "garba-3.png")));
    }

    [Fact]
    public void AddImagesUploadsAndDeletesFileAndRow()
    {
        SiteClient c = SiteClient.SignedIn();
        c.Get("AddImages.aspx");
        c.Post("btnUploadImage", null, Upload("FileUpload1", "temple-front.png"));
        // Single uploads go straight into the Images folder, under the uploaded name.
        string file = Path.Combine(SiteClient.WebRoot, "Images/temple-front.png");
        Assert.True(File.Exists(file));
        Assert.Contains("temple-front.png", c.Html);
        Assert.Equal("temple-front.png", dbf.selectSingle("select ImgName from tbl_UploadImages where ImgName='temple-front.png'"));

        c.Get("AddImages.aspx");
        c.Post(c.ButtonBeside("temple-front.png", "btnDeleteImage"));
        Assert.False(File.Exists(file));
        // Deleting removes both the file and its table row.
        Assert.Equal("no", dbf.selectSingle("select ImgName from tbl_UploadImages where ImgName='temple-front.png'"));
        Assert.DoesNotContain("temple-front.png", c.Html);
    }

    [Fact]
    public void GalleryTakesSeveralImagesSkipsOtherFilesAndDeletesOne()
    {
        SiteClient c = SiteClient.SignedIn();
        c.Get("AddImagesGallery.aspx");
        // The text file must be skipped while the png and jpg are kept, both on disk and in
        // tbl_UploadImages.
        c.Post("btnUploadImage", null, Upload("FileUpload1", "gallery-1.png", "gallery-2.jpg", "gallery-notes.txt"));
        Assert.True(File.Exists(Path.Combine(SiteClient.WebRoot, "Images/gallery-1.png")));
        Assert.True(File.Exists(Path.Combine(SiteClient.WebRoot, "Images/gallery-2.jpg")));
        Assert.False(File.Exists(Path.Combine(SiteClient.WebRoot, "Images/gallery-notes.txt")));
        Assert.Equal("gallery-1.png,gallery-2.jpg", dbf.selectSingle("select group_concat(ImgName) from tbl_UploadImages where ImgName like 'gallery-%'"));

        c.Post(c.ButtonBeside("gallery-1.png", "btnDeleteImage"));
        Assert.False(File.Exists(Path.Combine(SiteClient.WebRoot, "Images/gallery-1.png")));
        // Only the deleted image's row goes; the other gallery image stays.
        Assert.Equal("gallery-2.jpg", dbf.selectSingle("select group_concat(ImgName) from tbl_UploadImages where ImgName like 'gallery-%'"));
        Assert.DoesNotContain("gallery-1.png", c.Html);
    }
}
