using Xunit;

public class StartTests
{
    const string Login = "UI Root/ui_battle/ui/LoginView/loginPanel";

    // The start as a player runs it: the login screen, an empty account refused, then a login against the stand-in server.
    [Fact]
    public void LoginReachesTheMainViewWithTheUserFromTheServer()
    {
        string output = GameRun.Play("assets/scenario.json", string.Join("\n",
            "wait " + Login + "/btnRegister",
            "frames 20",
            "dump UI Root/ui_battle/ui/LoginView",
            "click " + Login + "/btnRegister",
            "click " + Login + "/testPanel/btn0",
            "dump UI Root/message",
            "input " + Login + "/testPanel/name player1",
            "click " + Login + "/testPanel/btn0",
            "frames 50",
            "click UI Root/ui_battle/ui/LoginView/enterPanel/btnEnter",
            "wait UI Root/ui_battle/ui/MainView/MainPanel/TopLeft",
            "frames 10",
            "dump UI Root/ui_battle/ui/MainView/MainPanel/TopLeft"));
        Assert.Contains("labAccounts \"点击输入帐号\"", output);
        Assert.Contains("\"请手动输入帐号\"", output);
        Assert.Contains("txt_name \"player1\"", output);
        Assert.Contains("txt_lv \"12\"", output);
    }
}
