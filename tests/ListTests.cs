/*
 * Checks the question list page through a Browser on the shared site: rows with their names and
 * the empty notice, paging by the txtPage size, the drop-down and links, filtering by paper, the
 * row edit and delete commands, and deleting checked rows. Most tests start from an empty bank, so
 * rows appear in the order the test added them. Rows are read from the lbTitle spans, and actions
 * are sent as the page's own postbacks.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

[Collection("site")]
public class ListTests
{
    readonly Site site;

    public ListTests(Site site)
    {
        this.site = site;
    }

    /// <summary>
    /// The grid's row titles in page order, taken from the text of each span whose id matches
    /// gvCard_…_lbTitle_n.
    /// </summary>
    static string[] Titles(Browser b)
    {
        return Regex.Matches(b.Html, "id=\"gvCard_\\w+_lbTitle_\\d+\"[^>]*>([^<]*)<").Select(m => m.Groups[1].Value).ToArray();
    }

    /// <summary>
    /// The grid's row commands, edit and delete in turn, as the targets that their links post back.
    /// </summary>
    static string[] Commands(Browser b)
    {
        return Regex.Matches(b.Html, "__doPostBack\\(&#39;(gvCard[^&]+)&#39;").Select(m => m.Groups[1].Value).ToArray();
    }

    /// <summary>
    /// Deletes every question through select-all on one page that holds them all.
    /// </summary>
    static async Task SignInToAnEmptyBank(Browser b)
    {
        await b.SignIn();
        // A page size of 1000 puts every question on one page, so select-all reaches all of them
        // before the delete.
        await b.Get("QuestionManage.aspx?txtPage=1000");
        // The CheckSelectAll postback comes back with each row's box checked, and Form then
        // carries those boxes with the delete button.
        await b.PostBack("CheckSelectAll", "", ("CheckSelectAll", "on"));
        await b.Post(("BtnDelete", "删除选中试题"));
    }

    [Fact]
    public async Task ListShowsEachQuestionWithItsNamesAndTheEmptyBankItsNotice()
    {
        Browser b = new Browser(site);
        await SignInToAnEmptyBank(b);
        // An empty bank shows the nocontent block (display left empty) and a count of 0.
        Assert.Contains("<div id=\"nocontent\" style=\"display:;\">", b.Html);
        Assert.Contains("<span id=\"Allnum\">0</span>", b.Html);

        // 除法 is added first, so it is row 0. The _0 spans below show its type 问答题 and the
        // category, knowledge point and difficulty that Add always picks.
        int id = await QuestionTests.Add(b, "除法", null, "问答题");
        await QuestionTests.Add(b, "开方");
        await b.Get("QuestionManage.aspx");
        Assert.Equal(new[] { "除法", "开方" }, Titles(b));
        Assert.Contains("<span id=\"Allnum\">2</span>", b.Html);
        Assert.Contains("href=\"QuestionsView.aspx?p_Id=" + id + "\">除法</a>", b.Html);
        foreach (string name in new[] { "lblType_0\">问答题", "lblClass_0\">代数", "lblKnow_0\">方程", "lblDiff_0\">中等" })
        {
            Assert.Contains(name + "</span>", b.Html);
        }
        Assert.Contains("<div id=\"nocontent\" style=\"display:none;\">", b.Html);
    }

    [Fact]
    public async Task PageSizeSplitsTheListAndTheLinksAndDropDownReachEachPage()
    {
        Browser b = new Browser(site);
        await SignInToAnEmptyBank(b);
        foreach (string title in new[] { "一", "二", "三", "四", "五" })
        {
            await QuestionTests.Add(b, title);
        }
        await b.Get("QuestionManage.aspx");
        // Posting txtPage as 2 sets two rows per page. Five questions then give 3 pages, and page
        // 1 has no previous link.
        await b.PostBack("txtPage", "", ("txtPage", "2"));
        Assert.Equal(new[] { "一", "二" }, Titles(b));
        Assert.Contains("<span id=\"PageCount\">3</span>", b.Html);
        Assert.Contains("<span id=\"Prevpage\" class=\"aspNetDisabled\">", b.Html);

        // Follows the next-page link's href to page 2.
        await b.Get(Regex.Match(b.Html, "<span id=\"Downpage\"><a href=([^>]+)>").Groups[1].Value);
        Assert.Equal(new[] { "三", "四" }, Titles(b));
        // Choosing 3 in the drop-down jumps to page 3. It holds only 五, so the next link is
        // disabled.
        await b.PostBack("DropDownList1", "", ("DropDownList1", "3"));
        Assert.Equal(new[] { "五" }, Titles(b));
        Assert.Contains("<span id=\"Downpage\" class=\"aspNetDisabled\">", b.Html);
        Assert.Contains("<option selected=\"selected\" value=\"3\">", b.Html);

        // Emptying the last page shows the new last page; a new page size starts at page 1.
        await b.PostBack("CheckSelectAll", "", ("CheckSelectAll", "on"));
        await b.Post(("BtnDelete", "删除选中试题"));
        // Deleting 五 leaves 4 questions on 2 pages, so the list falls back to page 2 with 三 and 四.
        Assert.Equal(new[] { "三", "四" }, Titles(b));
        await b.PostBack("txtPage", "", ("txtPage", "3"));
        // With 3 rows per page, page 1 holds 一, 二 and 三.
        Assert.Equal(new[] { "一", "二", "三" }, Titles(b));
    }

    [Fact]
    public async Task PaperListLinksEachPaperToOnlyItsQuestions()
    {
        Browser b = new Browser(site);
        await b.SignIn();
        await QuestionTests.Add(b, "甲一", "试卷甲");
        await QuestionTests.Add(b, "乙一", "试卷乙");
        await QuestionTests.Add(b, "甲二", "试卷甲");
        await b.Get("Papers_System_Manage.aspx");
        // Follows the 试卷甲 link from the paper list; its href carries that paper's paper_id.
        await b.Get(Regex.Match(b.Html, "href=\"(QuestionManage.aspx\\?paper_id=\\d+)\">试卷甲<").Groups[1].Value);
        Assert.Equal(new[] { "甲一", "甲二" }, Titles(b));
        Assert.Contains("所属试卷:试卷甲</font> &nbsp;   <a href='Papers_System_Manage.aspx'>返回</a>", b.Html);

        // With one row per page, page 2 of the filtered list is 甲二, not the 乙一 added between them.
        await b.PostBack("txtPage", "", ("txtPage", "1"));
        await b.Get(Regex.Match(b.Html, "<span id=\"Downpage\"><a href=([^>]+)>").Groups[1].Value);
        Assert.Equal(new[] { "甲二" }, Titles(b));
    }

    [Fact]
    public async Task RowCommandsEditAndDeleteTheirQuestion()
    {
        Browser b = new Browser(site);
        await SignInToAnEmptyBank(b);
        int id = await QuestionTests.Add(b, "正弦");
        await QuestionTests.Add(b, "余弦");
        await b.Get("QuestionManage.aspx");
        // The links come in edit, delete pairs for each row, so index 0 is row 0's edit and index
        // 1 is row 0's delete.
        await b.PostBack(Commands(b)[0]);
        Assert.Equal("?Operation=Edit&p_id=" + id, b.Url.Query);

        await b.Get("QuestionManage.aspx");
        await b.PostBack(Commands(b)[1]);
        Assert.Contains("删除成功", b.Html);
        await b.Get("QuestionManage.aspx");
        Assert.Equal(new[] { "余弦" }, Titles(b));
    }

    [Fact]
    public async Task DeleteRemovesOnlyTheCheckedQuestions()
    {
        Browser b = new Browser(site);
        await SignInToAnEmptyBank(b);
        foreach (string title in new[] { "甲", "乙", "丙" })
        {
            await QuestionTests.Add(b, title);
        }
        await b.Get("QuestionManage.aspx");
        // ctl02 and ctl04 name the boxes of rows 甲 and 丙, since the grid numbers data rows from
        // ctl02 after the header. Only 乙 should remain.
        await b.Post(("gvCard$ctl02$chkSel", "on"), ("gvCard$ctl04$chkSel", "on"), ("BtnDelete", "删除选中试题"));
        Assert.Equal(new[] { "乙" }, Titles(b));
    }
}
