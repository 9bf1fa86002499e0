using System;
using EvreTix.BLL;

/// <summary>
/// 试卷管理: the papers, each linking to its questions.
/// </summary>
public partial class manage_Question_Papers_System_Manage : CompressViewState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        EvreTix.Common.function.AccessRule();
        B_Admin badmin = new B_Admin();
        badmin.CheckIsLogin();
        B_Papers_System bps = new B_Papers_System();
        this.rptPapers.DataSource = bps.GetSelect_All();
        this.rptPapers.DataBind();
    }
}
