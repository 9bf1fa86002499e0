/*
 * Checks adding, editing and viewing questions through the form pages, sending each step as the
 * browser's own post or postback. Add is shared with ListTests: it opens the form, picks a
 * category from the tree, can add a type and a paper on the spot, fills the fields and reads the
 * new id from the redirect script. The other tests cover picking a category, the on-the-spot
 * additions and their refusal of existing names, and that the view and edit pages show what was
 * saved. Some assertions read the database directly through site.Query.
 */
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

[Collection("site")]
public class QuestionTests
{
    readonly Site site;

    public QuestionTests(Site site)
    {
        this.site = site;
    }

    /// <summary>
    /// Adds a question through the form, in 代数 with the knowledge point 方程 and difficulty 中等, with the
    /// type and paper of these names (added on the spot where they are new), and returns its id.
    /// </summary>
    public static async Task<int> Add(Browser b, string title, string paper = null, string type = null)
    {
        await b.Get("AddQuestion.aspx?Operation=Add");
        // The select button shows the category tree. Posting the tree back with sel|0_0 picks the
        // category that the tests expect as 代数, id 2.
        await b.Post(("btnSelect", "选择分类"));
        await b.PostBack("tvClass", "sel|0_0");
        if (type != null)
        {
            await AddOnTheSpot(b, "btnAddType", "txtAddType", type);
        }
        if (paper != null)
        {
            await AddOnTheSpot(b, "btnAddPaper", "txtAddPaper", paper);
            // Sets ddPaper to the value of the option whose text is the paper's name.
            await b.Post(("ddPaper", Regex.Match(b.Html, "value=\"(\\d+)\">" + paper + "<").Groups[1].Value));
        }
        // rblDiff 3 and ddlKnow 2 are read back later as 中等 and 方程. Content and answer are the
        // title with 内容 and 答案 in front, so each can be checked.
        await b.Post(("txtP_title", title), ("txtP_Content", "内容" + title), ("rblDiff", "3"), ("ddlKnow", "2"), ("txtAn", "答案" + title), ("EBtnSubmit", "保存"));
        // After a save the page answers with a script that sends the browser to
        // QuestionsView.aspx, and the new p_id is parsed from it.
        return int.Parse(Regex.Match(b.Html, "location.href='QuestionsView.aspx\\?p_id=(\\d+)'").Groups[1].Value);
    }

    /// <summary>
    /// The first click of the button shows the box, the second adds the name written in it.
    /// </summary>
    static async Task AddOnTheSpot(Browser b, string button, string box, string name)
    {
        await b.Post((button, ""));
        Assert.Contains("name=\"" + box + "\"", b.Html);
        await b.Post((button, ""), (box, name));
    }

    [Fact]
    public async Task AddSavesTheQuestionWithTheAdminAsInputerAndRefusesItTwice()
    {
        Browser b = new Browser(site);
        await b.SignIn();
        int id = await Add(b, "加法");
        // site.Query binds id to $id. The inputer is the signed-in name, admin.
        Assert.Equal("admin", site.Query("SELECT p_Inputer FROM Questions WHERE p_id = $id", id));

        await b.Get("AddQuestion.aspx?Operation=Add");
        // The same title and content are refused, which matches the lookup on both fields in
        // B_Questions.GetSelectByCon.
        await b.Post(("txtP_title", "加法"), ("txtP_Content", "内容加法"), ("EBtnSubmit", "保存"));
        Assert.Contains("已存在该试题", b.Html);
    }

    [Fact]
    public async Task PickingACategoryShowsItsNameAndItsKnowledgePoints()
    {
        Browser b = new Browser(site);
        await b.SignIn();
        await b.Get("AddQuestion.aspx?Operation=Add");
        // The tree and its sel| targets are not in the page until the select button is clicked.
        Assert.DoesNotContain("sel|1", b.Html);
        await b.Post(("btnSelect", "选择分类"));
        // sel|1 picks 语文, whose id 3 lands in the hidden field. The knowledge list then offers 古诗
        // and not 函数.
        await b.PostBack("tvClass", "sel|1");
        Assert.Equal("语文", b.Form()["txtC_Class"]);
        Assert.Equal("3", b.Form()["hfC_ClassId"]);
        Assert.Contains(">古诗</option>", b.Html);
        Assert.DoesNotContain(">函数</option>", b.Html);
    }

