/*
 * Matches the trimmed user name and the encrypted typed password against UserTable with a
 * parameterized query; on a match it copies the row's fields into Session and sends the browser to
 * Dashboard.aspx.
 */
using System;
using System.Data;
using System.Data.SqlClient;

//the sign-in page that every admin page sends a visitor to; sets the Session values they read
public partial class AdminLogin_SignIN : System.Web.UI.Page
{
    protected void btnSignIn_Click(object sender, EventArgs e)
    {
        SqlCommand cmd = new SqlCommand("Select ID, Name, UserName, UserType from UserTable where UserName=@UserName and Password=@Password");
        cmd.Parameters.AddWithValue("@UserName", txtUserName.Text.Trim());
        // The stored Password column must hold the output of this same Encrypt call, since only
        // encrypted values are compared; the password, unlike the user name, is not trimmed.
        cmd.Parameters.AddWithValue("@Password", EncryptionHelper.EncryptionHelper.Encrypt(txtPassword.Text));
        DataTable dt = IOC.Util.Fill(cmd);
        // With no match, nothing is written to Session.
        if (dt.Rows.Count == 0)
        {
            lblMsg.Text = "Wrong user name or password";
            return;
        }
        // If several rows match, only the first is used.
        DataRow user = dt.Rows[0];
        Session["UserID"] = user["ID"].ToString();
        Session["ID"] = user["ID"].ToString();
        Session["DocID"] = user["ID"].ToString();
        Session["UserName"] = user["UserName"].ToString();
        Session["Name"] = user["Name"].ToString();
        Session["UserType"] = user["UserType"].ToString();
        Session["date"] = DateTime.Today.ToString("yyyy-MM-dd");
        Response.Redirect("Dashboard.aspx");
    }
}
