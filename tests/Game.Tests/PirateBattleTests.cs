using System.IO;
using System.Text.Json.Nodes;
using Xunit;

public class PirateBattleTests
{
    const string P = "UI Root/ui_battle/ui/PirateBattleView/mainPanel";
    const string W = "UI Root/ui_battle/ui/BattleView/winPanel";

    // From the castle NPC: the islands and target from the server, the top panel from the user, a refresh with none left refused
    // with the server's answer, the target island's guards, the log panel, and robbing the target hands over to the troop panel;
    // the living hero fights the island's defenders in the pirate scene to the win panel, and back on the islands the next target shows.
    [Fact]
    public void IslandsRefreshGuardsAndLog()
    {
        string output = GameRun.Play("tests/Game.Tests/scenarios/pirate36.json", CastleTests.Start(
            CastleTests.NpcButton("血帆海盗战", 36), "wait " + P, "frames 100", "dump " + P,
            CastleTests.Msg("click " + P + "/btnRefersh"),
            "click " + P + "/btnLog", "wait UI Root/ui_battle/ui/PirateBattleView/logPanel", "dump UI Root/ui_battle/ui/PirateBattleView/logPanel",
            "click UI Root/ui_battle/ui/PirateBattleView/logPanel/btnConfirm",
            "click " + P + "/panel1/landItem/land", "wait " + P + "/panel2", "frames 100",
            "dump " + P, "click " + P + "/panel2/boxStateEffect", "wait UI Root/ui_battle/ui/InstanceView/HeroTroopPanel", "dump UI Root/ui_battle/ui/InstanceView", "frames 10",
            "click UI Root/ui_battle/ui/InstanceView/HeroTroopPanel/Scroll View/grid_all/HeroTroopItem", "click UI Root/ui_battle/ui/InstanceView/HeroTroopPanel/btn_fight",
            "wait UI Root/message/alert", "dump UI Root/message/alert", "click UI Root/message/alert/btnYes", "wait " + W + " 4000", "frames 100", "dump " + W,
            "click " + W + "/btnBack", "wait " + P + "/panel2", "frames 100", "dump " + P + "/labTagId"));
        // The server gives 0 refreshes. That is why the refresh click afterwards is answered with
        // "没有刷新次数".
        Assert.Contains("Label \"刷新([ff5400]0[-])\"", output);
        Assert.Contains("labTagId \"目标：占领 [ff5400]2[-]/15\"", output);
        Assert.Contains("name \"骷髅岛\"", output);
        Assert.Contains("Label \"5000\"", output);
        Assert.Contains("energyProgress (0.5)", output);
        Assert.Contains("\"没有刷新次数\"", output);
        Assert.Contains("btnConfirm", output);
        Assert.Contains("name \"[ff5400]骷髅岛[-]的小岛卫士们\"", output);
        Assert.Contains("boxGold \"500\"", output);
        Assert.Contains("heroName \"[ffffff]lv.12 狂战士[-]\"", output);
        Assert.Contains("hp (0.6)", output);
        // HeroTroopPanel is InstanceView's first child: robbing the target hands over to it.
        Assert.Contains("InstanceView\n  HeroTroopPanel", output);
        // Only one hero is picked, so the under-2 alert appears. btnYes goes on with the fight
        // anyway.
        Assert.Contains("labMsg \"上阵英雄不满[ff0000]2[-]个，是否依然[ff5400]继续[-]？\"", output);
        Assert.Contains("  pirateValue\n", output);
        // team level 36, the living hero at level 35
        Assert.Contains("teamName \"LV:36 player1\"", output);
        // As in the mercenary test, [^#]* keeps the match inside the first heroItem.
        Assert.Matches("heroGrid\\s+heroItem\\s[^#]*lv \"35\"", output);
        // The target goes from 2/15 at the start to 3/15 after the win: the next target.
        Assert.Contains("labTagId \"目标：占领 [ff5400]3[-]/15\"", output);
    }

    // A treasure island (not the target) opens its box: the box's answer brings the award panel.
    [Fact]
    public void TreasureBoxOpensOnAnIslandPassed()
    {
        // The file gets a fixed name in the temp folder and is overwritten on every run.
        string file = Path.Combine(Path.GetTempPath(), "pirate-box.json");
        JsonNode scenario = JsonNode.Parse(File.ReadAllText(Path.Combine(GameRun.Root, "assets/scenarios/pirate.json")));
        // With islandno 1 the target is another island, so the first island's box is one passed.
        // Clicking it opens the award panel rather than the troop panel.
        scenario["replies"]["16102"][0]["msg"]["islandno"] = 1;
        File.WriteAllText(file, scenario.ToJsonString());
        string output = GameRun.Play(file, CastleTests.Start(
            CastleTests.NpcButton("血帆海盗战", 25), "wait " + P, "frames 100",
            "click " + P + "/panel1/landItem/land", "wait " + P + "/panel2", "frames 100",
            "click " + P + "/panel2/boxStateEffect", "wait UI Root/ui_battle/ui/AwardPanel",
            "dump UI Root/ui_battle/ui/AwardPanel"));
        Assert.Contains("\"血帆奖励\"", output);
    }
}
