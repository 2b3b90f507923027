using System.IO;
using System.Text.Json.Nodes;
using Xunit;

public class MercenaryTests
{
    const string M = "UI Root/ui_battle/ui/MercenaryView";
    const string W = "UI Root/ui_battle/ui/BattleView/winPanel";

    // From the castle NPC into the escort scene: times (robberies from the VIP level's row) and earnings from the server; the transfer
    // panel with a car above the team level refused; sending a car after the confirm shows its progress; a refresh in its cooldown refused;
    // a passing car's robbery panel, the rob fought by the troop against the car's defenders up to the win panel with the server's award,
    // then back in the escort scene; leaving returns to the castle.
    [Fact]
    public void RobSendAndLeave()
    {
        string output = GameRun.Play("tests/Game.Tests/scenarios/mercenary26.json", CastleTests.Start(
            CastleTests.NpcButton("圣殿佣兵", 26), "wait " + M + "/MainPanel", "frames 100", "dump " + M + "/MainPanel",
            "click " + M + "/MainPanel/panel_top/tex_merc_ctn/btn_go", "wait " + M + "/TranPanel", "dump " + M + "/TranPanel",
            CastleTests.Msg("click " + M + "/TranPanel/item_3"),
            "click " + M + "/TranPanel/btn_go", "wait UI Root/message/alert", "dump UI Root/message/alert",
            "click UI Root/message/alert/btnYes", "frames 100", "dump " + M + "/MainPanel",
            CastleTests.Msg("click " + M + "/MainPanel/btn_see"),
            "click 2001", "wait " + M + "/RobPanel", "dump " + M + "/RobPanel",
            "click " + M + "/RobPanel/btn_rob", "wait UI Root/ui_battle/ui/InstanceView/HeroTroopPanel", "frames 10",
            "click UI Root/ui_battle/ui/InstanceView/HeroTroopPanel/btn_fight", "wait " + W + " 4000", "frames 100", "dump " + W,
            "click " + W + "/btnBack", "wait " + M + "/MainPanel",
            "click " + M + "/MainPanel/btn_back", "wait UI Root/ui_battle/ui/MainView/npcGuidePanel", "dump UI Root/ui_battle/ui/MainView/npcGuidePanel"));
        Assert.Contains("txt_times \"今日剩余押运次数[ff5400]2[-]/2，剩余掠夺次数[ff5400]3[-]/3\"", output);
        Assert.Contains("weekGold \"50000\"", output);
        Assert.Contains("txt_name \"player2\"", output);
        Assert.Contains("txt_award \"可掠夺收获：[ffffff]3000\"", output);
        Assert.Contains("txt_robTimes \"被掠夺次数：[ff5400]1/3\"", output);
        Assert.Contains("gold \"+3000\"", output);
        Assert.Contains("xunzhang \"+20\"", output);
        // at team level 26, the car's defenders at skill level 2
        Assert.Contains("teamName \"LV:26 player1\"", output);
        Assert.Matches("heroGrid\\s+heroItem\\s[^#]*lv \"10\"", output);
        Assert.Contains("txt_cost \"消耗：8\"", output);
        Assert.Matches("item_1\\s*model\\s*btn_intro\\s*txt_name \"铜镖车\"[^#]*item_4\\s*model\\s*btn_intro\\s*txt_name \"钻石镖车\"", output);
        Assert.Contains("\"战队等级达到30开启\"", output);
        Assert.Contains("labMsg \"是否开始押运\"银镖车\"，押运时间40分钟？\"", output);
        Assert.Contains("txt_left \"39:5", output);
        Assert.Contains("\"刷新CD中\"", output);
        Assert.Contains("Label \"圣殿佣兵\"", output);
    }

    // At VIP 0 the VIP row allows no robbery: the rob is refused before the server is asked (here on a car without defenders, looked at after one with them).
    [Fact]
    public void RobAtVipZeroIsRefused()
    {
        JsonNode scenario = JsonNode.Parse(File.ReadAllText(Path.Combine(GameRun.Root, "assets/scenarios/mercenary.json")));
        scenario["replies"]["10002"][0]["msg"]["attrs"].AsArray().RemoveAt(5);
        scenario["replies"]["16206"][0]["msg"]["car_list"][1].AsObject().Remove("defend_info");
        JsonNode second = scenario["replies"]["16203"].DeepClone();
        second[0]["msg"]["user_id"] = 2002;
        scenario["later"] = new JsonObject { ["16203"] = second };
        string file = Path.GetTempFileName();
        File.WriteAllText(file, scenario.ToJsonString());
        string output = GameRun.Play(file, CastleTests.Start(CastleTests.NpcButton("圣殿佣兵", 25), "wait " + M + "/MainPanel", "frames 100",
            "dump " + M + "/MainPanel/bottom", "click 2001", "wait " + M + "/RobPanel", "frames 30", "click " + M + "/RobPanel/btn_cancel", "frames 30",
            "click 2002", "wait " + M + "/RobPanel", "frames 30", "dump " + M + "/RobPanel", CastleTests.Msg("click " + M + "/RobPanel/btn_rob")));
        File.Delete(file);
        Assert.Contains("剩余掠夺次数[ff5400]0[-]/0\"", output);
        Assert.Contains("\"本日剩余掠夺次数0次\"", output);
        // the second car's panel (no defenders) shows none of the first car's
        Assert.Matches("txt_name \"player3\"[^#]*\n  hero\n[^ ]", output);
    }
}
