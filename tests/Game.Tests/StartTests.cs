using Xunit;

public class StartTests
{
    const string Enter = "UI Root/ui_battle/ui/LoginView/enterPanel/btnEnter";

    // The start as a player runs it: the platform SDK signs in at once (no login panel), the enter panel names the server, and entering logs in against the stand-in server.
    [Fact]
    public void LoginReachesTheMainViewWithTheUserFromTheServer()
    {
        string output = GameRun.Play("assets/scenario.json", string.Join("\n",
            "wait " + Enter,
            "frames 20",
            "dump UI Root/ui_battle/ui/LoginView",
            "click " + Enter,
            "wait UI Root/ui_battle/ui/MainView/MainPanel/TopLeft",
            "frames 10",
            "dump UI Root/ui_battle/ui/MainView/MainPanel/TopLeft"));
        Assert.Contains("zoneName \"本地\"", output);
        Assert.DoesNotContain("loginPanel", output);
        Assert.Contains("txt_name \"player1\"", output);
        Assert.Contains("txt_lv \"12\"", output);
    }

    // Without a platform account the SDK's sign-in is refused, and the login says so.
    [Fact]
    public void ARefusedPlatformSignInIsShown()
    {
        string output = GameRun.Play("assets/scenario.json", "wait UI Root/message/alert\ndump UI Root/message/alert", null, null);
        Assert.Contains("labMsg \"平台登录失败：authorizeCancel\"", output);
    }
}
