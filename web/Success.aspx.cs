/*
 * Completes a payment on page load: reads the transaction id from session state and shows the
 * receipt number taken from it. It copies the pending receipt row from RecieptEntryTemp into
 * RecieptEntry, then loads that receipt's details into labels. sendSMS builds a receipt text
 * message from those labels, so the labels must be filled first, and posts it to an HTTP SMS
 * gateway.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Success : System.Web.UI.Page
{
    private MideVia.classes.DBFunction db = new MideVia.classes.DBFunction();
    IOC.Util objutil = new IOC.Util();

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // If "txnid" is missing from session, ToString throws and the catch shows the
            // not-found message.
            string txnid = Session["txnid"].ToString();
            lblTranID.Text = "Transaction with ID " + txnid + " has been successfully completed.";
            // The receipt number is everything after the first 11 characters, e.g.
            // "ABCDEFGHIJK123" gives "123"; a shorter id throws and is caught below.
            lblRecieptNo.Text = txnid.ToString().Substring(11, txnid.Length - 11);
            string RecieptEntryID = Convert.ToString(Session["AutoGenerateID"]);
            long recieptEntryNo;
            // Convert.ToString turns a missing session value into an empty string, which fails
            // TryParse and skips the copy.
            if (long.TryParse(RecieptEntryID, out recieptEntryNo))
            {
                db.insertQuery("INSERT INTO RecieptEntry(ReceiptNoID,ReceiptTypeID,ReceiptNumber,Name,ReceivedDate,Amount,RecieverName,IsDeleted,EntryDateTime,PoojaDate,MobileNo,Address,PoojaDateTo,EMailID,YearID,remarks,paymode,whenn) SELECT ReceiptNoID,ReceiptTypeID,ReceiptNumber,Name,ReceivedDate,Amount,RecieverName,IsDeleted,EntryDateTime,PoojaDate,MobileNo,Address,PoojaDateTo,EMailID,YearID,remarks,paymode,whenn FROM RecieptEntryTemp WHERE AutoGenerateID = " + recieptEntryNo);
                // Removing the id makes a reload of the page fail the parse above, so the temp row
                // is not copied twice.
                Session.Remove("AutoGenerateID");
            }

            long recieptNo;
            if (long.TryParse(lblRecieptNo.Text, out recieptNo))
            {
                DataTable dt1 = objutil.Select("SELECT   MobileNo,whenn,amount,PoojaDate,PoojaDateTo, DateOf,dbo.ReceiptMaster.RecieptType FROM         dbo.ReceiptMaster INNER JOIN                       dbo.RecieptEntry ON dbo.ReceiptMaster.RecieptID = dbo.RecieptEntry.ReceiptTypeID where ReceiptNoID=" + recieptNo);
                // Only the first matching row is shown; with no rows the labels keep their
                // previous text.
                if (dt1 != null && dt1.Rows.Count > 0)
                {
                    lblMobileNo.Text = dt1.Rows[0]["mobileno"].ToString();
                    lblWhenn.Text = dt1.Rows[0]["whenn"].ToString();
                    lblAmount.Text = dt1.Rows[0]["amount"].ToString();
                    lblRecType.Text = dt1.Rows[0]["RecieptType"].ToString();
                    txtDateOf.Text = dt1.Rows[0]["PoojaDate"].ToString();
                    txtDateTo.Text = dt1.Rows[0]["PoojaDateTo"].ToString();
                    lblDateOF.Text = dt1.Rows[0]["DateOf"].ToString();
                }
            }
        }
        catch (Exception ex)
        {
            lblMsg.Text = "Transaction details not found";
        }
    }


    protected void sendSMS(string mob, string wh)
    {
        try
        {
            string message = "";
            // A DateOf of "y" in any letter case adds the pooja date range to the message.
            if (lblDateOF.Text.ToLower() == "y")
            {
                string fromDate = txtDateOf.Text;
                string toDate = txtDateTo.Text;
                // For any value other than "Daily", the weekday or period is named, e.g. "on each
                // Monday".
                if (wh != "Daily")
                {
                    message = message + "Received Rs " + lblAmount.Text + " On A/c of " + lblRecType.Text + " from " + fromDate + " to " + toDate + " on each " + wh + " , Vide Rec. No.-" + lblRecieptNo.Text + ". THE EXAMPLE TEMPLE TRUST";

                }
                else
                {
                    message = message + "Received Rs " + lblAmount.Text + " On A/c of " + lblRecType.Text + " from " + fromDate + " to " + toDate + ", Vide Rec. No.-" + lblRecieptNo.Text + ". THE EXAMPLE TEMPLE TRUST";

                }
            }
            else
            {
                message = message + "Received Rs " + lblAmount.Text + " On A/c of " + lblRecType.Text + " , Vide Rec. No.-" + lblRecieptNo.Text + ". THE EXAMPLE TEMPLE TRUST";
            }



            HttpWebRequest webRequest = null;


            // The number and message go into the query string as plain concatenated text.
            webRequest = (HttpWebRequest)WebRequest.Create("http://sms-gateway.example/http-tokenkeyapi.php?authentic-key=YOUR_API_KEY&senderid=YOUR_SENDER_ID&route=4&unicode=2&number=" + mob + "&message=" + message + "&templateid=YOUR_TEMPLATE_ID");


            webRequest.Method = "POST";

            // Opening and closing the request stream sends the POST with an empty body.
            webRequest.GetRequestStream().Close();

            // The response is closed unread, and any SystemException ends the method silently.
            webRequest.GetResponse().Close();

        }
        catch (SystemException ex)
        {

        }


    }
}
