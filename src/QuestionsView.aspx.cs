/*
 * Shows one question read-only, looked up by the p_Id query-string value, with buttons to edit it,
 * go back to the list or add another. Page_Load turns the stored category, type, knowledge-point
 * and paper ids into display names through their own lookups. When a category, type or paper
 * lookup finds nothing, that control keeps its markup text. The question id is kept in hfId so the
 * edit button can build the AddQuestion.aspx edit link on postback.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Model;
/// <summary>
/// 试题管理 浏览
/// </summary>
public partial class manage_Question_QuestionsView : CompressViewState
{
    B_Admin badmin = new B_Admin();
    B_Questions bq;
    B_Papers_System bps;
    B_Questions_Knowledge bqk;

    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        //验证管理员是否登陆
        badmin.CheckIsLogin();
        //取得试题信息ID
        if (Request.QueryString["p_Id"] != null && Request.QueryString["p_Id"] != "")
        {
            // A non-numeric or non-positive id leaves every field at its markup default.
            int _pid = DataConverter.CLng(Request.QueryString["p_Id"]);
            if (_pid > 0)
            {
                bq = new B_Questions();
                M_Questions mq = bq.GetSelect(_pid);
                if (mq != null && mq.p_id > 0)
                {
                    this.txtP_title.Text = mq.p_title;
                    this.txtP_Content.Text = mq.p_Content;
                    B_Questions_Class bc = new B_Questions_Class();
                    M_Questions_Class mc = bc.GetSelect(mq.p_Class);
                    if (mc != null && mc.C_id > 0)
                    {
                        this.txtC_Class.Text = mc.C_ClassName;
                    }

                    B_Questions_Type bqt = new B_Questions_Type();
                    M_Questions_Type mqt = bqt.GetSelectById(mq.p_Type);
                    if (mqt != null && mqt.T_Id > 0)
                    {
                        this.ddlType.Text = mqt.T_Name;
                    }
                    this.rblDiff.Text = GetDiff(mq.p_Difficulty);
                    this.txtAn.Text = mq.p_Answer;
                    this.txtKnowledge.Text = GetKnow(mq.p_Knowledge);
                    this.hfId.Value = mq.p_id.ToString();
                    bps = new B_Papers_System();
                    // The paper lookup passes a model with only Id set; AddQuestion uses the same
                    // GetSelectByM_Ps lookup with name and type for its duplicate check.
                    M_Papers_System mps = new M_Papers_System();
                    mps.Id = mq.Paper_Id;
                    M_Papers_System pmodel = bps.GetSelectByM_Ps(mps);
                    if (pmodel != null && pmodel.Id > 0)
                    {
                        this.lblPaper.Text = pmodel.P_name;
                    }
                }
            }
        }

    }
    /// <summary>
    /// 获取知识点
    /// </summary>
    /// <param name="kid">知识点ID</param>
    /// <returns></returns>
    private string GetKnow(int kid)
    {
        bqk = new B_Questions_Knowledge();
        M_Questions_Knowledge mq = bqk.GetSelectById(kid);
        // An empty string is returned when no knowledge point is found or its K_id is not
        // positive, which blanks txtKnowledge.
        if (mq != null && mq.K_id > 0)
        {
            return mq.K_name;
        }
        return "";
    }
    /// <summary>
    /// 获取难度类别
    /// </summary>
    /// <param name="difficulty">难度ID</param>
    /// <returns>返回难度类别</returns>
    private string GetDiff(int difficulty)
    {
        // Maps difficulty 1 to 5 onto fixed labels; any other value, such as 0 or 6, gives an
        // empty string.
        if (difficulty == 1)
        {
            return "基础";
        }
        else if (difficulty == 2)
        {
            return "容易";
        }
        else if (difficulty == 3)
        {
            return "中等";
        }
        else if (difficulty == 4)
        {
            return "偏难";
        }
        else if (difficulty == 5)
        {
            return "极难";
        }
        return "";
    }

    /// <summary>
    /// 修改按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void EBtnSubmit_Click(object sender, EventArgs e)
    {
        //获取修改的试题ID
        int _pid = DataConverter.CLng(this.hfId.Value);
        // The id comes from hfId, filled on load, rather than from the query string, and opens the
        // form in edit mode for it.
        Response.Redirect("AddQuestion.aspx?Operation=Edit&p_Id=" + _pid);
    }
    /// <summary>
    /// 返回按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void BtnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("QuestionManage.aspx");
    }
    /// <summary>
    /// 继续添加按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ABtnSubmit_Click(object sender, EventArgs e)
    {
        // Opens the form in add mode with no p_Id, so it starts empty.
        Response.Redirect("AddQuestion.aspx?Operation=Add");
    }
}
