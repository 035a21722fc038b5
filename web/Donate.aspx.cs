/*
 * Takes an online donation through the page: the donor picks a receipt type, the page fills in its
 * price, date fields and next receipt number, and a submit button stores the entry. On the first
 * request, Page_Load binds the receipt types and resets the form, and it can preselect a type from
 * the query string. ddlReceiptType_SelectedIndexChanged runs getDataStored and then getMax; their
 * results are kept in labels and text boxes that checkempty, calculateAmount and the two submit
 * handlers read back. btnPay_Click inserts the entry directly. btnPayNow_Click inserts it, puts
 * the donor and receipt values in Session and redirects to Payment.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;
using IOC;
using MideVia.handlers;
using MideVia.classes;
using System.Net;
using System.Net.Mail;
using System.IO;

public partial class Donate : System.Web.UI.Page
{
    private Util objUtil = new Util();
    private DBFunction dbf=new DBFunction();
    //held from reading the next receipt number to the insert that takes it, so two donors never get the same one
    private static readonly object receiptNumberLock = new object();
    /// <summary>
    /// Runs only on the first request, so postbacks keep what the donor has typed or selected.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            hiddenDiv.Visible = false;
            DataTable dt = new DataTable();
            // Offers only receipt types that are not marked deleted and are flagged for online
            // display; the text shown is RecieptType and the value posted back is RecieptID.
            dt = objUtil.Select("Select RecieptType,RecieptID from ReceiptMaster where isDeleted<>'y' and ShowOnline='y'");
            ddlReceiptType.DataSource = dt;
            ddlReceiptType.DataTextField = "RecieptType";
            ddlReceiptType.DataValueField = "RecieptID";
            ddlReceiptType.DataBind();

            clearControls();
            // Query value "a" is "p", "a" or "b" to preselect one of three fixed types by their
            // shown text; FindByText returns null when no bound item has that text, which throws
            // here.
            if (Request.QueryString["a"] != null)
            {
                if (Request.QueryString["a"].ToString() == "p")
                {
                    ddlReceiptType.ClearSelection();
                    ddlReceiptType.Items.FindByText("प्रसाद").Selected = true;
                }
                if (Request.QueryString["a"].ToString() == "a")
                {
                    ddlReceiptType.ClearSelection();

                    ddlReceiptType.Items.FindByText("अभिषेक").Selected = true;
                }
                if (Request.QueryString["a"].ToString() == "b")
                {
                    ddlReceiptType.ClearSelection();
                    ddlReceiptType.Items.FindByText("बांधकाम देणगी").Selected = true;
                }
                // Selecting an item in code raises no change event, so the handler is called by
                // hand to load the price and receipt number for the preselected type.
                ddlReceiptType_SelectedIndexChanged(ddlReceiptType, EventArgs.Empty);

            }
        }
    }

    /// <summary>
    /// Returns the largest int in the named column, e.g. rows 3, 7, 5 give 7; an empty table gives
    /// Int32.MinValue, and Field&lt;int&gt; throws on a DBNull cell.
    /// </summary>
    public int MaxValue(DataTable dt, string field)
    {
        int minValue = Int32.MaxValue;
        int maxValue = Int32.MinValue;
        int value;
        foreach (DataRow row in dt.Rows)
        {
            value = row.Field<int>(field);
            minValue = Math.Min(minValue, value);
            maxValue = Math.Max(maxValue, value);
        }
        return maxValue;
    }

    /// <summary>
    /// Fills txtReceiptNo with the next receipt number for the selected type and lblId with a
    /// ReceiptNoID value; the type argument is not read, as the type comes from
    /// ddlReceiptType.SelectedValue.
    /// </summary>
    public void getMax(string type)
    {
        string ReceiptNo = "";
        long id;
        long typeID;
        long.TryParse(ddlReceiptType.SelectedValue, out typeID);

        #region Generate ID and ReceiptNO
        id = dbf.maxID("Select MAX(ReceiptNoID) from RecieptEntry where  ReceiptTypeID='" + typeID + "'");
        lblId.Text = id.ToString();

        // A per-type maxID result of 1 picks the type's StartingNo from ReceiptMaster; any other
        // value takes maxID over ReceiptNumber for that type.
        if (id == 1)
        {
            ReceiptNo = objUtil.SelectString("Select StartingNo from ReceiptMaster where RecieptID=" + typeID);
        }
        else
        {
            ReceiptNo = dbf.maxID("Select MAX(ReceiptNumber) from RecieptEntry where ReceiptTypeID=" + typeID).ToString();
        }
        // Overwrites the per-type value, so lblId ends up holding the result for the whole table;
        // the first lookup only decides the branch above.
        id = dbf.maxID("Select MAX(ReceiptNoID) from RecieptEntry");
        lblId.Text = id.ToString();

        #endregion

        txtReceiptNo.Text =  ReceiptNo;

        lblMsg.Text = "";

    }

    /// <summary>
    /// Loads the settings of one receipt type through the getRecieptEntryDetails procedure; if no
    /// row comes back, every field keeps its old value.
    /// </summary>
    public void getDataStored(string type)
    {
        SqlParameter param = new SqlParameter("@RecieptID", type);
        param.Direction = ParameterDirection.Input;
        param.DbType = DbType.String;

        DataTable dt = dbf.ProcedureCallForSelect("getRecieptEntryDetails", param);
        if (dt.Rows.Count > 0)
        {
            string dtOf = dt.Rows[0]["DateOf"].ToString().Trim();
            lblDateOF.Text = dtOf;

            lblImgNeeded.Text = dt.Rows[0]["ImageNeeded"].ToString().Trim();
            double price = Convert.ToDouble(dt.Rows[0]["Price"].ToString().Trim());
            lblYear.Text = dt.Rows[0]["YearID"].ToString().Trim();
            // lblAmount keeps the per-day base price, which calculateAmount multiplies by the
            // number of days.
            txtAmt.Text = price.ToString();
            lblAmount.Text = txtAmt.Text;
            txtAmt.Enabled = true;
            // A price of 0 leaves the amount editable for a free donation; any other price, e.g.
            // 501, locks the box to that figure.
            if (price.ToString() != "0")
            {
                txtAmt.Enabled = false;
            }

            // "y" shows the date range rows, and lblYes becomes "y" so that checkempty requires a
            // date.
            if (dtOf == "y")
            {
                lblYes.Text = "y";
                DateToRow.Visible = true;
                DateFromRow.Visible = true;
                DateOf.Text = "Date for " + ddlReceiptType.SelectedItem.ToString() + " From ";
            }
            else
            {
                lblYes.Text = "";
                DateToRow.Visible = false;
                DateFromRow.Visible = false;
                DateOf.Text = "Date for " + ddlReceiptType.SelectedItem.ToString() + " From ";
            }
        }
    }

    protected void ddlReceiptType_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The placeholder text means no real type is chosen, so no lookups run.
        if (ddlReceiptType.SelectedItem.Text != "----Select----")
        {
            getDataStored(ddlReceiptType.SelectedValue);
            getMax(ddlReceiptType.SelectedValue);
        }
    }


    /// <summary>
    /// Returns 1 if any field is missing or invalid, otherwise 0, and puts the collected field
    /// names in EmptyMsg, e.g. "Enter  Name, Amount, ".
    /// </summary>
    public int checkempty()
    {
        int er = 0;
        string msg = "Enter ";
        if (ddlReceiptType.SelectedItem.Text == "----Select----")
        {
            er = 1;
            msg += " Reciept Type ,";
        } 
       
        if (txtName.Text == "" || txtName.Text == null)
        {
            er = 1;
            msg += " Name, ";
        }
        if (txtTransaction.Text == "" || txtTransaction.Text == null)
        {
            er = 1;
            msg += "Transaction Id";
        }
        
        string a = objUtil.ValidateNumber(txtAmt);
        // A non-empty result from ValidateNumber counts as invalid, and a literal "0" is rejected
        // as well.
        if (a != "" || txtAmt.Text == "0")
        {
            er = 1;
            msg += "Amount, ";
        }

        if (lblYes.Text == "y")
        {
            if (txtDateOf.Text == "" || txtDateOf.Text == null)
            {
                er = 1;
                msg = msg + " Date of " + ddlReceiptType.SelectedItem.Text + ", ";
            }
        }
        EmptyMsg.Text = msg;
        return er;
    }

    /// <summary>
    /// Only recieptdate is read; it becomes txtDate in day/month/year form.
    /// </summary>
    public void datetimeset(string date1, string date2, string recieptdate)
    {
        txtDate.Text = DateTime.Parse(recieptdate).ToString("dd/MM/yyyy");

        // In a .NET format string "/" is the culture's date separator, so under some cultures the
        // result holds '-' or '.'; those cases are passed through dateDDMMYYYYY_Format.
        if (txtDate.Text.Contains('-') || txtDateTo.Text.Contains('-') || txtDateOf.Text.Contains('-'))
        {
            txtDate.Text = objUtil.dateDDMMYYYYY_Format(txtDate.Text);
        }
        if (txtDateOf.Text.Contains('.') || txtDateTo.Text.Contains('.') || txtDate.Text.Contains('.'))
        {
            txtDate.Text = objUtil.dateDDMMYYYYY_Format(txtDate.Text);
        }       
    
    }

    /// <summary>
    /// Resets the form for a new entry with default values: receiver "Online" and today's date in
    /// the date fields.
    /// </summary>
    public void clearControls()
    {
        txtReceiptNo.Text = "";
        txtName.Text = "";
        txtAmt.Text = "";
        ddlReceiptType.ClearSelection();
        // After ClearSelection the first item is selected, and its text is set to the placeholder
        // that the handlers compare against.
        ddlReceiptType.SelectedItem.Text = "----Select----";
        DateFromRow.Visible = false; DateToRow.Visible = false;
        txtRcvrname.Text = "Online";
        txtRcvrname.Enabled = false;
        txtEmailID.Text = "";
        txtAddress.Text = "";
        txtMobNo.Text = "";
        txtRemarks.Text = "";
        txtTransaction.Text = "";
        datetimeset(System.DateTime.Now.ToString(), System.DateTime.Now.ToString(), System.DateTime.Now.ToString());

        string tp = "User";
        if (tp == "User")
        {
            // The condition always holds, so the receipt date box stays disabled and keeps today's
            // date.
            txtDate.Enabled = false;
        }
        // SQL style 103 gives dd/mm/yyyy from the database server's clock, so the "from" and "to"
        // dates start on the server's current day.
        txtDateOf.Text = objUtil.SelectString("select convert(varchar(20),getdate(),103)");
        txtDateTo.Text = txtDateOf.Text;

    }

    protected void btnReset_Click(object sender, EventArgs e)
    {

        Response.Redirect("Donate.aspx");
    }

    /// <summary>
    /// Sets the amount to the per-day price times the number of days in the chosen range, counting
    /// both ends.
    /// </summary>
    public void calculateAmount()
    {
        lblMsg.Text = "";
        if (txtDateOf.Text != "" && txtDateTo.Text != "")
        {
            DateTime startDate = Convert.ToDateTime(txtDateOf.Text);
            DateTime endDate = Convert.ToDateTime(txtDateTo.Text);
            TimeSpan diff = endDate - startDate;
            // Counts both ends: 01/01 to 03/01 is 2 days apart plus 1, so 3 days; at a price of
            // 101 the amount becomes 303.
            double day = diff.Days + 1;
            double totAmt = 0;
            if (endDate > startDate)
            {
                lblDays.Text = day.ToString();
                totAmt = Convert.ToDouble(lblAmount.Text) * day;
                txtAmt.Text = totAmt.ToString();
            }
            // A reversed range only shows a message, and the amount stays as it was.
            if (startDate > endDate)
            {
                lblMsg.Text = "Please select correct date";
            }
            if (startDate == endDate)
            {
                lblDays.Text = day.ToString();
                totAmt = Convert.ToDouble(lblAmount.Text) * day;
                txtAmt.Text = totAmt.ToString();
            }
        }
    }
    /// <summary>
    /// Validates the form, then inserts the entry through proc_tbl_ReceiptEntry with the
    /// transaction id the donor typed.
    /// </summary>
    protected void btnPay_Click(object sender, EventArgs e)
    {
        try
        {
            EmptyMsg.Visible = false;
            lblMsg.Text = "";
            int er;
            er = checkempty();
            if (er == 1)
            {
                EmptyMsg.Visible = true;
            }
            else
            {
                string dt;
                // An empty date is sent as null, so the procedure gets no date instead of an
                // unparsable string.
                if (txtDateOf.Text == "")
                {
                    dt = null;
                }
                else
                {
                    dt = objUtil.getDateYYMMDD(txtDateOf.Text);
                }

                string dtto;
                if (txtDateTo.Text == "")
                {
                    dtto = null;
                }
                else
                {
                    dtto = objUtil.getDateYYMMDD(txtDateTo.Text);
                }


                int a;
                lock (receiptNumberLock)
                {
                    // The receipt number and ID are worked out again here, right before the
                    // insert, and not taken from when the type was first picked.
                    getMax(ddlReceiptType.SelectedValue);
                    string n = "n";
                    SqlParameter[] param = new SqlParameter[21];
                    param[0] = new SqlParameter("@QueryType", "Insert");
                    param[1] = new SqlParameter("@ReceiptNoID", Convert.ToInt32(lblId.Text));
                    param[2] = new SqlParameter("@ReceiptTypeID", ddlReceiptType.SelectedValue);
                    param[3] = new SqlParameter("@ReceiptNumber", txtReceiptNo.Text);
                    param[4] = new SqlParameter("@Name", txtName.Text);
                    param[5] = new SqlParameter("@ReceivedDate", objUtil.getDateYYMMDD(txtDate.Text));
                    param[6] = new SqlParameter("@Amount", txtAmt.Text);
                    param[7] = new SqlParameter("@RecieverName", txtRcvrname.Text);
                    param[8] = new SqlParameter("@IsDeleted", n);
                    param[9] = new SqlParameter("@EntryDateTime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.f"));
                    param[10] = new SqlParameter("@PoojaDate", dt);
                    param[11] = new SqlParameter("@MobileNo", txtMobNo.Text);
                    param[12] = new SqlParameter("@Address", txtAddress.Text);
                    param[13] = new SqlParameter("@PoojaDateTo", dtto);
                    param[14] = new SqlParameter("@EMailID", txtEmailID.Text);
                    param[15] = new SqlParameter("@YearID", Convert.ToInt32(lblYear.Text));
                    param[16] = new SqlParameter("@ipAddress", objUtil.getIpAddress());
                    param[17] = new SqlParameter("@Remarks", txtRemarks.Text);
                    param[18] = new SqlParameter("@PayMode", drpPayMode.SelectedItem.Text);
                    param[19] = new SqlParameter("@Whenn", drpWhen.SelectedItem.Text);
                    param[20] = new SqlParameter("@TransactionID", txtTransaction.Text);

              

                    a = objUtil.ProcedureCall("proc_tbl_ReceiptEntry", param);
                }
                // A negative result from ProcedureCall is the failure signal; any exception above
                // shows the same message.
                if (a < 0)
                {
                    lblMsg.Text = "Receipt Entry Unsuccessful";
                }
                else
                {
                    // On success a script shows an alert and reloads the page, which starts a
                    // fresh form.
                    Response.Write("<script>alert('Receipt Entry Successfull. Confirmation SMS message will be sent to you after Verification.');window.location = 'Donate.aspx';</script>");
                }
            }
        }
        catch (Exception)
        {
            lblMsg.Text = "Receipt Entry Unsuccessful";
        }


    }


    /// <summary>
    /// Builds a receipt message from the form and posts it to an SMS gateway, with the number and
    /// message in the query string; any SystemException is swallowed, so a failed send goes
    /// unnoticed.
    /// </summary>
    protected void sendSMS(string mob, string wh)
    {
        try
        {
            string msg = "";
            // Tests lblDateOF, the raw DateOf setting, and not lblYes; a dated type names its date
            // range in the message.
            if (lblDateOF.Text.ToLower() == "y")
            {
                string dtOF = txtDateOf.Text;
                string dtTo = txtDateTo.Text;
                // For a schedule other than "Daily", the selected day is added as "on each <day>".
                if (wh != "Daily")
                {
                    msg = msg + "Received Rs " + txtAmt.Text + " On A/c of " + ddlReceiptType.SelectedItem.Text + " from " + dtOF + " to " + dtTo + " on each " + wh + " , Vide Rec. No.-" + txtReceiptNo.Text + ". EXAMPLE TEMPLE TRUST";
                }
                else
                {
                    msg = msg + "Received Rs " + txtAmt.Text + " On A/c of " + ddlReceiptType.SelectedItem.Text + " from " + dtOF + " to " + dtTo + ", Vide Rec. No.-" + txtReceiptNo.Text + ". EXAMPLE TEMPLE TRUST";
                }
            }
            else
            {
                msg = msg + "Received Rs " + txtAmt.Text + " On A/c of " + ddlReceiptType.SelectedItem.Text + " , Vide Rec. No.-" + txtReceiptNo.Text + ". EXAMPLE TEMPLE TRUST";

            }

            HttpWebRequest request = null;

            request = (HttpWebRequest)WebRequest.Create("http://sms-gateway.example/http-tokenkeyapi.php?authentic-key=YOUR_AUTH_KEY&senderid=YOUR_SENDER_ID&route=4&unicode=2&number=" + mob + "&message=" + msg + "&templateid=YOUR_TEMPLATE_ID");

            request.Method = "POST";
            Stream myRequestStream = request.GetRequestStream();
            // The request body is left empty; only the query string carries data, and both streams
            // are closed after the response arrives.
            WebResponse response = request.GetResponse();
            myRequestStream.Close(); response.Close();
        }
        catch (SystemException e2)
        {

        }
    }

    protected void txtDateTo_TextChanged(object sender, EventArgs e)
    {
        // Editing either end of the range recalculates the amount.
        calculateAmount();
    }
    protected void drpWhen_SelectedIndexChanged(object sender, EventArgs e)
    {
        calculateAmount();
    }

    /// <summary>
    /// Inserts a pending entry through Proc_RecieptEntry, without a transaction id, then hands off
    /// to Payment.aspx through Session.
    /// </summary>
    protected void btnPayNow_Click(object sender, EventArgs e)
    {
        try
        {
            EmptyMsg.Visible = false;
            lblMsg.Text = "";
            int er;
            er = checkempty();
            if (er == 1)
            {
                EmptyMsg.Visible = true;
            }
            else
            {
                string dt;
                if (txtDateOf.Text == "")
                {
                    dt = null;
                }
                else
                {
                    dt = objUtil.getDateYYMMDD(txtDateOf.Text);
                }

                string dtto;
                if (txtDateTo.Text == "")
                {
                    dtto = null;
                }
                else
                {
                    dtto = objUtil.getDateYYMMDD(txtDateTo.Text);
                }


                // This path computes the receipt number without receiptNumberLock.
                getMax(ddlReceiptType.SelectedValue);
                string n = "n";
                SqlParameter[] param = new SqlParameter[20];
                param[0] = new SqlParameter("@QueryType", "Insert");
                param[1] = new SqlParameter("@ReceiptNoID", Convert.ToInt32(lblId.Text));
                param[2] = new SqlParameter("@ReceiptTypeID", ddlReceiptType.SelectedValue);
                param[3] = new SqlParameter("@ReceiptNumber", txtReceiptNo.Text);
                param[4] = new SqlParameter("@Name", txtName.Text);
                param[5] = new SqlParameter("@ReceivedDate", objUtil.getDateYYMMDD(txtDate.Text));
                param[6] = new SqlParameter("@Amount", txtAmt.Text);
                param[7] = new SqlParameter("@RecieverName", txtRcvrname.Text);
                param[8] = new SqlParameter("@IsDeleted", n);
                param[9] = new SqlParameter("@EntryDateTime", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.f"));
                param[10] = new SqlParameter("@PoojaDate", dt);
                param[11] = new SqlParameter("@MobileNo", txtMobNo.Text);
                param[12] = new SqlParameter("@Address", txtAddress.Text);
                param[13] = new SqlParameter("@PoojaDateTo", dtto);
                param[14] = new SqlParameter("@EMailID", txtEmailID.Text);
                param[15] = new SqlParameter("@YearID", Convert.ToInt32(lblYear.Text));
                param[16] = new SqlParameter("@ipAddress", objUtil.getIpAddress());
                param[17] = new SqlParameter("@Remarks", txtRemarks.Text);
                param[18] = new SqlParameter("@PayMode", drpPayMode.SelectedItem.Text);
                param[19] = new SqlParameter("@Whenn", drpWhen.SelectedItem.Text);


                DataTable result = objUtil.ProcedureCallForSelect("Proc_RecieptEntry", param);
                // The procedure's first column of the first row is taken as the new entry's
                // generated id.
                string lastid = result.Rows[0][0].ToString();
                // Payment.aspx reads these keys to fill its form, and Failure.aspx reads
                // ReceiptNoID and RecieptForPayment to find the entry again.
                Session["amount"] = txtAmt.Text;
                Session["firstname"] = txtName.Text;
                Session["emailID"] = txtEmailID.Text;
                Session["phone"] = txtMobNo.Text;
                Session["productType"] = ddlReceiptType.SelectedItem.Text;
                Session["ReceiptNoID"] = lblId.Text;
                Session["RecieptForPayment"] = txtReceiptNo.Text;
                Session["AutoGenerateID"] = lastid;
                // Redirect ends the response by throwing ThreadAbortException, so the catch below
                // runs and sets the message, but that response is already ended.
                Response.Redirect("Payment.aspx");
                
            }
        }
        catch(Exception ex)
        {
            lblMsg.Text = "Receipt Entry Unsuccessful";
        }
    }
}
