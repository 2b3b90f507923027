using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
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
        // The level-8 top bar is dumped first, then the charts open from the list. A task is
        // claimed that raises the level, and the top bar is dumped again once btn_sign appears.
        string output = GameRun.Play("assets/scenarios/func.json", TaskTests.Start(
            "dump " + Top, "click " + Top + "/resBar/gold/txt_gold", "frames 5", "dump " + Func + "newCreat#18",
            "click " + Func + "newCreat#18", "frames 10", "dump UI Root/ui_battle/ui/ChartsView",
            "click " + Func + "newCreat#5", "wait " + Task + "mainPanel/Scroll View/Grid/taskItem#1", "frames 10", "click " + Task + "mainPanel/btnGet", "frames 10",
            "click " + Task + "finishPanel/btnConfirm", "wait " + Top + "/btn_sign", "dump " + Top));
        // The last TopLeft dump follows the reward; everything before it comes from the first
        // dump.
        int up = output.LastIndexOf("TopLeft");
        Assert.Contains("txt_lv \"8\"", output.Substring(0, up));
        Assert.DoesNotContain("btn_sign", output.Substring(0, up));
        Assert.Contains("newCreat \"[u]排行榜[/u]\"", output);
        Assert.Contains("ChartsView\n  mainPanel", output);
        Assert.Contains("txt_lv \"9\"", output.Substring(up));
        Assert.Contains("btn_sign", output.Substring(up));
    }

    // 体力系统, 摇一摇, 守护永恒之井 and 发现地精商人 call their models' own methods and open their screens (the well's scenario, team level 25,
    // with the shake's, shop's and energy's replies).
    [Fact]
    public void EntriesCallTheMethodsTheirModelsHave()
    {
        JsonNode scenario = JsonNode.Parse(File.ReadAllText(Path.Combine(GameRun.Root, "assets/scenarios/well.json")));
        foreach (string module in new[] { "shake", "shop", "energy" })
        {
            // Each module's replies are merged into the well scenario. With ??=, the well's own
            // reply wins where both have one.
            foreach (var reply in JsonNode.Parse(File.ReadAllText(Path.Combine(GameRun.Root, "assets/scenarios/" + module + ".json")))["replies"].AsObject().ToList())
            {
                // DeepClone is needed because a JsonNode can have only one parent.
                scenario["replies"][reply.Key] ??= reply.Value.DeepClone();
            }
        }
        string file = Path.GetTempFileName();
        // Play combines the path with Root, and an absolute temp path passes through Path.Combine
        // unchanged.
        File.WriteAllText(file, scenario.ToJsonString());
        string output = GameRun.Play(file, TaskTests.Start("click " + Top + "/resBar/gold/txt_gold", "frames 5",
            "click " + Func + "newCreat#3", "frames 30", "click " + Func + "newCreat#10", "frames 30",
            "click " + Func + "newCreat#13", "frames 30", "click " + Func + "newCreat#15", "frames 30", "dump UI Root/ui_battle/ui", "dump UI Root/message"));
        File.Delete(file);
        // The leading spaces are the dump's depth, so each view must sit directly under ui or
        // message.
        Assert.Contains("\n  EnergyView\n    infoPanel\n", output);
        Assert.Contains("\n  ShakeView\n    mainPanel\n", output);
        Assert.Contains("\n  TheWellOfEtemityView\n    mainPanel\n", output);
        Assert.Contains("\n  findPanel\n", output);
    }
}
