using System;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using EvreTix.Common;

namespace EvreTix.BLL
{
    /// <summary>
    /// 管理员: sign-in through the ManageState cookie, which holds the name (LoginName, Base64) and
    /// Token, a hash of the name and the stored password hash.
    /// </summary>
    public class B_Admin
    {
        /// <summary>
        /// SHA-256 of the text, in lower-case hex, as Admin.AdminPassword holds passwords.
        /// </summary>
        private static string Hash(string text)
        {
            byte[] bytes = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(text));
            return BitConverter.ToString(bytes).Replace("-", "").ToLower();
        }

        /// <summary>
        /// Sets the sign-in cookie when the name and password match an administrator.
        /// </summary>
        public bool Login(string name, string password)
        {
            string hash = Hash(password);
            if (SqlHelper.ExecuteInt("SELECT COUNT(*) FROM Admin WHERE AdminName = ? AND AdminPassword = ?", name, hash) == 0)
            {
                return false;
            }
            HttpCookie cookie = new HttpCookie("ManageState");
            cookie.HttpOnly = true;
            cookie["LoginName"] = StringHelper.Base64StringEncode(name);
            cookie["Token"] = Hash(name + hash);
            HttpContext.Current.Response.Cookies.Add(cookie);
            return true;
        }

        /// <summary>
        /// Sends a visitor whose cookie names no administrator to the sign-in page.
        /// </summary>
        public void CheckIsLogin()
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies["ManageState"];
            if (cookie != null && cookie["LoginName"] != null)
            {
                string name = StringHelper.Base64StringDecode(cookie["LoginName"]);
                DataTable dt = SqlHelper.ExecuteTable("SELECT AdminPassword FROM Admin WHERE AdminName = ?", name);
                if (dt.Rows.Count > 0 && Hash(name + dt.Rows[0][0]) == cookie["Token"])
                {
                    return;
                }
            }
            HttpContext.Current.Response.Redirect("~/Login.aspx");
        }
    }
}
