/*
 * Shows one receipt to a signed-in user by looking up ReceiptView with the three query string
 * values and copying the matching row's columns into labels.
 */
using System;
using System.Data;
using System.Data.SqlClient;

//the receipt that RecieptEntry's Print opens: ch is its type, ch1 its ReceiptNoID, ch2 its ReceiptNumber
public partial class AllReport : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing or empty UserName sends the visitor to sign in; the return stops the lookup
        // from running after the redirect.
        if (Session["UserName"] == null || Session["UserName"].ToString() == "")
        {
            Response.Redirect("AdminLogin/SignIN.aspx");
            return;
        }
        SqlCommand cmd = new SqlCommand("Select ReceiptNumber, RecDate, Name, RecieptType, Amount, PayMode, Remarks, FooterText from ReceiptView where ReceiptTypeID=@ch and ReceiptNoID=@ch1 and ReceiptNumber=@ch2");
        // A missing query key is sent as an empty string rather than null.
        cmd.Parameters.AddWithValue("@ch", Request.QueryString["ch"] ?? "");
        cmd.Parameters.AddWithValue("@ch1", Request.QueryString["ch1"] ?? "");
        cmd.Parameters.AddWithValue("@ch2", Request.QueryString["ch2"] ?? "");
        DataTable dt = IOC.Util.Fill(cmd);
        // With no matching row, the labels keep whatever text the page markup gives them.
        if (dt.Rows.Count > 0)
        {
            DataRow dr = dt.Rows[0];
            lblReceiptNumber.Text = dr["ReceiptNumber"].ToString();
            lblDate.Text = dr["RecDate"].ToString();
            lblName.Text = dr["Name"].ToString();
            lblType.Text = dr["RecieptType"].ToString();
            lblAmount.Text = dr["Amount"].ToString();
            lblPayMode.Text = dr["PayMode"].ToString();
            lblRemarks.Text = dr["Remarks"].ToString();
            lblFooter.Text = dr["FooterText"].ToString();
        }
    }
}
