/*
 * Serves an admin form that either creates a question or edits an existing one, depending on the
 * p_Id and Operation query-string values. On first load, Page_Load fills the type list, paper
 * list, category tree and knowledge-point list. When p_Id is positive, it then copies the stored
 * question into the controls and keeps it in ViewState under "mq". EBtnSubmit_Click reads the
 * controls back into a question model, then updates or inserts it and sends the browser to
 * QuestionsView.aspx on success. Choosing a tree node fills the hidden field hfC_ClassId and
 * reloads the knowledge list, and the two add buttons toggle inline text boxes that create a new
 * type or paper and rebind the matching list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Model;

public partial class manage_Question_AddQuestion : CompressViewState
{
    /// <summary>
    /// These business-object fields are assigned inside each method before use, because a new page
    /// instance handles every request and the fields keep nothing between postbacks.
    /// </summary>
    B_Questions bq;
    B_Papers_System bps;
    B_Questions_Knowledge bqk;
    protected void Page_Load(object sender, EventArgs e)
    {
        // The access rule and login check run on every request, postbacks included, before any
        // control is touched.
        EvreTix.Common.function.AccessRule();
        EvreTix.BLL.B_Admin badmin = new EvreTix.BLL.B_Admin();
        badmin.CheckIsLogin();
        //判断是修改还是添加
        if (!IsPostBack)
        {
            // All lists must be bound before a stored question is copied in, because selecting a
            // value in ddlType, ddPaper or the tree only works against items that already exist.
            BindType();
            BindPaper();
            CreateTreeView();
            // No tree node is selected yet at this point, so this first call loads knowledge
            // points for class id 0.
            GetKnowList();        //加载知识点

            // The empty-value entry is inserted after BindPaper so it sits at index 0 and is the
            // default; btnAddPaper_Click depends on it staying first when it clears the list from
            // index 1.
            this.ddPaper.Items.Insert(0, new ListItem("不属于任何试卷", ""));
            // The tree and both add text boxes start hidden; btnSelect_Click, btnAddType_Click and
            // btnAddPaper_Click each toggle one of them.
            this.tvClass.Visible = false;
            this.txtAddType.Visible = false;
            this.txtAddPaper.Visible = false;
            if (Request.QueryString["p_Id"] != null && Request.QueryString["p_Id"] != "")
            {
                int _pid = DataConverter.CLng(Request.QueryString["p_Id"]);
                if (_pid > 0)
                {
                    this.Label1.Text = "修改试题";
                    this.Label2.Text = "修改试题";
                    bq = new B_Questions();
                    M_Questions mq = bq.GetSelect(_pid);
                    if (mq != null && mq.p_id > 0)
                    {
                        this.txtP_title.Text = mq.p_title;
                        this.txtP_Content.Text = mq.p_Content;
                        //分类
                        TreeNodeCollection tc = tvClass.Nodes;
                        // Searches the whole tree recursively for the stored class id, selecting
                        // the matching node and showing its text in txtC_Class.
                        GetNode(tc, mq.p_Class.ToString());
                        //加载题型
                        this.ddlType.SelectedValue = mq.p_Type.ToString();
                        //加载难度
                        this.rblDiff.SelectedValue = mq.p_Difficulty.ToString();
                        this.Order.Text = mq.p_Order.ToString();
                        //加载试卷
                        for (int i = 0; i < this.ddPaper.Items.Count; i++)
                        {
                            // The paper is selected only when a matching item exists, so a
                            // question whose paper id is not in the list keeps the empty default
                            // entry instead of assigning an unknown SelectedValue.
                            if (this.ddPaper.Items[i].Value == mq.Paper_Id.ToString())
                            {
                                this.ddPaper.SelectedValue = mq.Paper_Id.ToString();
                            }
                        }
                        this.txtAn.Text = mq.p_Answer;
                        // Called again now that GetNode has selected the stored category, so
                        // ddlKnow holds that category's knowledge points before the stored one is
                        // selected.
                        GetKnowList();
                        this.ddlKnow.SelectedValue = mq.p_Knowledge.ToString();
                        // The loaded model is kept in ViewState so the edit submit updates this
                        // same object, keeping fields the form does not show such as the inputer
                        // and creation time; storing it this way requires the model type to be
                        // serializable.
                        this.ViewState["mq"] = mq;
                    }
                    if (mq != null)
                    {
                        // The hidden field is what submit reads for the category, so it must be
                        // set here as well as in tvClass_SelectedNodeChanged.
                        this.hfC_ClassId.Value = mq.p_Class.ToString();
                    }
                }
            }
            else
            {
                //添加
                this.Label1.Text = "添加试题";
                this.Label2.Text = "添加试题";
            }
        }

    }

    /// <summary>
    /// 加载试题知识点
    /// </summary>
    private void GetKnowList()
    {
        bqk = new B_Questions_Knowledge();
        int _c = 0;
        // With no selected node the lookup uses class id 0. The list is cleared and refilled only
        // when results come back, so an empty result leaves the previous category's items in
        // place.
        if (this.tvClass.SelectedNode != null)
        {
            _c = DataConverter.CLng(this.tvClass.SelectedNode.Value);
        }
        List<M_Questions_Knowledge> lsmqk = bqk.GetSelectByCid(_c);
        if (lsmqk != null && lsmqk.Count > 0)
        {
            ddlKnow.Items.Clear();
            foreach (M_Questions_Knowledge m in lsmqk)
            {
                ListItem li = new ListItem();
                li.Text = m.K_name;
                li.Value = m.K_id.ToString();
                ddlKnow.Items.Add(li);
            }
        }
    }
    /// <summary>
    /// 加载试卷类型
    /// </summary>
    private void BindPaper()
    {
        // Appends one item per paper, with P_name as text and Id as value, without clearing first,
        // so any caller that rebinds must remove old items itself, as btnAddPaper_Click does.
        bps = new B_Papers_System();
        List<M_Papers_System> lsmps = bps.GetSelect_All();
        if (lsmps != null && lsmps.Count > 0)
        {
            for (int i = 0; i < lsmps.Count; i++)
            {
                ListItem li = new ListItem();
                li.Text = lsmps[i].P_name;
                li.Value = lsmps[i].Id.ToString();
                ddPaper.Items.Add(li);
            }
        }
    }
    /// <summary>
    /// 取得对应的节点，并选中
    /// </summary>
    /// <param name="tc"></param>
    /// <param name="p_Class"></param>
    public void GetNode(TreeNodeCollection tc, string p_Class)
    {
        // The search does not stop at the first match: every node with this value is selected and
        // recursion continues into all children, so the last match in depth-first order is the one
        // left selected and shown.
        foreach (TreeNode tr in tc)
        {
            if (tr.Value == p_Class)
            {
                tr.Selected = true;
                txtC_Class.Text = tr.Text;
            }
            GetNode(tr.ChildNodes, p_Class);
        }
    }
    private void BindType()
    {
        B_Questions_Type bqt = new B_Questions_Type();
        List<M_Questions_Type> list = bqt.SelectAll();
        // ddlType is cleared and refilled only when types come back, with T_Id as value and T_Name
        // as text; an empty result keeps the current items.
        if (list != null && list.Count > 0)
        {
            ddlType.Items.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                ListItem li = new ListItem();
                li.Text = list[i].T_Name;
                li.Value = list[i].T_Id.ToString();
                ddlType.Items.Add(li);
            }
        }
    }
    /// <summary>
    /// 添加或修改
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void EBtnSubmit_Click(object sender, EventArgs e)
    {
        // Nothing is saved unless Operation is Edit or Add, and Edit also needs a non-empty p_Id.
        bq = new B_Questions();
        //添加操作 or 编辑操作
        if (Request.QueryString["Operation"] != null && Request.QueryString["Operation"] != "")
        {
            string act = Request.QueryString["Operation"];
            //编辑操作
            if (act.Trim().Equals("Edit") && Request.QueryString["p_Id"] != null && Request.QueryString["p_Id"] != "")
            {
                // Falls back to a fresh model when ViewState holds none, for example when the edit
                // load found no question.
                M_Questions mq = (M_Questions)ViewState["mq"] ?? new M_Questions();
                // The id from the query string overwrites mq.p_id, so the update targets the id in
                // the URL.
                int _pid = DataConverter.CLng(Request.QueryString["p_Id"]);
                mq.p_title = txtP_title.Text;
                mq.p_Difficulty = DataConverter.CLng(rblDiff.SelectedValue);
                // The category comes from the hidden field, set on load or by
                // tvClass_SelectedNodeChanged, not from the tree's current selection.
                mq.p_Class = DataConverter.CLng(hfC_ClassId.Value);
                mq.p_Content = this.txtP_Content.Text;
                mq.p_id = _pid;
                mq.Paper_Id = DataConverter.CLng(this.ddPaper.SelectedValue);
                mq.p_Type = DataConverter.CLng(this.ddlType.SelectedValue);
                mq.p_Knowledge = DataConverter.CLng(this.ddlKnow.SelectedValue);
                mq.p_Answer = this.txtAn.Text.Trim();
                mq.p_Order = DataConverter.CLng(this.Order.Text);

                bool result = bq.GetUpdate(mq);
                if (result)
                {
                    // On success the written script shows an alert and moves the browser to the
                    // view page for this id.
                    Response.Write("<script>alert('修改成功!');location.href='QuestionsView.aspx?p_id=" + mq.p_id + "'</script>");
                }
                else
                {
                    EvreTix.Common.function.WriteErrMsg("修改失败!");
                }
            }
            //添加操作
            if (act.Trim().Equals("Add"))
            {
                // Looks for a stored question with the same title and content; a match with a
                // positive p_id stops the add with an alert.
                M_Questions mq = bq.GetSelectByCon(txtP_title.Text, txtP_Content.Text);
                if (mq != null && mq.p_id > 0)
                {
                    this.Page.RegisterClientScriptBlock("script", "<script>alert('已存在该试题,请重新添加!');</script>");
                    return;
                }
                // The model returned by the duplicate lookup is reused as the record to insert,
                // filled field by field from the form.
                mq.p_title = txtP_title.Text;
                mq.p_Difficulty = DataConverter.CLng(rblDiff.SelectedValue);
                mq.p_Class = DataConverter.CLng(hfC_ClassId.Value);
                mq.Paper_Id = DataConverter.CLng(ddPaper.SelectedValue);
                mq.p_Content = this.txtP_Content.Text;
                mq.p_Type = DataConverter.CLng(this.ddlType.SelectedValue);
                mq.p_Knowledge = DataConverter.CLng(this.ddlKnow.SelectedValue);
                mq.p_Answer = this.txtAn.Text.Trim();
                mq.p_Order = DataConverter.CLng(this.Order.Text);
                //获取录入者
                string inputer;
                // The inputer is the LoginName value of the ManageState cookie, Base64-decoded
                // when non-empty; if the cookie or value is absent, p_Inputer stays as the model
                // had it.
                if (HttpContext.Current.Request.Cookies["ManageState"] != null)
                {
                    if (HttpContext.Current.Request.Cookies["ManageState"]["LoginName"] != null)
                    {
                        inputer = HttpContext.Current.Request.Cookies["ManageState"]["LoginName"];
                        if (!string.IsNullOrEmpty(inputer))
                        {
                            inputer = StringHelper.Base64StringDecode(inputer);
                        }
                        mq.p_Inputer = inputer;
                    }
                }
                // Only the date part is stored, so a submit at 15:40 records midnight of that day;
                // the view count starts at 1.
                mq.p_CreateTime = System.DateTime.Now.Date;
                mq.p_Views = 1;
                // GetInsert's return value is treated as the new question id, and a positive value
                // triggers the redirect to that question's view page.
                int p_id = bq.GetInsert(mq);
                if (p_id > 0)
                {
                    Response.Write("<script>alert('添加成功!');location.href='QuestionsView.aspx?p_id=" + p_id + "'</script>");
                }
                else
                {
                    EvreTix.Common.function.WriteErrMsg("添加失败!");
                }
            }
        }
    }
    /// <summary>
    /// 返回按钮事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void BtnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("QuestionManage.aspx");
    }
    /// <summary>
    /// 加载试题类别
    /// </summary>
    private void CreateTreeView()
    {
        B_Questions_Class bqc = new B_Questions_Class();
        // Parent id 0 returns the root classes. Each root is added expanded, and CreateChildNode
        // fills in the rest, so a tree of N classes costs N+1 calls to GetSelectByC_ClassId.
        DataTable dt = bqc.GetSelectByC_ClassId(0);
        tvClass.Nodes.Clear();
        foreach (DataRow dr in dt.Rows)
        {
            TreeNode tn = new TreeNode();
            tn.Text = dr["C_ClassName"].ToString();
            tn.Value = dr["C_id"].ToString();
            tn.Expanded = true;
            tvClass.Nodes.Add(tn);
            CreateChildNode(tvClass, tn, tn.Value.Trim());
        }
    }

    /// <summary>
    /// Recursively adds every child of the class ID under parentNode, collapsed; treeView is passed
    /// down unchanged and not otherwise used.
    /// </summary>
    private static void CreateChildNode(TreeView treeView, TreeNode parentNode, string ID)
    {
        B_Questions_Class bqc = new B_Questions_Class();
        DataTable dt = bqc.GetSelectByC_ClassId(DataConverter.CLng(ID));
        foreach (DataRow dr in dt.Rows)
        {
            TreeNode tn = new TreeNode();
            tn.Text = dr["C_ClassName"].ToString();
            tn.Value = dr["C_id"].ToString();
            tn.Expanded = false;
            parentNode.ChildNodes.Add(tn);
            CreateChildNode(treeView, tn, tn.Value.Trim());
        }
    }

    /// <summary>
    /// Copies the chosen node's text and id into the visible box and the hidden field that submit
    /// reads, then reloads the knowledge list for that category.
    /// </summary>
    protected void tvClass_SelectedNodeChanged(object sender, EventArgs e)
    {
        this.txtC_Class.Text = this.tvClass.SelectedNode.Text;
        this.hfC_ClassId.Value = this.tvClass.SelectedNode.Value;
        GetKnowList();
    }
    protected void btnSelect_Click(object sender, EventArgs e)
    {
        if (this.tvClass.Visible == true)
        {
            this.tvClass.Visible = false;
        }
        else
        {
            this.tvClass.Visible = true;
        }
    }
    protected void btnAddType_Click(object sender, EventArgs e)
    {
        // Works across two clicks: the first shows the text box, and the second hides it and, if
        // text was typed, adds a type with that name.
        if (this.txtAddType.Visible == true)
        {
            this.txtAddType.Visible = false;
            if (txtAddType.Text != "")
            {
                B_Questions_Type bqt = new B_Questions_Type();
                // An existing type with this name and a positive T_Id stops the add; otherwise the
                // returned model is filled with the trimmed name and passed to GetAdd.
                M_Questions_Type mqt = bqt.GetSelectByName(txtAddType.Text);
                if (mqt != null && mqt.T_Id > 0)
                {
                    this.Page.RegisterClientScriptBlock("script", "<script>alert('已存在该题型,请重新添加!');</script>");
                    return;
                }
                mqt.T_Name = this.txtAddType.Text.Trim();
                int _returnvalue = bqt.GetAdd(mqt);
                // A positive return is treated as the new type id: the list is rebound and that id
                // selected.
                if (_returnvalue > 0)
                {
                    this.Page.RegisterClientScriptBlock("script", "<script>alert('添加成功!');</script>");
                    this.BindType();
                    ddlType.SelectedValue = _returnvalue.ToString();
                }
                else
                {
                    this.Page.RegisterClientScriptBlock("script", "<script>alert('添加失败!');</script>");
                }
            }
        }
        else
        {
            this.txtAddType.Visible = true;
            this.txtAddType.Attributes.Add("title", "点击添加");
        }
    }
    protected void btnAddPaper_Click(object sender, EventArgs e)
    {
        if (this.txtAddPaper.Visible == true)
        {
            this.txtAddPaper.Visible = false;
            if (txtAddPaper.Text != "")
            {
                bps = new B_Papers_System();
                M_Papers_System mps = new M_Papers_System();
                mps.P_name = txtAddPaper.Text;
                // The new paper's P_type is taken from whatever ddPaper currently has selected,
                // which may be the empty default entry.
                mps.P_type = DataConverter.CLng(this.ddPaper.SelectedValue);
                // The duplicate check uses both name and type; a match with a positive Id stops
                // the add.
                M_Papers_System _mpsreturn = bps.GetSelectByM_Ps(mps);
                if (_mpsreturn != null && _mpsreturn.Id > 0)
                {
                    this.Page.RegisterClientScriptBlock("script", "<script>alert('已存在该试卷,请重新添加!');</script>");
                    return;
                }
                _mpsreturn.P_name = this.txtAddPaper.Text.Trim();
                _mpsreturn.P_type = DataConverter.CLng(this.ddPaper.SelectedValue);
                int _returnValue = bps.GetInsert(_mpsreturn);
                if (_returnValue > 0)
                {
                    this.Page.RegisterClientScriptBlock("script", "<script>alert('添加成功!');</script>");
                    // Removes every item after index 0, keeping the empty entry, because BindPaper
                    // only appends and would otherwise duplicate papers.
                    while (this.ddPaper.Items.Count > 1)
                    {
                        this.ddPaper.Items.RemoveAt(1);
                    }
                    this.BindPaper();
                    this.ddPaper.SelectedValue = _returnValue.ToString();
                }
                else
                {
                    this.Page.RegisterClientScriptBlock("script", "<script>alert('添加失败!');</script>");
                }
            }
        }
        else
        {
            this.txtAddPaper.Visible = true;
            this.txtAddPaper.Attributes.Add("title", "点击添加");
        }
    }
}
