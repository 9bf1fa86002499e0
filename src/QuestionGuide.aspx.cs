/*
 * Runs the shared access rule and the administrator login check on each load and does nothing
 * else.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.BLL;

public partial class manage_Question_QuestionGuide : CompressViewState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        EvreTix.Common.function.AccessRule();
        B_Admin badmin = new B_Admin();
        badmin.CheckIsLogin();
    }
}
