using Xunit;

public class StartTests
{
    /// <summary>
    /// Paths in the UI tree. A "#1" suffix picks the second sibling of that name.
    /// </summary>
    const string Enter = "UI Root/ui_battle/ui/LoginView/enterPanel/btnEnter", Login = "UI Root/ui_battle/ui/LoginView/loginPanel";
    const string More = Login + "/accounts/btnMore", Item = Login + "/moreAccounts/Scroll View/Grid/accountsItem";

    // The start as a player runs it on a device without the platform SDK: the login panel, an empty account refused, a typed new account
    // registered and entered against the stand-in server; the accounts typed before are listed under 更多, chosen and deleted there.
    [Fact]
    public void LoginPanelRegistersAndEntersToTheMainViewAndKeepsItsAccounts()
    {
        // A null last argument runs without the platform SDK, so the login panel appears.
        // ARefusedPlatformSignInIsShown passes an empty setting instead.
        string output = GameRun.Play("assets/scenario.json", string.Join("\n",
            "wait " + Login + "/btnRegister",
            "frames 20",
            "dump " + Login,
            "click " + Login + "/btnRegister",
            "click " + Login + "/testPanel/btn0",
            "dump UI Root/message",
            "input " + Login + "/testPanel/name hero7",
            "click " + Login + "/testPanel/btn0",
            "wait " + Enter, "frames 20",
            "click UI Root/ui_battle/ui/LoginView/enterPanel/btnBack",
            "wait " + More, "frames 20",
            "click " + More, "click " + Login + "/moreAccounts/Scroll View/Grid/accountsItem2",
            "input " + Login + "/testPanel/name hero8",
            "click " + Login + "/testPanel/btn0",
            "wait " + Enter, "frames 20",
            "click UI Root/ui_battle/ui/LoginView/enterPanel/btnBack",
            "wait " + More, "frames 20",
            "click " + More, "dump " + Login + "/moreAccounts", "click " + Item + "#1", "dump " + Login + "/accounts",
            "click " + More, "click " + Item + "#1/btnDel", "dump " + Login,
            "click " + Login + "/btnLogin",
            "wait " + Enter, "frames 20",
            "dump UI Root/ui_battle/ui/LoginView/enterPanel/currServer",
            "click " + Enter,
            "wait UI Root/ui_battle/ui/MainView/MainPanel/TopLeft",
            "frames 10",
            "dump UI Root/ui_battle/ui/MainView/MainPanel/TopLeft"), null, null);
        // The first dump is the untouched panel, still showing its placeholder.
        Assert.Contains("labAccounts \"点击输入帐号\"", output);
        // Confirming with no name typed must bring up this message rather than register.
        Assert.Contains("\"请手动输入帐号\"", output);
        // After two registrations the newest account (hero8) is listed first and hero7 is the
        // second item (#1).
        Assert.Contains("      accountsItem\n        Label \"hero8\"\n        btnDel\n      accountsItem#1\n        Label \"hero7\"", output);
        // Choosing item #1 puts hero7 into the accounts label.
        Assert.Contains("accounts\n  labAccounts \"hero7\"", output);
        // After item #1's delete button, hero7's row is gone, so hero8's row is followed directly
        // by accountsItem2.
        Assert.Contains("accountsItem\n          Label \"hero8\"\n          btnDel\n        accountsItem2", output);
        Assert.Contains("labAccounts \"hero8\"", output);
        // The enter panel names the server the login reached.
        Assert.Contains("zoneName \"本地\"", output);
        Assert.Contains("txt_name \"player1\"", output);
        Assert.Contains("txt_lv \"12\"", output);
    }

    // Where the platform SDK is, it signs in at once (no login panel), the enter panel names the server, and entering logs in.
    [Fact]
    public void PlatformSignInReachesTheMainViewWithoutTheLoginPanel()
    {
        // With the default SDK setting the sign-in happens at once, so the first wait is already
        // on the enter button.
        string output = GameRun.Play("assets/scenario.json", string.Join("\n",
            "wait " + Enter,
            "frames 20",
            "dump UI Root/ui_battle/ui/LoginView",
            "click " + Enter,
            "wait UI Root/ui_battle/ui/MainView/MainPanel/TopLeft",
            "dump UI Root/ui_battle/ui/MainView/MainPanel/TopLeft"));
        Assert.Contains("zoneName \"本地\"", output);
        // The login panel must never appear when the SDK signs in.
        Assert.DoesNotContain("loginPanel", output);
        Assert.Contains("txt_name \"player1\"", output);
    }

    // With the platform SDK giving no account (the setting empty) its sign-in is refused, and the login says so.
    [Fact]
    public void ARefusedPlatformSignInIsShown()
    {
        // An empty setting makes the SDK give no account, and its refusal reason reaches the
        // alert.
        string output = GameRun.Play("assets/scenario.json", "wait UI Root/message/alert\ndump UI Root/message/alert", null, "");
        Assert.Contains("labMsg \"平台登录失败：authorizeCancel\"", output);
    }
}
