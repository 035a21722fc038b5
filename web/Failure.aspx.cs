/*
 * Shows a failed payment's transaction id from the query string and marks the matching
 * RecieptEntry row as failed. It uses the receipt number and ID that Donate's btnPayNow_Click left
 * in Session; if either key is missing, the page throws.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MideVia.classes;
using System.Data.SqlClient;

public partial class Failure : System.Web.UI.Page
{
    DBFunction db = new DBFunction();
    protected void Page_Load(object sender, EventArgs e)
    {
        lblTranID.Text = "Transaction with ID :- "+ HttpUtility.HtmlEncode(Request.QueryString["txnid"].ToString()) +" has been failed.";

        string receiptNumber = Session["RecieptForPayment"].ToString();
        string receiptNoId = Session["ReceiptNoID"].ToString();
        // Single quotes in txnid are doubled so the value stays inside the N'...' literal.
        db.insertQuery("Update RecieptEntry SET TransactionID=N'" + Request.QueryString["txnid"].ToString().Replace("'", "''") + "',TStatus='Failed',IsDeleted='n' where ReceiptNoID=" + receiptNoId + " and ReceiptNumber=" + receiptNumber);
    }
}
