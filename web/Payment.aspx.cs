/*
 * Takes the donation values that Donate.aspx left in Session and prepares a payment request from
 * them. Page_Load fills the form and makes a transaction id; btnPayNow_Click computes a SHA-512
 * hash over the fields, gathers the request fields in a Hashtable and records the transaction id
 * in Session.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Text;
using System.Security.Cryptography;
using IOC;
using MideVia.handlers;
using System.Data;
using MideVia.classes;
using System.Data.SqlClient;

public partial class Payment : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (!IsPostBack)
            {
                // A missing Session key throws, and the catch sends the visitor back to
                // Donate.aspx.
                txtAmount.Text = Session["amount"].ToString();
                Random ran = new Random();
                // Next's upper bound is exclusive, so the number is 1000–1999; with ReceiptNoID 42
                // the id could be "Reciept153442".
                txnid.Value = Convert.ToString(ran.Next(1000, 2000));
                txnid.Value = "Reciept" + txnid.Value.ToString() + Session["ReceiptNoID"].ToString();
                
                txtAmount.Text = Session["amount"].ToString();
                txtName.Text = Session["firstname"].ToString();
                txtMailID.Text = Session["emailID"].ToString();
                txtMobNumber.Text = Session["phone"].ToString();
                txtReciept.Text = Session["productType"].ToString();
            }
        }
        catch (Exception ex)
        {
            Response.Redirect("Donate.aspx");
        }
     
    }

    protected void btnPayNow_Click(object sender, EventArgs e)
    {
        try
        {
            // The amount goes into the hash through double's default formatting, so 501.00 appears
            // as "501", the same value that goes into the amount field.
            double cost = Convert.ToDouble(txtAmount.Text);

            // Fields are joined with '|' in a fixed order: key, txnid, amount, productinfo,
            // firstname, email, five udf values of "1", five empty fields, then salt; any change
            // in order or value gives a different hash.
            var hash_data = key.Value.ToString() + '|' + txnid.Value.ToString() + '|' + cost + '|' + txtReciept.Text + '|' + txtName.Text + '|' + txtMailID.Text + '|' + "1" + '|' + "1" + '|' + "1" + '|' + "1" + '|' + "1" + '|' + '|' + '|' + '|' + '|' + '|' + salt.Value.ToString();
            byte[] data = Encoding.UTF8.GetBytes(hash_data);
            SHA512Managed sha512 = new SHA512Managed();
            string hashvalue = "";
            byte[] b = sha512.ComputeHash(data); // computing hash
            foreach (byte h in b)
            {
                // Each byte becomes two lowercase hex digits, so the 64-byte digest gives 128
                // characters.
                hashvalue += String.Format("{0:x2}", h);
            }
            hash.Value = hashvalue.ToLower();

            Hashtable data1 = new Hashtable(); // adding values in gash table for data post
            data1.Add("hash", hash.Value);
            data1.Add("txnid", txnid.Value.ToString());
            data1.Add("key", key.Value.ToString());
            data1.Add("amount", cost);
            data1.Add("firstname", txtName.Text);
            data1.Add("email", txtMailID.Text);
            data1.Add("phone", txtMobNumber.Text);
            data1.Add("productinfo", txtReciept.Text);
            data1.Add("udf1", "1");
            data1.Add("udf2", "1");
            data1.Add("udf3", "1");
            data1.Add("udf4", "1");
            data1.Add("udf5", "1");
            data1.Add("surl",  "https://temple-donations.example/Success.aspx?txnid=" + txnid.Value);
            data1.Add("furl",  "https://temple-donations.example/Failure.aspx?txnid=" + txnid.Value);
            Session["txnid"] = txnid.Value;
            // Any exception in this handler is swallowed, and the page stays as it was with no
            // message.
            Response.Redirect("Success.aspx");
        }
        catch
        {
        }
    }

    /// <summary>
    /// Builds an HTML form with one hidden input per Hashtable entry, followed by a script that
    /// submits it when loaded. Hashtable order is not defined, so the inputs may come out in any
    /// order. Values are inserted without encoding.
    /// </summary>
    private string PreparePostForm(string url, Hashtable data)      // post form
    {

        string FormID = "PostForm";
        StringBuilder strForm = new StringBuilder();
        strForm.Append("<form id=\"" + FormID + "\" name=\"" +
                       FormID + "\" action=\"" + url +
                       "\" method=\"Post\">");

        foreach (System.Collections.DictionaryEntry key in data)
        {

            strForm.Append("<input type=\"hidden\" name=\"" + key.Key +
                           "\" value=\"" + key.Value + "\">");
        }
        strForm.Append("</form>");
        StringBuilder strScript = new StringBuilder();
        strScript.Append("<script language='javascript'>");
        strScript.Append("var v" + FormID + " = document." +
                         FormID + ";");
        strScript.Append("v" + FormID + ".submit();");
        strScript.Append("</script>");
        return strForm.ToString() + strScript.ToString();
    }

}
