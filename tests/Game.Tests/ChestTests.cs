using Xunit;

public class ChestTests
{
    const string Chest = "UI Root/ui_battle/ui/ChestView/";

    // The chests show the server's free times and ChestConst's prices; the free iron chest opens to the award panel with the server's items.
    [Fact]
    public void ChestsListedAndAFreeOneOpensToItsAwards()
    {
        string output = MainViewTests.Play("assets/scenarios/chest.json",
            CastleTests.NpcButton("宝箱", 12), "wait " + Chest + "mainPanel", "frames 10", "dump " + Chest + "mainPanel",
            "click " + Chest + "mainPanel/Chest1/model", "wait " + Chest + "chestPanel", "frames 10", "dump " + Chest + "chestPanel",
            "click " + Chest + "chestPanel/btnOne", "wait " + Chest + "awardPanel/btnSure", "dump " + Chest + "awardPanel",
            "click " + Chest + "awardPanel/btnSure", "frames 30", "dump " + Chest.TrimEnd('/'));
        Assert.Contains("lNextTime \"免费抽取 免费次数:3/5\"", output);
        // The priced chest is shown in red, and its next free time starts at 01 hours.
        Assert.Contains("lCost \"[ff0000]268[-]\"\n    lNextTime \"[ff0000]01:", output);
        Assert.Contains("Label \"黑铁宝箱\"", output);
        Assert.Contains("num \"5000\"\n      Label \"宝箱金币\"", output);
        Assert.Contains("num \"2\"\n      Label \"经验药水\"", output);
        Assert.Contains("Label \"紫晶\"", output);
        Assert.Contains("Label \"再抽一次\"", output);
        // Only the last ChestView dump is searched: btnSure has closed the award panel by then.
        Assert.DoesNotContain("  awardPanel", output.Substring(output.LastIndexOf("ChestView\n")));
    }

    // The server refuses for want of gold: the chest offers the shake instead, and taking it opens the shake panel.
    [Fact]
    public void OpeningWithoutGoldOffersTheShake()
    {
        // The scenario's 14101 answer, with retcode set to 2, is the refusal.
        string scenario = ShopTests.Scenario("assets/scenarios/chest.json", "14101", 0, m => m["retcode"] = 2);
        string output = MainViewTests.Play(scenario,
            CastleTests.NpcButton("宝箱", 12), "wait " + Chest + "mainPanel", "frames 10",
            "click " + Chest + "mainPanel/Chest1/model", "wait " + Chest + "chestPanel", "frames 10", "click " + Chest + "chestPanel/btnTen",
            "wait UI Root/message/alert", "dump UI Root/message/alert", "click UI Root/message/alert/btnYes", "frames 30", "dump UI Root/ui_battle/ui");
        // The scenario file was written for this test alone.
        System.IO.File.Delete(scenario);
        Assert.Contains("labMsg \"金币不足，是否去摇一摇？\"", output);
        Assert.Contains("ShakeView\n", output);
        // The refusal opens no award panel at any point.
        Assert.DoesNotContain("awardPanel", output);
    }
}
