using Xunit;

public class AlchemyTests
{
    /// <summary>
    /// Ends with a slash so child paths append directly; TrimEnd('/') names the view itself for a
    /// dump.
    /// </summary>
    const string Al = "UI Root/ui_battle/ui/AlchemyView/";

    // A finished alchemy waits with its awards; collecting returns to the choice, where levels above the team's (14) are locked by
    // AlchemyTemplate.open_lv; the chosen level's work starts after the confirm and counts down its time.
    [Fact]
    public void CollectChooseAndWork()
    {
        string output = MainViewTests.Play("assets/scenarios/alchemy.json",
            CastleTests.NpcButton("炼金", 14), "wait " + Al + "AlchemyAward", "frames 20", "dump " + Al + "AlchemyAward",
            "click " + Al + "AlchemyAward/btn_get", "frames 20", "dump " + Al.TrimEnd('/'),
            "click " + Al + "AlchemyChoose/tgl_lv2/showTips", "frames 3", "dump UI Root/message",
            "click " + Al + "AlchemyChoose/tgl_lv0", "frames 3", "click " + Al + "AlchemyChoose/btn_begin", "wait UI Root/message/alert",
            "dump UI Root/message/alert", "click UI Root/message/alert/btnYes", "frames 20", "dump " + Al.TrimEnd('/'));
        // Before collecting, two awards wait, with counts 3 and 1.
        Assert.Contains("goodsIcon\n      icon\n      color\n      num \"3\"\n    goodsIcon#1\n      icon\n      color\n      num \"1\"", output);
        Assert.Contains("l_detail \"炼制中瓶经验药水\"\n    l_cost_num \"10\"", output);
        Assert.Contains("tgl_lv1 [x]", output);
        // Clicking the locked level's tips shows its unlock level as a message.
        Assert.Contains("textMsg \"战队等级达到20级开启\"", output);
        Assert.Contains("labMsg \"是否开始[25fb06]初级炼金[-]? 需要耗时3分钟\"", output);
        // Only the dump after the confirm is checked, so the earlier award dump cannot satisfy
        // these asserts.
        string last = output.Substring(output.LastIndexOf("AlchemyView\n"));
        Assert.Contains("l_detail \"炼制小瓶经验药水\"", last);
        Assert.Contains("l_working \"工作时间...03:00\"", last);
        Assert.DoesNotContain("AlchemyAward", last);
    }

    // Work whose award time has passed asks the server for the state again, and the finished alchemy's awards wait to be collected.
    [Fact]
    public void WorkPastItsTimeAsksAgainAndShowsTheAwards()
    {
        // Overwrites award_time in the scenario's 16002 data; the returned file is deleted after
        // playing.
        string scenario = ShopTests.Scenario("assets/scenarios/alchemy.json", "16002", 0, m => m["award_time"] = 1765399999);
        string output = MainViewTests.Play(scenario,
            CastleTests.NpcButton("炼金", 14), "wait " + Al + "AlchemyAward", "frames 20", "click " + Al + "AlchemyAward/btn_get", "frames 20",
            "dump " + Al.TrimEnd('/'), "click " + Al + "AlchemyChoose/btn_begin", "wait UI Root/message/alert", "click UI Root/message/alert/btnYes",
            "frames 40", "dump " + Al.TrimEnd('/'));
        System.IO.File.Delete(scenario);
        int last = output.LastIndexOf("AlchemyView\n");
        // The awards appear only in the last dump, after the confirm, and the work view never
        // shows.
        Assert.DoesNotContain("AlchemyAward", output.Substring(0, last));
        Assert.DoesNotContain("AlchemyWorking", output);
        Assert.Contains("AlchemyAward\n    Grid\n      goodsIcon\n        icon\n        color\n        num \"3\"", output);
    }
}
