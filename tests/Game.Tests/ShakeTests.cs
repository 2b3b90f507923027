using Xunit;

public class ShakeTests
{
    const string View = "UI Root/ui_battle/ui/ShakeView/";
    const string Main = View + "mainPanel";

    // The gold bar's + opens the shake: the next shake's crystal and gold come from ShakeCostTemplate and the team level (12),
    // the times left from the VIP template and the server; three shakes wait for the device to move, then each award shows its gold; once more, one shake shows its own panel.
    [Fact]
    public void ShakesShowTheirCostAndAwardPanels()
    {
        string output = MainViewTests.Play("assets/scenarios/shake.json",
            "click " + MainViewTests.Main + "MainPanel/TopLeft/resBar/gold/btn_add_gold", "wait " + Main, "frames 10", "dump " + Main,
            "click " + Main + "/btnShake3", "frames 3", "dump " + Main, "accel 0 0 3", "wait " + View + "award3Panel", "frames 20", "dump " + View.TrimEnd('/'),
            "click " + View + "award3Panel/btnAgain", "frames 30", "accel 0 0 3", "wait " + View + "awardPanel", "frames 20", "dump " + View + "awardPanel");
        Assert.Contains("jewel \"3\"\n  gold \"22400\"\n  times \"今日可摇次数：[00ff00]3/5[-]\"\n  effectLab\n", output);
        Assert.Contains("btnShake3\n  shakeLab\n", output);
        // Gold rises 600 a shake: 22400, 23000, 23600. The middle award is doubled.
        Assert.Contains("awardItem0\n      gold \"22400\"\n    awardItem1\n      gold \"23000 X2\"\n    awardItem2\n      gold \"23600\"", output);
        // Three shakes from 3/5 leave 0/5.
        Assert.Contains("times \"今日可摇次数：[00ff00]0/5[-]\"", output);
        Assert.Contains("awardPanel\n  btnConfirm\n  btnAgain\n  gold \"23600\"", output);
    }

    // With fewer than three shakes left the triple shake is covered, and the cover says why.
    [Fact]
    public void TripleShakeIsCoveredWhenFewerThanThreeAreLeft()
    {
        // With times 4 in the first 15200 reply, 1/5 is left. The next cost is then jewel 5 and
        // gold 23600.
        string scenario = ShopTests.Scenario("assets/scenarios/shake.json", "15200", 0, m => m["times"] = 4);
        string output = MainViewTests.Play(scenario,
            "click " + MainViewTests.Main + "MainPanel/TopLeft/resBar/gold/btn_add_gold", "wait " + Main, "frames 10", "dump " + Main,
            "click " + Main + "/btnShake3Cover", "frames 3", "dump UI Root/message");
        // The copy is deleted once Play has returned.
        System.IO.File.Delete(scenario);
        Assert.Contains("jewel \"5\"\n  gold \"23600\"\n  times \"今日可摇次数：[00ff00]1/5[-]\"", output);
        Assert.Contains("textMsg \"当前可摇次数小于三次\"", output);
    }
}
