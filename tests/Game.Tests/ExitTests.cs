using Xunit;

public class ExitTests
{
    // Escape asks before leaving: "no" keeps the game running, "yes" quits it (the player reads no more commands).
    [Fact]
    public void EscapeAsksAndOnlyYesQuits()
    {
        const string alert = "UI Root/message/alert";
        // After "no", the main view still answers a dump. After "yes" the player reads no more
        // commands, so the last dump prints nothing.
        string output = MainViewTests.Play("assets/scenarios/mainview.json",
            "key Escape", "frames 2", "dump " + alert, "click " + alert + "/btnNo", "frames 2", "dump " + MainViewTests.Main + "MainPanel/TopLeft/txt_lv",
            "key Escape", "frames 2", "click " + alert + "/btnYes", "frames 2", "dump " + MainViewTests.Main + "MainPanel/TopLeft/txt_name");
        Assert.Contains("labMsg \"离开游戏，请按确认退出\"", output);
        Assert.Contains("txt_lv \"12\"", output);
        Assert.DoesNotContain("txt_name", output);
    }
}
