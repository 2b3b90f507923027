using Xunit;

public class MercenaryTests
{
    const string M = "UI Root/ui_battle/ui/MercenaryView";

    // From the castle NPC into the escort scene: times and earnings from the server; a passing car's robbery panel, the rob refused
    // (no robberies left); the transfer panel with a car above the team level refused; sending a car after the confirm shows its
    // progress; a refresh in its cooldown refused; leaving returns to the castle.
    [Fact]
    public void RobSendAndLeave()
    {
        string output = GameRun.Play("assets/scenarios/mercenary.json", CastleTests.Start(
            CastleTests.NpcButton("圣殿佣兵", 25), "wait " + M + "/MainPanel", "frames 100", "dump " + M + "/MainPanel",
            "click 2001", "wait " + M + "/RobPanel", "dump " + M + "/RobPanel",
            CastleTests.Msg("click " + M + "/RobPanel/btn_rob"),
            "click " + M + "/MainPanel/panel_top/tex_merc_ctn/btn_go", "wait " + M + "/TranPanel", "dump " + M + "/TranPanel",
            CastleTests.Msg("click " + M + "/TranPanel/item_3"),
            "click " + M + "/TranPanel/btn_go", "wait UI Root/message/alert", "dump UI Root/message/alert",
            "click UI Root/message/alert/btnYes", "frames 100", "dump " + M + "/MainPanel",
            CastleTests.Msg("click " + M + "/MainPanel/btn_see"),
            "click " + M + "/MainPanel/btn_back", "wait UI Root/ui_battle/ui/MainView/npcGuidePanel", "dump UI Root/ui_battle/ui/MainView/npcGuidePanel"));
        Assert.Contains("txt_times \"今日剩余押运次数[ff5400]2[-]/2，剩余掠夺次数[ff5400]0[-]/0\"", output);
        Assert.Contains("weekGold \"50000\"", output);
        Assert.Contains("txt_name \"player2\"", output);
        Assert.Contains("txt_award \"可掠夺收获：[ffffff]3000\"", output);
        Assert.Contains("txt_robTimes \"被掠夺次数：[ff5400]1/3\"", output);
        Assert.Contains("\"本日剩余掠夺次数0次\"", output);
        Assert.Contains("txt_cost \"消耗：8\"", output);
        Assert.Contains("\"战队等级达到30开启\"", output);
        Assert.Contains("labMsg \"是否开始押运\"银镖车\"，押运时间40分钟？\"", output);
        Assert.Contains("txt_left \"39:5", output);
        Assert.Contains("\"刷新CD中\"", output);
        Assert.Contains("Label \"圣殿佣兵\"", output);
    }
}
