using Xunit;

public class FuncTests
{
    const string Top = "UI Root/ui_battle/ui/MainView/MainPanel/TopLeft";
    const string Func = "UI Root/ui_battle/nobattle/FuncView/";
    const string Task = "UI Root/ui_battle/ui/TaskView/";

    // The gold label opens the function list; the charts open from it (an empty panel: nothing in the code fills it); a task reward
    // raising the team from level 8 to 9 opens the sign-in, which the main view keeps closed below 9.
    [Fact]
    public void FunctionsOpenFromTheListAndWithTheTeamLevel()
    {
        string output = GameRun.Play("assets/scenarios/func.json", TaskTests.Start(
            "dump " + Top, "click " + Top + "/resBar/gold/txt_gold", "frames 5", "dump " + Func + "newCreat#18",
            "click " + Func + "newCreat#18", "frames 10", "dump UI Root/ui_battle/ui/ChartsView",
            "click " + Func + "newCreat#5", "wait " + Task + "mainPanel/Scroll View/Grid/taskItem#1", "frames 10", "click " + Task + "mainPanel/btnGet", "frames 10",
            "click " + Task + "finishPanel/btnConfirm", "wait " + Top + "/btn_sign", "dump " + Top));
        int up = output.LastIndexOf("TopLeft");
        Assert.Contains("txt_lv \"8\"", output.Substring(0, up));
        Assert.DoesNotContain("btn_sign", output.Substring(0, up));
        Assert.Contains("newCreat \"[u]排行榜[/u]\"", output);
        Assert.Contains("ChartsView\n  mainPanel", output);
        Assert.Contains("txt_lv \"9\"", output.Substring(up));
        Assert.Contains("btn_sign", output.Substring(up));
    }
}
