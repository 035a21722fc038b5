/*
 * Runs a sign-in-guarded page for entering and maintaining receipts, with optional images and SMS
 * notices. Choosing a receipt type calls getDataStored and then getMax, which fill in the unit
 * price, year, date rows and the next entry id and number. btnSave_Click inserts the entry through
 * a stored procedure, texts the donor and may reveal four image slots whose buttons call
 * saveImageURL. Editing starts from the grid: GridView1_SelectedIndexChanged sets lblId and
 * txtReceiptNo before showData fills the form and sets lblEdit to "Edit". State between postbacks
 * lives in hidden label text (lblId, lblEdit, lblImgNeeded, lblDateOF, lblAmount, lblYear,
 * lblUserType) and in Session keys UserName, UserType, Name, ID and Data.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI.WebControls;

public partial class AdminLogin_RecieptEntry: System.Web.UI.Page {

    /// <summary>
    /// Helper used here for SELECT queries into DataTables, single-value lookups, stored procedure
    /// calls, date format conversion and the client IP address.
    /// </summary>
    IOC.Util objUtil = new IOC.Util();
    /// <summary>
    /// Helper used here for id and MAX lookups, for the stored procedure behind getDataStored and
    /// for UPDATE/INSERT statements whose string result is checked for failure text.
    /// </summary>
    MideVia.classes.DBFunction dbf = new MideVia.classes.DBFunction();

    /// <summary>
    /// Doubles every single quote so the value can sit inside a quoted SQL literal, so "it's"
    /// becomes "it''s". A null value becomes an empty string rather than throwing.
    /// </summary>
    private static string EscapeSql(object value)
    {
        return value == null ? "" : value.ToString().Replace("'", "''");
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing or empty UserName in Session counts as not signed in, and the visitor is sent
        // to the sign-in page before any database or gateway call is made.
        if (Session["UserName"] == null || (Session["UserName"].ToString() == ""))
        {
            Response.Redirect("SignIN.aspx");
            return;
        }
        if(!IsPostBack)
        {
            // The credit balance lookup sends one POST with an empty body and drops its response.
            // It then opens a second request to the same address and shows that response's body
            // text in lblBal.
            string uriString = @"http://smpp.sms-gateway.example/http-token-credit.php?authentic-key=YOUR_AUTH_KEY&route_id=4";
            System.Net.HttpWebRequest balanceRequest = null;
            balanceRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(uriString);
            balanceRequest.Method = "POST";
            balanceRequest.GetRequestStream().Close();
            balanceRequest.GetResponse().Close();

            using (System.Net.WebResponse response = System.Net.WebRequest.Create(uriString).GetResponse())
            using (System.IO.StreamReader r = new System.IO.StreamReader(response.GetResponseStream()))
            {
                lblBal.Text = r.ReadToEnd();
            }
            // Relabels the gateway text for display, so a body such as "Total credit 500" shows as
            // "SMS credit 500".
            lblBal.Text = lblBal.Text.Replace("Total", "SMS"); 
            System.Data.DataTable dt = new System.Data.DataTable();
            // Only receipt types not flagged 'y' in isDeleted are offered. The dropdown value is
            // RecieptID, which every type-specific query on this page later reads back through
            // SelectedValue.
            dt = objUtil.Select("Select RecieptType,RecieptID from ReceiptMaster where isDeleted<>'y'");

            ddlReceiptType.DataSource = dt;
            ddlReceiptType.DataTextField = "RecieptType";
            ddlReceiptType.DataValueField = "RecieptID";
            ddlReceiptType.DataBind();
            // clearControls reads Session["Name"] and Session["UserType"], so both must be set at
            // sign-in or this first load throws.
            clearControls();

            // "0" marks new-entry mode; only the value "Edit", set by showData, makes saveImageURL
            // look for an existing image row before inserting.
            lblEdit.Text = "0";
            lblUserType.Text = Session["UserType"].ToString();
            // Only the Admin user type may change the received date, which also fixes the date
            // that gridviewBind lists.
            if (lblUserType.Text != "Admin")
            {
               txtDate.Enabled = false;
            }
        }
    }
    /// <summary>
    /// Method to Save image URL of Selected Image
    /// </summary>
    /// <param name="imageUploadFile">Fileupload</param>
    /// <param name="img">Image object</param>
    /// <param name="count">Count of image number</param>
    /// <param name="imgDetails">Textbox for Image Detail</param>
    /// <param name="edit">lblEdit.text</param>
    public void saveImageURL(FileUpload imageUploadFile, Image img, int count, TextBox imgDetails, string edit)
    {
        // The stored file name is lblId-receiptNo-slot plus the uploaded file's own extension. For
        // example, id 42, receipt 1005, slot 3 and "photo.PNG" give "42-1005-3.PNG" in the
        // DonationItems folder. ImageID is the same string without the extension.
        string imageExtension = System.IO.Path.GetExtension(imageUploadFile.FileName);
        String savePath = Server.MapPath("./DonationItems/");

        String status = "";
        //*****************Saving image file Start ************//
        if (imageUploadFile.HasFile)
        {
            // The folder is created on the first upload, so a fresh deployment needs no manual
            // setup for it.
            if (!Directory.Exists(savePath)) Directory.CreateDirectory(savePath);
            //******************Creating Image Name ************//
            string newFile = lblId.Text+"-"+txtReceiptNo.Text+"-"+ count;
            // Session keeps only the most recent upload's file name and absolute path; each call
            // replaces them.
            Session["ImageURL"] = newFile + imageExtension;          
            //******************Creating Image Name ************//
            String newfileupload = Path.GetFileName(newFile + imageExtension);

            String fileUploadPath = Server.MapPath("./DonationItems/") + newfileupload;
            Session["FileURL"] = fileUploadPath;
            imageUploadFile.PostedFile.SaveAs(fileUploadPath);
            String imageUrl = "./DonationItems/" + newfileupload;
            img.ImageUrl = imageUrl;

            // Items joins the planned file names from the four txtUPimg boxes, which the btnImg
            // handlers fill before calling here. Slots 1 and 3 alone give "name1, name3, ".
            String Items = "";
            if (txtUPimg1.Text != "") Items = txtUPimg1.Text + ", ";
            if (txtUPimg2.Text != "") Items = Items + txtUPimg2.Text + ", ";
            if (txtUPimg3.Text != "") Items = Items + txtUPimg3.Text + ", ";
            if (txtUPimg4.Text != "") Items = Items + txtUPimg4.Text;

            //Store Fileupload Properties in Database
            if (edit == "Edit")
            {
                // In edit mode the row is matched on ImageID, entry id and receipt number
                // together. A result of 0 is treated as no existing row, so re-uploading a slot
                // replaces its URL and details instead of adding a second row.
                long imageEntryId = dbf.getId("Select ReceiptNoID from RecieptImages where ImageID='" + EscapeSql(newFile) + "' and ReceiptNoID=" + lblId.Text + " and ReceiptNumber='" + EscapeSql(txtReceiptNo.Text) + "'"); //To Check Whether Image Entry Exists               
                if (imageEntryId == 0)//Insert If Image does not Exists
                {
                    status = dbf.insertQuery(@"INSERT INTO [ReceiptWork].[dbo].[RecieptImages] ([ReceiptNoID],[ReceiptNumber],[ImageID],[ImageURL],[ImageDetails]) VALUES ('" + lblId.Text + "',N'" + EscapeSql(txtReceiptNo.Text) + "',N'" + EscapeSql(newFile) + "',N'" + EscapeSql(imageUrl) + "',N'" + EscapeSql(imgDetails.Text) + "')");
                }
                else//Update the URL
                {
                    status = dbf.insertQuery("Update RecieptImages SET ImageURL=N'" + EscapeSql(imageUrl) + "', ImageDetails=N'" + EscapeSql(imgDetails.Text) + "' where ImageID='" + EscapeSql(newFile) + "'  and ReceiptNoID=" + lblId.Text + " and ReceiptNumber='" + EscapeSql(txtReceiptNo.Text) + "'");
                }
            }
            else  //Insert Image in Image Table 
            {
                status = dbf.insertQuery(@"INSERT INTO [RecieptImages] ([ReceiptNoID],[ReceiptNumber],[ImageID],[ImageURL],[ImageDetails]) VALUES ('" + lblId.Text + "',N'" + EscapeSql(txtReceiptNo.Text) + "',N'" + EscapeSql(newFile) + "',N'" + EscapeSql(imageUrl) + "',N'" + EscapeSql(imgDetails.Text) + "')");
            }

             // This runs after every saved file, whatever the mode, so the entry's items column
             // always reflects all slots filled so far on this page.
             dbf.insertQuery("Update dbo.RecieptEntry set items=N'" + EscapeSql(Items) + "' where ReceiptNoID=" + lblId.Text + " and ReceiptNumber='" + EscapeSql(txtReceiptNo.Text) + "'");  //Update Items is the reciept entry as well
        }
        //*****************Saving image file End ************//
        if (status == "failed")
        {
            lblMsg.Text = "Could not upload image";
            return;
        }
    }      
    //To get the max Receipt Number & Id of selected Reciept type selected by user
    public void getMax(string type)
    {
        // A result of 1 from the per-type MAX lookup selects the type's StartingNo as the receipt
        // number; any other result takes the type's MAX ReceiptNumber. lblId is then overwritten
        // by the MAX lookup over all types, so the entry id runs across types while the receipt
        // number runs per type.
        String rNumber = "";
        long nextId = dbf.maxID("Select MAX(ReceiptNoID) from RecieptEntry where  ReceiptTypeID='" + EscapeSql(ddlReceiptType.SelectedValue) + "'");
        lblId.Text = nextId.ToString();
        if (nextId == 1) rNumber = objUtil.SelectString("Select StartingNo from ReceiptMaster where RecieptID='" + EscapeSql(ddlReceiptType.SelectedValue) + "'");
        else rNumber = dbf.maxID("Select MAX(ReceiptNumber) from RecieptEntry where ReceiptTypeID='" + EscapeSql(ddlReceiptType.SelectedValue) + "'").ToString();
      
        nextId = dbf.maxID("Select MAX(ReceiptNoID) from RecieptEntry");
         lblId.Text =nextId.ToString();
        txtReceiptNo.Text = rNumber;
        lblMsg.Text = "";
    }
    /// <summary>
    /// Method To Save New RecieptEntry
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        try
        {        
            EmptyMsg.Visible = false;
            lblMsg.Text = "";
            // checkempty returns 1 when any check fails and has already written the missing-field
            // list into EmptyMsg.
            int emptyPlace = checkempty();
            if (emptyPlace == 1)
            {
                EmptyMsg.Visible = true;
            }
            else
            {
                string pooladateTo="";
                string poolaDate = "";

                // Empty date boxes pass null to the procedure instead of a formatted date string.
                if (txtDateOf.Text == "") poolaDate = null;
                else poolaDate = objUtil.getDateYYMMDD(txtDateOf.Text);

                if (txtDateTo.Text == "") pooladateTo = null;
                else pooladateTo = objUtil.getDateYYMMDD(txtDateTo.Text);
                // The id and number are looked up again just before the insert, so they reflect
                // rows saved since the type was chosen rather than what the form showed then.
                this.getMax(ddlReceiptType.SelectedValue); 
                string del = "n";
                // The array is sized for exactly the twenty parameters filled at indexes 0 to 19;
                // adding one needs a larger array.
                System.Data.SqlClient.SqlParameter[] sqlPara = new System.Data.SqlClient.SqlParameter[20];
                sqlPara[0] = new System.Data.SqlClient.SqlParameter("@QueryType", "Insert");
                sqlPara[1] = new System.Data.SqlClient.SqlParameter("@ReceiptNoID", Convert.ToInt32(lblId.Text));
                sqlPara[2] = new System.Data.SqlClient.SqlParameter("@ReceiptTypeID", ddlReceiptType.SelectedValue);
                sqlPara[3] = new System.Data.SqlClient.SqlParameter("@ReceiptNumber", txtReceiptNo.Text);
                sqlPara[4] = new System.Data.SqlClient.SqlParameter("@Name", txtName.Text);
                sqlPara[5] = new System.Data.SqlClient.SqlParameter("@ReceivedDate", objUtil.getDateYYMMDD(txtDate.Text));
                sqlPara[6] = new System.Data.SqlClient.SqlParameter("@Amount", txtAmt.Text);
                sqlPara[7] = new System.Data.SqlClient.SqlParameter("@RecieverName", txtRcvrname.Text);
                sqlPara[8] = new System.Data.SqlClient.SqlParameter("@IsDeleted", del);
                // Entry time is sent as a string with tenths of a second, using the web server's
                // clock and the format "yyyy/MM/dd HH:mm:ss.f".
                sqlPara[9] = new System.Data.SqlClient.SqlParameter("@EntryDateTime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.f"));
                sqlPara[10] = new System.Data.SqlClient.SqlParameter("@PoojaDate", poolaDate);
                sqlPara[11] = new System.Data.SqlClient.SqlParameter("@MobileNo", txtMobNo.Text);
                sqlPara[12] = new System.Data.SqlClient.SqlParameter("@Address", txtAddress.Text);
                sqlPara[13] = new System.Data.SqlClient.SqlParameter("@PoojaDateTo", pooladateTo);
                sqlPara[14] = new System.Data.SqlClient.SqlParameter("@EMailID", txtEmailID.Text);
                // lblYear must hold an integer, set by getDataStored or showData. Otherwise
                // Convert throws and the catch shows the exception text in lblMsg.
                sqlPara[15] = new System.Data.SqlClient.SqlParameter("@YearID", Convert.ToInt32(lblYear.Text));
                sqlPara[16] = new System.Data.SqlClient.SqlParameter("@ipAddress", objUtil.getIpAddress());
                sqlPara[17] = new System.Data.SqlClient.SqlParameter("@Remarks", txtRemarks.Text);
                sqlPara[18] = new System.Data.SqlClient.SqlParameter("@PayMode", drpPayMode.SelectedItem.Text);
                sqlPara[19] = new System.Data.SqlClient.SqlParameter("@Whenn", drpWhen.SelectedItem.Text);

                // A negative result is the only case reported as failure; zero and positive both
                // count as success.
                int status = objUtil.ProcedureCall("proc_tbl_ReceiptEntry", sqlPara);
                if (status < 0)
                {
                    lblMsg.Text = "Receipt Entry Unsuccessful";
                }
                else
                {
                    Session["FileName"] = txtReceiptNo.Text;
                    lblMsg.Text = "Receipt Entry Successfull";

                    //Method to Send SMS 
                    sendSMS(txtMobNo.Text,drpWhen.SelectedItem.Text);

                    // Save is disabled after success in both branches, so a second click can't
                    // insert the same form again. Types flagged 'y' for images also reveal the
                    // upload slots, which need the new entry's id and number.
                    if (lblImgNeeded.Text == "y")
                    {
                        btnSave.Enabled = false;
                        ImageCaptureOption.Visible = true;
                    }
                    else
                    {
                        btnSave.Enabled = false;
                    }
                }              
            }
        }
        catch (Exception ex)
        {
            // Any exception, including a bad number or date format, is shown as its full text
            // instead of ending the request.
            lblMsg.Text = ex.ToString();
        }
    }
    /// <summary>
    /// Method to Send SMS
    /// </summary>
    protected void sendSMS(string mob,string wh)
    {
        try
        {
            // The message has three forms. Types with date ranges name the range, and add "on each
            // <day>" unless the choice is Daily. Other types give only amount, type and receipt
            // number. For example, 500 with Monday gives "Received Rs 500 On A/c of <type> from
            // <from> to <to> on each Monday , Vide Rec. No.-<number>. ..."
            String message1 = "";           
            if (lblDateOF.Text.ToLower() == "y")
            {
                String fromDate = txtDateOf.Text;
                String toDate = txtDateTo.Text;
                if (wh != "Daily") message1 = message1 + "Received Rs " + txtAmt.Text + " On A/c of " + ddlReceiptType.SelectedItem.Text + " from " + fromDate + " to " + toDate + " on each " + wh + " , Vide Rec. No.-" + txtReceiptNo.Text + ". EXAMPLE CHARITY TRUST";
                else message1 = message1 + "Received Rs " + txtAmt.Text + " On A/c of " + ddlReceiptType.SelectedItem.Text + " from " + fromDate + " to " + toDate + ", Vide Rec. No.-" + txtReceiptNo.Text + ". EXAMPLE CHARITY TRUST";
            }
            else
            {
                message1 = message1 + "Received Rs " + txtAmt.Text + " On A/c of " + ddlReceiptType.SelectedItem.Text + " , Vide Rec. No.-" + txtReceiptNo.Text + ". EXAMPLE CHARITY TRUST";
            }

            System.Net.HttpWebRequest myHttpWebRequest = null;

            // Mobile number and message are URL-escaped into the query string; the POST body stays
            // empty.
            myHttpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create("http://smpp.sms-gateway.example/http-tokenkeyapi.php?authentic-key=YOUR_AUTH_KEY&senderid=YOUR_SENDER_ID&route=4&unicode=2&number=" + Uri.EscapeDataString(mob) + "&message=" + Uri.EscapeDataString(message1) + "&templateid=YOUR_TEMPLATE_ID");
            myHttpWebRequest.Method = "POST";
            myHttpWebRequest.GetRequestStream().Close();
            myHttpWebRequest.GetResponse().Close();
        }
        catch (SystemException)
        {

        }
    }
    //This function is for getting maximum value in a datatable
    public int MaxValue(System.Data.DataTable dt, string field)
    {
        // Returns the largest int in the column, or int.MinValue for an empty table. Field<int>
        // throws on a DBNull cell.
        int min = int.MaxValue;
        int max = int.MinValue;
        int val;
        foreach (DataRow row in dt.Rows)
        {
            val = row.Field<int>(field);
            min = Math.Min(min, val);
            max = Math.Max(max, val);
        }
        return max;
    }
    // This Method is to check the Reciept Type Selected by user & will dispaly fields accordingly
    public void getDataStored(String type)
    {
        // The procedure is expected to return DateOf, ImageNeeded, Price and YearID for the chosen
        // type; with no rows, every control keeps its previous value.
        System.Data.SqlClient.SqlParameter sqlPara = new System.Data.SqlClient.SqlParameter();
        sqlPara = new System.Data.SqlClient.SqlParameter("@RecieptID", type);
        sqlPara.Direction = System.Data.ParameterDirection.Input;
        sqlPara.DbType = System.Data.DbType.String;
        DataTable dt = dbf.ProcedureCallForSelect("getRecieptEntryDetails", sqlPara);
        if (dt.Rows.Count > 0)
        {
            String PoojaDateToStatus = dt.Rows[0]["DateOf"].ToString().Trim();
            lblDateOF.Text = PoojaDateToStatus;
            lblImgNeeded.Text = dt.Rows[0]["ImageNeeded"].ToString().Trim();
            // Price must parse as a number; a blank or non-numeric value throws here and is not
            // caught.
            double price = Convert.ToDouble(dt.Rows[0]["Price"].ToString().Trim());
            
            lblYear.Text = dt.Rows[0]["YearID"].ToString().Trim();
            txtAmt.Text = price.ToString();
            // lblAmount keeps the unit price so calculateAmount can multiply it by the day count
            // without another query.
            lblAmount.Text = txtAmt.Text;
            // Both branches set the same caption; only the visibility of the two date rows depends
            // on the type's DateOf flag.
            if (PoojaDateToStatus == "y")
            {
                DateToRow.Visible = true;
                DateFromRow.Visible = true;
                DateOf.Text = "Date for " + ddlReceiptType.SelectedItem.ToString() + " From ";
            }
            else
            {
                DateToRow.Visible = false;
                DateFromRow.Visible = false;
                DateOf.Text = "Date for " + ddlReceiptType.SelectedItem.ToString() + " From ";
            }
        }
    }
    //Event to perform what happens if user changes Reciept Type 
    protected void ddlReceiptType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The placeholder entry is skipped, so no price or id lookups run for it.
        if (ddlReceiptType.SelectedItem.Text != "----Select----")
        {
            getDataStored(ddlReceiptType.SelectedValue);
            this.getMax(ddlReceiptType.SelectedValue);
        }
    }
    /// <summary>
    /// Method to Check Whether text boxes are empty or not
    /// </summary>
    /// <returns></returns>
    public int checkempty()
    {
        // Returns 1 if any check fails, else 0. Labels pile up in EmptyMsg, so a missing type and
        // name give "Enter  Reciept Type , Name, ". Amount can be listed twice when both number
        // checks fail.
        int emptyPlace = 0;
        String emptyField = "Enter ";
        if (ddlReceiptType.SelectedItem.Text == "----Select----")
        {
            emptyPlace = 1;
            emptyField = emptyField+" Reciept Type ,";
        }
        String PriceStatus = objUtil.ValidateNumber(txtAmt);
        if (PriceStatus != "")
        {
            emptyPlace = 1;  
            emptyField = emptyField + "Amount, ";
        }
        if (txtAmt.Text == "0")
        {
            emptyPlace = 1;
            emptyField = emptyField + "Amount, ";
        }
        if (txtName.Text == "" || txtName.Text == null)
        {
            emptyPlace = 1;
            emptyField = emptyField + " Name, ";
        }
        // The date-of field is required only when lblYes holds "y".
        if (lblYes.Text == "y")
        {
            if (txtDateOf.Text == "" || txtDateOf.Text == null)
            {
                emptyPlace = 1;
                emptyField = emptyField + " Date of " + ddlReceiptType.SelectedItem.Text + ", ";
            }
        }
        EmptyMsg.Text = emptyField;
        return emptyPlace;
    }
    public void gridviewBind()
    {
        System.Data.DataTable dt = new System.Data.DataTable();
        string sql = "";
        // With no type chosen, all non-deleted entries are listed. Either way the list is narrowed
        // below to one received date.
        if (ddlReceiptType.SelectedItem.Text != "----Select----") sql = @"SELECT [ReceiptNoID], [ReceiptNumber], [RecieptType], [Name], [Amount], convert(varchar(20),[ReceivedDate],103) as [ReceivedDate], [RecieverName], [ReceiptTypeID],[Yes],convert(varchar(20),[PoojaDate],103) as [PoojaDate],[Address],[MobileNo],[ImageNeeded],[EMailID] FROM [ReceiptView] WHERE [IsDeleted]<>'y' AND ReceiptTypeID='" + EscapeSql(ddlReceiptType.SelectedValue.ToString()) + "'";
        else sql = @"SELECT [ReceiptNoID], [ReceiptNumber], [RecieptType], [Name], [Amount], convert(varchar(20),[ReceivedDate],103) as [ReceivedDate], [RecieverName], [ReceiptTypeID],[Yes],convert(varchar(20),[PoojaDate],103) as [PoojaDate],[Address],[MobileNo],[ImageNeeded],[EMailID] FROM [ReceiptView] WHERE [IsDeleted]<>'y' ";

        // txtDate is in dd/MM/yyyy form and is converted before the comparison. Newest entries
        // come first.
        sql= sql+" and ReceivedDate='"+ EscapeSql(objUtil.dateDDMMYYYY_To_YYYYMMDD_Format(txtDate.Text))+"' ORDER BY ReceiptNoID DESC";

        dt = objUtil.Select(sql);
        // The bound table is kept in Session so paging and row deletion can index into it without
        // querying again.
        Session["Data"] = dt;
        GridView1.DataSource = dt;
        GridView1.DataBind();
    }
    /// <summary>
    /// Method to Show Grid View when btn Show View is clicked
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnShow_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        modal_gridPopup.Show();
        GridView1.Visible = true;
        gridviewBind();
    }
    /// <summary>
    ///  Method to show the data of saved reciept entry in grid view to enable update
    /// </summary>
    /// <param name="ReceiptNoID">Reciept Entry ID</param>
    /// <param name="ReceiptNumber">Reciept number</param>
    public void showData(String ReceiptNoID, String ReceiptNumber)
    {
        String pds = ""; 
        // Both the entry id and the receipt number must match; otherwise nothing on the form
        // changes.
        DataTable dt = objUtil.Select("Select * from ReceiptView where ReceiptNoID='" + EscapeSql(ReceiptNoID) + "' and ReceiptNumber='" + EscapeSql(ReceiptNumber) + "'");
        if (dt.Rows.Count > 0)
        {      
            ddlReceiptType.ClearSelection();
            // Unlike the pay mode lookup below, there is no null check: the stored type id must
            // exist among the loaded dropdown items.
            ddlReceiptType.Items.FindByValue(dt.Rows[0]["ReceiptTypeID"].ToString().Trim()).Selected = true;
            txtName.Text = dt.Rows[0]["Name"].ToString().Trim();
            txtAmt.Text = dt.Rows[0]["Amount"].ToString().Trim();
            txtDate.Text = dt.Rows[0]["RecDate"].ToString().Trim();           

            txtRcvrname.Text = dt.Rows[0]["RecieverName"].ToString().Trim();
            
            // pds holds the entry's "Yes" flag, which decides below whether the date rows and unit
            // price are restored.
            pds = dt.Rows[0]["Yes"].ToString().Trim();          

            txtMobNo.Text= dt.Rows[0]["MobileNo"].ToString().Trim();
            txtAddress.Text= dt.Rows[0]["Address"].ToString().Trim();

            lblImgNeeded.Text= dt.Rows[0]["ImageNeeded"].ToString().Trim();
            txtEmailID.Text = dt.Rows[0]["EMailID"].ToString().Trim();
            txtRemarks.Text = dt.Rows[0]["Remarks"].ToString().Trim();
            lblYear.Text = dt.Rows[0]["yearID"].ToString().Trim();

            drpPayMode.ClearSelection();
            ListItem payMode = drpPayMode.Items.FindByText(dt.Rows[0]["Paymode"].ToString().Trim());
            if (payMode != null) payMode.Selected = true;
            drpWhen.ClearSelection();
            // An empty stored value leaves drpWhen with no selection; a non-empty value must match
            // an item's text exactly.
            if(dt.Rows[0]["whenn"].ToString().Trim()!="")
            drpWhen.Items.FindByText(dt.Rows[0]["whenn"].ToString().Trim()).Selected = true;

            // From here on, image uploads run in edit mode and update existing image rows instead
            // of always inserting.
            lblEdit.Text = "Edit";

            //To Get Image URL From Database
            if (lblImgNeeded.Text == "y")
            {
                // This query reads lblId and txtReceiptNo, not the method's arguments, so callers
                // must set those controls first, as GridView1_SelectedIndexChanged does.
                DataTable dt3 = objUtil.Select(@"SELECT [ImageID],[ImageURL],[ImageDetails] FROM [ReceiptWork].[dbo].[RecieptImageVW] where ReceiptNoID =" + lblId.Text + " and ReceiptNumber ='" + EscapeSql(txtReceiptNo.Text) + "'");
                if (dt3 != null)
                {
                    if (dt3.Rows.Count>=0)
                    {
                        // Rows fill slots 1 to 4 in the order returned; any fifth or later row is
                        // not shown.
                        for (int i = 0; i < dt3.Rows.Count; i++)
                        {
                            string tempURL = dt3.Rows[i]["ImageURL"].ToString().Trim();
                            ImageCaptureOption.Visible = true;

                            string ImageId = dt3.Rows[i]["ImageID"].ToString().Trim();                            
                            string extension = System.IO.Path.GetExtension(tempURL);
                            // The display URL is rebuilt from ImageID plus the extension of the
                            // stored URL. For example, "42-1005-2" with
                            // "./DonationItems/42-1005-2.jpg" gives
                            // "./DonationItems/42-1005-2.jpg".
                            string newImage = ImageId + extension;
                            if (i == 0)
                            {
                                img1.ImageUrl = "./DonationItems/" + newImage;
                                txtimg1.Text = dt3.Rows[i]["ImageDetails"].ToString().Trim();
                            }
                            if (i == 1)
                            {
                                img2.ImageUrl = "./DonationItems/" + newImage;
                                txtimg2.Text = dt3.Rows[i]["ImageDetails"].ToString().Trim();
                            }
                            if (i == 2)
                            {
                                img3.ImageUrl = "./DonationItems/" + newImage;
                                txtimg3.Text = dt3.Rows[i]["ImageDetails"].ToString().Trim();
                            }
                            if (i == 3)
                            {
                                img4.ImageUrl = "./DonationItems/" + newImage;
                                txtimg4.Text = dt3.Rows[i]["ImageDetails"].ToString().Trim();
                            }                             
                        }
                    }
                }
            }
            // Only the value "n" hides the slots; any other value leaves their visibility as the
            // loop above set it.
            if (lblImgNeeded.Text == "n")
            {
                ImageCaptureOption.Visible = false;               
            }
            //********Data Related to Pooja Date******//
            if(pds=="y")
            {
                lblDateOF.Text = "y";
                DateOf.Text = "Date for " + ddlReceiptType.SelectedItem.ToString().Trim() + " From ";               
                DateFromRow.Visible = true;
                DateToRow.Visible = true;
                txtDateOf.Text = dt.Rows[0]["PoojaDate"].ToString().Trim();
                txtDateTo.Text = dt.Rows[0]["PoojaDateTo"].ToString().Trim();
                string sql = @"SELECT        Price FROM            ReceiptMaster where RecieptID='" + EscapeSql(ddlReceiptType.SelectedValue.ToString()) + "'";
                lblAmount.Text = objUtil.SelectString(sql);
            }
        }
    }
    /// <summary>
    /// Method to Show Data of Reciept into textboxes from Gridview selected row
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The delete button is shown only to Admin users and is hidden again for every other
        // selection.
        btnDelete.Visible = false;
        if(lblUserType.Text=="Admin")
        btnDelete.Visible = true;

        // Grid column 1 must hold the entry id and column 2 the receipt number; showData depends
        // on both being set here first.
        lblId.Text = GridView1.SelectedRow.Cells[1].Text.Trim();
        txtReceiptNo.Text = GridView1.SelectedRow.Cells[2].Text.Trim();       
        showData(lblId.Text, txtReceiptNo.Text);
        // Switches the form to edit mode: update and resend SMS are offered and save is hidden.
        btnUpdate.Visible = true;
        btnSMS.Visible = true;
        btnSMS.Enabled = true;
        btnSave.Visible = false;
        lblMsg.Text = "";
    }
    /// <summary>
    /// Method to clear All controls
    /// </summary>
    public void clearControls()
    {
        txtReceiptNo.Text = "";
        txtName.Text = "";
        txtAmt.Text = "";
        ddlReceiptType.ClearSelection();
        ddlReceiptType.SelectedItem.Text = "----Select----";
        btnUpdate.Visible = false;
        DateFromRow.Visible = false;        
        DateToRow.Visible = false;     
        // The receiver is always the signed-in user's name from Session, and users can't edit it.
        txtRcvrname.Text = Session["Name"].ToString();
        txtRcvrname.Enabled = false;
        txtEmailID.Text = "";
        txtAddress.Text = "";
        txtMobNo.Text = "";
        btnSave.Visible = true;
        // All three arguments are the current time; txtDate ends up as today's date.
        datetimeset(DateTime.Now.ToString(), DateTime.Now.ToString(), DateTime.Now.ToString());
        string type = Session["UserType"].ToString();
        if (type == "User")
        {
            txtDate.Enabled = false;
        }
        // The date-range boxes default to the database server's current date in style 103
        // (dd/mm/yyyy), not the web server's.
        txtDateOf.Text = objUtil.SelectString("select convert(varchar(20),getdate(),103)");
        txtDateTo.Text = txtDateOf.Text;
       
    }
    /// <summary>
    /// Method to Set Format For textboxes displaying date & time
    /// </summary>
    /// <param name="date1"></param>
    /// <param name="date2"></param>
    /// <param name="recieptdate"></param>
    public void datetimeset(String date1, String date2, String recieptdate)
    {
        // Parsing and "/" in the format both follow the current culture, so a culture whose date
        // separator is '-' or '.' yields that separator. The two checks below send such text
        // through dateDDMMYYYYY_Format.
        txtDate.Text = DateTime.Parse(recieptdate).ToString("dd/MM/yyyy");
       
        if (txtDate.Text.Contains('-') == true || txtDateTo.Text.Contains('-') == true || txtDateOf.Text.Contains('-') == true) txtDate.Text = objUtil.dateDDMMYYYYY_Format(txtDate.Text);
        if (txtDateOf.Text.Contains('.') == true || txtDateTo.Text.Contains('.') == true || txtDate.Text.Contains('.') == true) txtDate.Text = objUtil.dateDDMMYYYYY_Format(txtDate.Text);
    }

    /// <summary>
    /// Method To Update RecieptEntry
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnUpdate_Click(object sender, EventArgs e)
    {
        int emptyPlace = checkempty();
        if (emptyPlace == 1)
        {
            EmptyMsg.Visible = true;
           
        }
        else
        {
            // One UPDATE keyed by ReceiptNoID rewrites the whole entry. The receiver becomes the
            // current Session user. Session["ID"] must fit in Int16, and lblYear must hold an
            // integer, or Convert throws uncaught.
            lblMsg.Text = dbf.insertQuery("UPDATE [dbo].[RecieptEntry] SET [ReceiptTypeID] ='" + EscapeSql(ddlReceiptType.SelectedValue) + "',[ReceiptNumber] =N'" + EscapeSql(txtReceiptNo.Text) + "',[Name] =N'" + EscapeSql(txtName.Text) + "',[ReceivedDate] ='" + EscapeSql(objUtil.dateDDMMYYYY_To_YYYYMMDD_Format(txtDate.Text)) + "',[Amount] ='" + EscapeSql(txtAmt.Text) + "',[RecieverName] =N'" + EscapeSql(Session["Name"].ToString())+ "',[PoojaDate]='" + EscapeSql(objUtil.dateDDMMYYYY_To_YYYYMMDD_Format(txtDateOf.Text)) + "',[UpdatedBy]="+Convert.ToInt16(Session["ID"].ToString())+ ",[MobileNo]=N'" + EscapeSql(txtMobNo.Text) + "',[Address]=N'" + EscapeSql(txtAddress.Text) + "',[PoojaDateTo]='" + EscapeSql(objUtil.dateDDMMYYYY_To_YYYYMMDD_Format(txtDateTo.Text))+ "',EMailID=N'" + EscapeSql(txtEmailID.Text)+ "',YearID='" + Convert.ToInt32(lblYear.Text) + "',paymode='" + EscapeSql(drpPayMode.SelectedItem.Text) + "' where [ReceiptNoID] =" + lblId.Text);
            if (lblMsg.Text == " failed")
            {
                lblMsg.Text = "Updating failed";
            }
            else
            {                
                // Image types keep the form open so the slots can still be uploaded; other types
                // refresh the list and reset the form.
                if (lblImgNeeded.Text == "y")
                {
                    ImageCaptureOption.Visible = true;
                }               
                else
                {
                    btnUpdate.Enabled = false;
                    gridviewBind();
                    clearControls();                    
                    lblMsg.Text = "Reciept Entry Updated Successfully";
                }
            }
        }
    }
    /// <summary>
    /// Method To Delete a Reciept Entry From Grid View
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        if (lblUserType.Text == "Admin")
        {
            System.Data.DataTable dt = (System.Data.DataTable)Session["Data"];

            // Converts the page-relative row to an index into the full Session table. Page index
            // 1, page size 10 and row 3 give index 13. Session["Data"] must still be the table the
            // grid shows.
            int row_id = GridView1.PageIndex * GridView1.PageSize + e.RowIndex;

            // Deletion is soft: IsDeleted becomes 'y' and the deleting admin's id is recorded, so
            // gridviewBind and the type list filter the row out.
            lblMsg.Text = dbf.insertQuery("Update RecieptEntry Set IsDeleted='y' ,DelAdminID=" + Convert.ToInt16(Session["ID"].ToString()) + " where ReceiptNoID=" + dt.Rows[row_id]["ReceiptNoID"].ToString());
            if (lblMsg.Text == " failed")
            {
                lblMsg.Text = "Deleting failed";
            }
            else
            {
                lblMsg.Text = "Reciept Entry deleted Successfully";
                gridviewBind();
            }
        }
    }
    /// <summary>
    /// Method To Reset Controls To Default
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnReset_Click(object sender, EventArgs e)
    {

        // Redirecting back to the page forces the non-postback branch of Page_Load, which reloads
        // types and clears every control.
        Response.Redirect("RecieptEntry.aspx");
    }
    /// <summary>
    /// Method To Calculate Amount depending upon Days selected by user
    /// </summary>
    public void calculateAmount() 
    {
        try
        {
            lblMsg.Text = "";
            // Both dates are parsed with the current culture; a parse failure lands in the catch
            // below.
            DateTime datefrom = Convert.ToDateTime(txtDateOf.Text);
            DateTime dateTo = Convert.ToDateTime(txtDateTo.Text);
            TimeSpan t = dateTo - datefrom;
            // The count is inclusive: a range from the 1st to the 10th gives 9 + 1 = 10 days.
            double NrOfDays = t.Days + 1;
            double newAmount = 0;
            int weekdayCount = 0;
            txtRemarks.Text = "";
            // Only a strictly later end date sets the daily amount here; equal dates are handled
            // further down for Daily.
            if (dateTo > datefrom)
            {
                    lblDays.Text = NrOfDays.ToString();
                    newAmount = Convert.ToDouble(lblAmount.Text) * NrOfDays;
            }
            // A reversed range shows an error but does not stop: the weekday loop never runs, so
            // the amount becomes 0.
            if (datefrom > dateTo)
            {
                lblMsg.Text = "Please select correct date";
                lblMsg.ForeColor = System.Drawing.Color.Red;
                lblMsg.Font.Bold = true;
            }
           // For a named weekday, drpWhen text must equal the English DayOfWeek name, such as
           // "Monday". Matching days in the inclusive range are counted, so a 15-day range
           // starting on a Monday gives 3 and an amount of unit price × 3.
           if(drpWhen.SelectedItem.Text!= "Daily")
            {
            
                for (DateTime date = datefrom; date <= dateTo; date = date.AddDays(1))
                {
                    if (drpWhen.SelectedItem.Text.ToString()==date.DayOfWeek.ToString())
                    {
                        weekdayCount = weekdayCount+1;

                    }


                }
                NrOfDays = weekdayCount;
                txtRemarks.Text = "Total "+NrOfDays.ToString()+" " +drpWhen.SelectedItem.Text;
                lblDays.Text = NrOfDays.ToString();
                newAmount = Convert.ToDouble(lblAmount.Text) * NrOfDays;
            }
            else if (datefrom == dateTo)
            {
                NrOfDays = 1;
                lblDays.Text = NrOfDays.ToString();
                newAmount = Convert.ToDouble(lblAmount.Text) * NrOfDays;
            }
            txtAmt.Text = newAmount.ToString();
        }
        catch (Exception ex)
        {
            // This compares the English FormatException message, so a runtime with a different
            // message language shows the full exception text instead.
            if (ex.Message == "String was not recognized as a valid DateTime.")
            {
                lblMsg.Text = "Please enter valid date";
            }
            else
            {
                lblMsg.Text = ex.ToString();
            }
        }
    }
    /// <summary>
    /// Method To Change Gruid View page whne pagination is performed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // Pages from the Session table instead of querying again, then shows the popup once more
        // after the paging postback.
        GridView1.PageIndex = e.NewPageIndex;
        System.Data.DataTable dt = (System.Data.DataTable)Session["Data"];
        GridView1.DataSource = dt;
        GridView1.DataBind();
        modal_gridPopup.Show();
    }
    /// <summary>
    /// Upload Image 1
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnImg1_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        // The details box is overwritten with the chosen file's name, so the empty check below
        // really means no file was chosen.
        txtimg1.Text = FileImg1.FileName.ToString();

        if (txtimg1.Text == "" || txtimg1.Text==null)
        {
            lblMsg.Text = "Please Enter image details";
            lblMsg.ForeColor = System.Drawing.Color.Red;
            lblMsg.Font.Bold = true;
        }
        else
        {
            String extension = System.IO.Path.GetExtension(FileImg1.FileName);
            // Extensions are compared case-insensitively, so ".JPG" passes and ".gif" is refused.
            if (extension.ToLower() == ".jpeg" || extension.ToLower() == ".jpg" || extension.ToLower() == ".bmp" || extension.ToLower() == ".png")
            {
                // This must be set before saveImageURL, which builds the entry's items list from
                // the txtUPimg boxes. The name matches the file that method writes.
                txtUPimg1.Text = lblId.Text +"-"+txtReceiptNo.Text+"-1"+ extension;
                saveImageURL(FileImg1, img1, 1, txtimg1, lblEdit.Text);
                // Each slot is locked after one upload on this page.
                disablethis(FileImg1, txtimg1, btnImg1);
            }
            else
            {
                lblMsg.Text = "Please Select valid image ";
            }
        }
    }
    /// <summary>
    /// Upload Image 2
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnImg2_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        txtimg2.Text = FileImg2.FileName.ToString();

        if (txtimg2.Text == "" || txtimg2.Text == null)
        {
            lblMsg.Text = "Please Enter image details";
            lblMsg.ForeColor = System.Drawing.Color.Red;
            lblMsg.Font.Bold = true;
        }
        else
        {
            String extension = System.IO.Path.GetExtension(FileImg2.FileName);
            if (extension.ToLower() == ".jpeg" || extension.ToLower() == ".jpg" || extension.ToLower() == ".bmp" || extension.ToLower() == ".png")
            {
                // Same as slot 1, with index 2 in both the planned name and the stored file.
                txtUPimg2.Text = lblId.Text + "-" + txtReceiptNo.Text + "-2" + extension;
                saveImageURL(FileImg2, img2, 2, txtimg2, lblEdit.Text);
                disablethis(FileImg2, txtimg2, btnImg2);
            }
            else
            {
                lblMsg.Text = "Please Select valid image ";
            }
        }
    }
    /// <summary>
    /// Upload Image 3
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnImg3_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        txtimg3.Text = FileImg3.FileName.ToString();

        if (txtimg3.Text == "" || txtimg3.Text == null)
        {
            lblMsg.Text = "Please Enter image details";
            lblMsg.ForeColor = System.Drawing.Color.Red;
            lblMsg.Font.Bold = true;
        }
        else
        {
            String extension = System.IO.Path.GetExtension(FileImg3.FileName);
            if (extension.ToLower() == ".jpeg" || extension.ToLower() == ".jpg" || extension.ToLower() == ".bmp" || extension.ToLower() == ".png")
            {
                // Same as slot 1, with index 3.
                txtUPimg3.Text = lblId.Text + "-" + txtReceiptNo.Text + "-3" + extension;
                saveImageURL(FileImg3, img3, 3, txtimg3, lblEdit.Text);
                disablethis(FileImg3, txtimg3, btnImg3);
            }
            else
            {
                lblMsg.Text = "Please Select valid image ";
            }
        }
    }
    /// <summary>
    /// Upload Image 4
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnImg4_Click(object sender, EventArgs e)
    {
        lblMsg.Text = "";
        txtimg4.Text = FileImg4.FileName.ToString();

        if (txtimg4.Text == "" || txtimg4.Text == null)
        {
            lblMsg.Text = "Please Enter image details";
            lblMsg.ForeColor = System.Drawing.Color.Red;
            lblMsg.Font.Bold = true;
        }
        else
        {
            String extension = System.IO.Path.GetExtension(FileImg4.FileName);
            if (extension.ToLower() == ".jpeg" || extension.ToLower() == ".jpg" || extension.ToLower() == ".bmp" || extension.ToLower() == ".png")
            {
                // Same as slot 1, with index 4.
                txtUPimg4.Text = lblId.Text + "-" + txtReceiptNo.Text + "-4" + extension;
                saveImageURL(FileImg4, img4, 4, txtimg4, lblEdit.Text);
                disablethis(FileImg4, txtimg4, btnImg4);
            }
            else
            {
                lblMsg.Text = "Please Select valid image ";
            }
        }
    }
    /// <summary>
    /// used to Make Corresponding Controls disabled
    /// </summary>
    /// <param name="fileupload">file upload</param>
    /// <param name="txt">textbox image details</param>
    /// <param name="btn">image upload buttion</param>
    public void disablethis(FileUpload fileupload,TextBox txt,Button btn)
    {
        // Disables the file picker, the details box and the button of one slot together.
        fileupload.Enabled = false;
        txt.Enabled = false;
        btn.Enabled = false;
    }

    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header and footer rows are skipped. For data rows, the first control of cell 0 must be a
        // Button or the cast throws.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            for (int i = 0; i < e.Row.Cells.Count; i++)
            {
               
                Button button = (Button)e.Row.Cells[0].Controls[0];
                
                button.Visible = true;
            }
        }
    }
    /// <summary>
    /// To Decide Amount on the Basis of Pooja Date From & To 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void txtDateTo_TextChanged(object sender, EventArgs e)
    {
        // Recalculates the amount as soon as the end date changes.
        calculateAmount();
    }
    /// <summary>
    /// Once Changing of Reciept Entry is Done It will Redirect the page on ReportView Page 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPrint_Click(object sender, EventArgs e)
    {
        String receiptTypeId = ddlReceiptType.SelectedValue.ToString();
        // The report page receives the type id as ch, the entry id as ch1 and the receipt number
        // as ch2.
        Response.Redirect(string.Format("~/AllReport.aspx?ch={0}&ch1={1}&ch2={2}", receiptTypeId, lblId.Text, txtReceiptNo.Text));
       
    }

    protected void txtMobNo_TextChanged(object sender, EventArgs e)
    {
    }

    protected void txtName_TextChanged(object sender, EventArgs e)
    {
        // Text holding '#' is taken as name and mobile number in one entry.
        if (txtName.Text.Contains('#'))
        {
            splitIDName(txtName.Text, txtName, txtMobNo);
        }
    }
    /// <summary>
    /// Method To split Name & ID from Name text box separated with #
    /// </summary>
    /// <param name="str"></param>
    /// <param name="txt">name</param>
    /// <param name="id">Id</param>
    public void splitIDName(String str, TextBox txt, TextBox id)
    {
        // The mobile box is cleared first, and only the first two parts are used. "Name#98765"
        // gives "Name" and "98765", and text with nothing after '#' leaves the mobile box empty.
        id.Text = "";
        String text = txt.Text;
        string[] parts = text.Split(new string[] { "#" }, StringSplitOptions.None);

        if (parts.Length > 0)
        {
            int i = 0;
            foreach (String s in parts)
            {

                if (i == 1)
                {
                    id.Text = s.ToString();
                }
                else if (i == 0)
                {
                    txt.Text = s.ToString();
                }
                i = i + 1;
            }
        }        
    }
    /// <summary>
    /// Send SMS Button for Reselending the Sms
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSMS_Click(object sender, EventArgs e)
    {
        // Resends the SMS from the values now on the form, then disables the button.
        sendSMS(txtMobNo.Text,drpWhen.SelectedItem.Text);
        btnSMS.Enabled = false;
    }
    /// <summary>
    /// Method to Delete Reciept entry which is displayed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Soft-deletes the displayed entry by lblId, recording the admin id from Session, which
        // must fit in Int16.
        lblMsg.Text = dbf.insertQuery("Update RecieptEntry Set IsDeleted='y' ,DelAdminID=" + Convert.ToInt16(Session["ID"].ToString()) + " where ReceiptNoID=" + lblId.Text);
        if (lblMsg.Text == " failed")
        {
            lblMsg.Text = "Delete failed";
        }
        else
        {
            btnDelete.Visible = false;
            gridviewBind();
            clearControls();
            lblMsg.Text = "Reciept Entry Deleted Successfully";
        }
    }
     
    protected void drpWhen_SelectedIndexChanged(object sender, EventArgs e)
    {
        calculateAmount(); //Function where Amount is calculated and set in Amount Textbox
    }
}
