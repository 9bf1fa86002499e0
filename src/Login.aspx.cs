/*
 * The sign-in page. It checks the address rule on each load and signs in through B_Admin.
 */
using System;
using System.Web.UI;
using EvreTix.BLL;

/// <summary>
/// 管理员登录
/// </summary>
public partial class manage_Question_Login : CompressViewState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        EvreTix.Common.function.AccessRule();
    }

    protected void btnLogin_Click(object sender, EventArgs e)
    {
        B_Admin badmin = new B_Admin();
        if (badmin.Login(this.txtName.Text.Trim(), this.txtPassword.Text))
        {
            Response.Redirect("QuestionGuide.aspx");
        }
        // Response.Redirect ends the response by default, so this line is reached only when
        // sign-in fails.
        this.lblMsg.Text = "用户名或密码错误!";
    }
}
