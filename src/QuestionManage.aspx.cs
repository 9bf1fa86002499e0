/*
 * Lists questions in a paged grid, either all of them or only those of one paper when the query
 * string carries paper_id, and lets an administrator edit or delete them. Page_Load checks access
 * and login on every request but binds only on the first load, because the delete, page-size and
 * page drop-down handlers call RepNodeBind themselves after they act. RepNodeBind works out the
 * page number and page size from ViewState, the posted form or the query string, then builds the
 * pager links, the page drop-down and the totals. Each data row then fills its type, class,
 * knowledge and difficulty labels in gvCard_RowDataBound by looking up its own question again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Model;

public partial class manage_Question_QuestionManage : CompressViewState
{
    /// <summary>
    /// Business-layer helpers; several methods replace them with fresh instances before use, but
    /// gvCard_RowCommand uses bq as it stands.
    /// </summary>
    protected B_Questions bq = new B_Questions();
    protected B_Questions_Class bqc = new B_Questions_Class();
    protected B_Questions_Knowledge bqk = new B_Questions_Knowledge();

    protected void Page_Load(object sender, EventArgs e)
    {
        function.AccessRule();
        B_Admin badmin = new B_Admin();
        badmin.CheckIsLogin();
        if (!IsPostBack)
        {
            RepNodeBind();
        }
    }

    /// <summary>
    /// Loads the question list, wraps it in a PagedDataSource, clamps the page number into range,
    /// binds gvCard and then rebuilds every pager control from the clamped values.
    /// </summary>
    private void RepNodeBind()
    {
        int CurrentPage;
        // The page number comes from the posted drop-down on postback and from the query string
        // when a pager link is followed; a missing or unreadable value goes through CLng and then
        // falls back to page 1 below. A new page size starts again at page 1.
        if (ViewState["page"] != null)
        {
            // ViewState is checked first, so a page-size change, which sets it to "1", wins over
            // the page posted in the drop-down.
            CurrentPage = DataConverter.CLng(ViewState["page"].ToString());
        }
        else if (Request.Form["DropDownList1"] != null)
        {
            CurrentPage = DataConverter.CLng(Request.Form["DropDownList1"]);
        }
        else
        {
            CurrentPage = DataConverter.CLng(Request.QueryString["CurrentPage"]);
        }
        int PageIndex = CurrentPage;
        //当前页数
        if (PageIndex <= 0)
        {
            PageIndex = 1;
        }
        //默认当前页为1
        bq = new B_Questions();           
        List<M_Questions> lstCart;
        // An empty paper_id is treated like a missing one, so all questions are shown.
        if (Request.QueryString["paper_id"] != null && Request.QueryString["paper_id"] != "")
        {
            int pid = DataConverter.CLng(Request.QueryString["paper_id"]);
            lstCart = bq.GetSelectByPId(pid);

            B_Papers_System bps = new B_Papers_System();
            M_Papers_System mps = new M_Papers_System();
            mps.Id = pid;
            M_Papers_System pmodel = bps.GetSelectByM_Ps(mps);
            // The paper label is only shown when the paper is found with a positive Id.
            if (pmodel != null && pmodel.Id > 0)
            {
                lblPaper.Visible = true;
                lblPaper.Text = "<font color='red'>所属试卷:" + pmodel.P_name + "</font> &nbsp;   <a href='Papers_System_Manage.aspx'>返回</a>";
            }
        }
        else
        {
            lstCart = bq.SelectQuestions();
            lblPaper.Visible = false;
        }
        PagedDataSource pg = new PagedDataSource();
        pg.DataSource = lstCart;
        // An empty or null list hides the grid and shows the nocontent block instead.
        if (lstCart != null && lstCart.Count > 0)
        {
            nocontent.Style["display"] = "none";
            gvCard.Visible = true;
        }
        else
        {
            nocontent.Style["display"] = "";
            gvCard.Visible = false;
        }
        if (Request.QueryString["txtPage"] != null && Request.QueryString["txtPage"] != "")
        {
            pg.PageSize = Convert.ToInt32(Request.QueryString["txtPage"]);
        }
        // The posted page size is read after the query-string one, so on a postback it overrides
        // the value carried in the link; with neither, PagedDataSource keeps its default of 10.
        if (Request.Form["txtPage"] != null && Request.Form["txtPage"] != "")
        {
            pg.PageSize = Convert.ToInt32(Request.Form["txtPage"]);
        }
        //设置分页    
        pg.AllowPaging = true;
        // Example: PageIndex 3 becomes CurrentPageIndex 2.
        pg.CurrentPageIndex = PageIndex - 1;  //datagrid的PageIndex是从0开始，对其操作应该-1
        gvCard.PageSize = pg.PageSize;
        if (lstCart != null)
        {
            // When one page holds every row, the page is forced to 1; for example, 8 rows with a
            // page size of 10 always show page 1 whatever page was asked for.
            if (pg.PageSize >= lstCart.Count)
            {
                pg.CurrentPageIndex = 0;
                PageIndex = 1;
            }
            else if (PageIndex > pg.PageCount)
            {
                // A page past the data, such as the last page once its rows are deleted, becomes the last page.
                pg.CurrentPageIndex = pg.PageCount - 1;
                // Example: 25 rows at 10 per page give PageCount 3, so a request for page 5
                // becomes index 2 and PageIndex 3.
                PageIndex = pg.PageCount;
            }
        }

        gvCard.DataSource = pg;
        gvCard.DataBind();
        if (lstCart != null && lstCart.Count > 0)
        {
            this.Allnum.Text = lstCart.Count.ToString();
        }
        else
        {
            Allnum.Text = "0";
        }
        int totalPages = pg.PageCount;
        //总计页数
        //以当前页为起始位置，，取得前一页和后一页的index
        int previouspage = PageIndex - 1;
        int nextpage = PageIndex + 1;
        int Endpage = totalPages;
        // On the last page, next points at the last page itself and the next link is disabled; for
        // example, PageIndex 3 of 3 gives nextpage 3.
        if (totalPages <= PageIndex)
        {
            nextpage = totalPages;
            Downpage.Enabled = false;
        }
        else
        {
            Downpage.Enabled = true;
        }

        // On page 1, previous becomes 0, which RepNodeBind maps back to page 1 through the rule
        // that any value of 0 or less means page 1.
        if (previouspage <= 0)
        {
            previouspage = 0;
            Prevpage.Enabled = false;
        }
        else
        {
            Prevpage.Enabled = true;
        }
        this.txtPage.Text = pg.PageSize.ToString();
        string typeParam = HttpUtility.UrlEncode(Request.QueryString["type"]);
        string paperParam = HttpUtility.UrlEncode(Request.QueryString["paper_id"]);
        // The page size, type and paper are carried in each pager link, so following a link keeps
        // the chosen page size and paper. The type and paper are URL-encoded because they are
        // copied straight from the request.
        string pageLink = "<a href=?txtPage=" + txtPage.Text + "&type=" + typeParam + "&paper_id=" + paperParam + "&Currentpage=";
        // The first-page link also passes 0 and relies on the same mapping of 0 to page 1.
        this.Toppage.Text = pageLink + "0>首页</a>";
        this.Prevpage.Text = pageLink + previouspage + ">上一页</a>";
        this.Downpage.Text = pageLink + nextpage + ">下一页</a>";
        this.Endpage.Text = pageLink + Endpage + ">尾页</a>";
        this.PageCount.Text = totalPages.ToString();
        this.Nowpage.Text = PageIndex.ToString();
        // The drop-down is rebuilt on every bind with one entry per page, 1 to totalPages, and
        // then selects the clamped current page.
        this.DropDownList1.Items.Clear();
        for (int i = 1; i <= totalPages; i++)
        {
            this.DropDownList1.Items.Add(i.ToString());
        }
        this.DropDownList1.SelectedValue = Nowpage.Text;
    }

    //全选,反选
    protected void CheckSelectAll_CheckedChanged(object sender, EventArgs e)
    {
        // Sets every row's chkSel box to match the select-all box, so unchecking it clears all
        // rows.
        for (int i = 0; i < gvCard.Rows.Count; i++)
        {
            CheckBox rblSelect = (CheckBox)gvCard.Rows[i].FindControl("chkSel");
            if (CheckSelectAll.Checked)
            {
                rblSelect.Checked = true;
            }
            else
            {
                rblSelect.Checked = false;
            }
        }
    }
    //点击删除按钮,删除一行或多行
    protected void BtnDelete_Click(object sender, EventArgs e)
    {
        // Deletes each checked row by the id in its hfId field; on the first failed delete it
        // shows an error and stops, and rows deleted before that stay deleted. The grid is rebound
        // afterwards, so the page is clamped again if it has become empty.
        bq = new B_Questions();
        int id = 0;
        for (int i = 0; i < this.gvCard.Rows.Count; i++)
        {
            CheckBox cbk = (CheckBox)gvCard.Rows[i].FindControl("chkSel");
            
            if (cbk.Checked == true)
            {                    
                id = DataConverter.CLng((gvCard.Rows[i].FindControl("hfId") as HiddenField).Value);
                

                bool flag = bq.DeleteByGroupID(id);
                if (flag == false)
                {
                    function.WriteErrMsg("删除失败!");
                    break;
                }

            }
        }
        RepNodeBind();
    }
    protected void gvCard_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows are skipped; each data row looks its question up again by
        // the id in hfId.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            HiddenField hf = e.Row.FindControl("hfId") as HiddenField;
            int id = DataConverter.CLng(hf.Value);
            Label lblDiff = e.Row.FindControl("lblDiff") as Label;
            Label lblClass = e.Row.FindControl("lblClass") as Label;
            Label lblType = e.Row.FindControl("lblType") as Label;
            Label lblKnow = e.Row.FindControl("lblKnow") as Label;

            bq = new B_Questions();
            M_Questions mcard = bq.GetSelect(id);
            // Rows whose question is missing or has empty content keep the labels the template
            // gives them.
            if (mcard != null && mcard.p_Content != "")
            {
                B_Questions_Type bqt = new B_Questions_Type();
                M_Questions_Type mqt = bqt.GetSelectById(mcard.p_Type);
                if (mqt != null && mqt.T_Id > 0)
                {
                    lblType.Text = mqt.T_Name;
                }

                bqc = new B_Questions_Class();
                M_Questions_Class mcl = bqc.GetSelect(mcard.p_Class);
                if (mcl != null && mcl.C_id > 0)
                {
                    lblClass.Text = mcl.C_ClassName;
                }
                lblKnow.Text = GetKnow(mcard.p_Knowledge);

                HyperLink lbtContent = e.Row.FindControl("lbTitle") as HyperLink;
                // The title link opens the view page for this question's id.
                lbtContent.NavigateUrl = "QuestionsView.aspx?p_Id=" + id;
                lbtContent.Attributes.Add("title", "双击查看信息");

                lblDiff.Text = GetDiff(mcard.p_Difficulty);
            }
        }
    }
    /// <summary>
    /// Returns the knowledge name, or an empty string when no record with a positive K_id is found.
    /// </summary>
    private string GetKnow(int kid)
    {
        bqk = new B_Questions_Knowledge();
        M_Questions_Knowledge mqk = bqk.GetSelectById(kid);
        if (mqk != null && mqk.K_id > 0)
        {
            return mqk.K_name;
        }
        else
        {
            return "";
        }
    }
    /// <summary>
    /// The value stored here is read first by RepNodeBind, ahead of the posted drop-down.
    /// </summary>
    protected void txtPage_TextChanged(object sender, EventArgs e)
    {
        // A new page size starts at page 1; the page drop-down, which posts back here too, keeps its page.
        this.ViewState["page"] = sender == txtPage ? "1" : null;
        RepNodeBind();
    }
    protected void gvCard_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName.Equals("Upd"))
        {
            // Upd opens the edit page with the row's command argument as p_id.
            Response.Redirect("AddQuestion.aspx?Operation=Edit&p_id=" + e.CommandArgument.ToString());
        }
        if (e.CommandName.Equals("Del"))
        {
            int id = DataConverter.CLng(e.CommandArgument.ToString());
            // Del deletes through the shared bq field, writes an alert script and then a script
            // that reloads QuestionManage.aspx with no query string, so the paper filter, page and
            // page size are reset.
            bool flag = bq.DeleteByGroupID(id);
            if (flag == true)
            {
                Response.Write("<script>alert('删除成功!');</script>");
            }
            else
            {
                Response.Write("<script>alert('删除失败!');</script>");
            }
            Response.Write("<script>location.href='QuestionManage.aspx';</script>");
        }

    }
    //难易程度
    private string GetDiff(int difficulty)
    {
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
    /// Text longer than 50 characters is cut to its first 40 plus "..."; for example, a
    /// 60-character string becomes 43 characters, while text of 41 to 50 characters is returned
    /// whole.
    /// </summary>
    private string GetCon(string con)
    {
        if (con.Length > 50)
        {
            return con.Substring(0, 40) + "...";
        }
        return con;

    }
}
