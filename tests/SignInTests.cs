/*
 * Checks, through one Browser per test against the shared Site, that signed-out visitors are sent
 * to Login.aspx, a wrong password keeps them there, and signing in opens the guide and its module
 * links.
 */
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// All classes in this collection share one Site instance and its database.
/// </summary>
[Collection("site")]
public class SignInTests
{
    readonly Site site;

    public SignInTests(Site site)
    {
        this.site = site;
    }

    [Fact]
    public async Task VisitorIsSentToSignInAndOnlyTheRightPasswordLandsOnTheGuide()
    {
        Browser b = new Browser(site);
        await b.Get("QuestionGuide.aspx");
        Assert.Equal("/Login.aspx", b.Url.AbsolutePath);
        await b.Post(("txtName", "admin"), ("txtPassword", "wrong"), ("btnLogin", "登录"));
        Assert.Contains("用户名或密码错误", b.Html);
        // Asking for the guide again shows the failed post left the visitor signed out.
        await b.Get("QuestionGuide.aspx");
        Assert.Equal("/Login.aspx", b.Url.AbsolutePath);

        await b.SignIn();
        Assert.Equal("/QuestionGuide.aspx", b.Url.AbsolutePath);
    }

    [Fact]
    public async Task GuideLinksToTheModulesPages()
    {
        Browser b = new Browser(site);
        await b.Get("/");
        Assert.Equal("/Login.aspx", b.Url.AbsolutePath);
        await b.SignIn();
        foreach (string link in new[] { "AddQuestion.aspx?Operation=Add", "QuestionManage.aspx", "Papers_System_Manage.aspx" })
        {
            await b.Get("/");
            Assert.Contains("href=\"" + link + "\"", b.Html);
            await b.Get(link);
            // Matching the full path and query means the page opened without redirecting to
            // sign-in.
            Assert.Equal("/" + link, b.Url.PathAndQuery);
        }
    }
}