    [Fact]
    public async Task TypeAddedOnTheSpotIsSelectedAndAnExistingNameIsRefused()
    {
        Browser b = new Browser(site);
        await b.SignIn();
        await b.Get("AddQuestion.aspx?Operation=Add");
        await AddOnTheSpot(b, "btnAddType", "txtAddType", "判断题");
        // The new type becomes the selected option of the type list.
        Assert.Matches("<option selected=\"selected\" value=\"\\d+\">判断题</option>", b.Html);

        await AddOnTheSpot(b, "btnAddType", "txtAddType", "判断题");
        Assert.Contains("已存在该题型", b.Html);
    }

    [Fact]
    public async Task PaperAddedOnTheSpotIsSelectedOnceAndAnExistingNameIsRefused()
    {
        Browser b = new Browser(site);
        await b.SignIn();
        await b.Get("AddQuestion.aspx?Operation=Add");
        foreach (string paper in new[] { "单元一", "单元二" })
        {
            await AddOnTheSpot(b, "btnAddPaper", "txtAddPaper", paper);
            // Each new paper becomes the selected option in turn.
            Assert.Matches("<option selected=\"selected\" value=\"\\d+\">" + paper + "</option>", b.Html);
        }
        // Adding 单元二 must not list 单元一 a second time.
        Assert.Single(Regex.Matches(b.Html, ">单元一</option>"));

        await AddOnTheSpot(b, "btnAddPaper", "txtAddPaper", "单元一");
        Assert.Contains("已存在该试卷", b.Html);
    }

    [Fact]
    public async Task EditFormShowsWhatWasSavedAndSavesTheChanges()
    {
        Browser b = new Browser(site);
        await b.SignIn();
        int id = await Add(b, "减法", "期中", "计算题");
        await b.Get("QuestionsView.aspx?p_Id=" + id);
        // The view's 修改 button leads to the edit page, with Operation=Edit and the same id in the
        // query.
        await b.Post(("EBtnSubmit", "修改"));
        Assert.Equal("?Operation=Edit&p_Id=" + id, b.Url.Query);
        var form = b.Form();
        // Order shows 0 because Add never sets it, and hfC_ClassId 2 belongs to 代数.
        Assert.Equal(("减法", "内容减法", "代数", "2", "3", "0", "答案减法"),
            (form["txtP_title"], form["txtP_Content"], form["txtC_Class"], form["hfC_ClassId"], form["rblDiff"], form["Order"], form["txtAn"]));
        Assert.Matches("selected=\"selected\" value=\"" + form["ddlKnow"] + "\">方程<", b.Html);
        Assert.Matches("selected=\"selected\" value=\"" + form["ddlType"] + "\">计算题<", b.Html);
        Assert.Matches("selected=\"selected\" value=\"" + form["ddPaper"] + "\">期中<", b.Html);

        // Difficulty 5 should show as 极难 in the view. Order 7 is checked in the database below.
        await b.Post(("txtP_title", "减法二"), ("rblDiff", "5"), ("Order", "7"), ("EBtnSubmit", "保存"));
        Assert.Contains("修改成功", b.Html);
        await b.Get("QuestionsView.aspx?p_Id=" + id);
        Assert.Contains(">减法二</span>", b.Html);
        Assert.Contains(">极难</span>", b.Html);
        Assert.Contains(">方程</span>", b.Html);
        Assert.Contains(">期中</span>", b.Html);
        // SQLite integers come back as long, hence 7L.
        Assert.Equal(7L, site.Query("SELECT p_Order FROM Questions WHERE p_id = $id", id));
    }

    [Fact]
    public async Task ViewShowsEveryFieldByNameAndItsButtonsLeadOn()
    {
        Browser b = new Browser(site);
        await b.SignIn();
        int id = await Add(b, "乘法", "期末", "填空题");
        await b.Get("QuestionsView.aspx?p_Id=" + id);
        // Each field is shown as a name in a span: the category, type, difficulty 中等, knowledge
        // point and paper, not as ids.
        foreach (string shown in new[] { "乘法", "内容乘法", "代数", "填空题", "中等", "方程", "期末", "答案乘法" })
        {
            Assert.Contains(">" + shown + "</span>", b.Html);
        }
        await b.Post(("ABtnSubmit", "继续添加"));
        // 继续添加 leads to a fresh add form.
        Assert.Equal("/AddQuestion.aspx?Operation=Add", b.Url.PathAndQuery);
        await b.Get("QuestionsView.aspx?p_Id=" + id);
        await b.Post(("BtnBack", "返回列表"));
        // 返回列表 leads to the question list.
        Assert.Equal("/QuestionManage.aspx", b.Url.AbsolutePath);
    }
}
