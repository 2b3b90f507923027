using Xunit;

public class EnergyTests
{
    const string Energy = "UI Root/ui_battle/ui/MainView/MainPanel/TopLeft/resBar/energy/";
    const string Info = "UI Root/ui_battle/ui/EnergyView/infoPanel/info";

    // The info panel counts down to the next point; a purchase at the template's price raises the energy;
    // one more is past the VIP's daily purchases (the panel's refresh after the buy gets the same count), so the VIP alert tells so.
    [Fact]
    public void EnergyIsShownCountsDownToTheNextPointAndIsBoughtUpToTheVipLimit()
    {
        // The info panel is dumped twice, 300 frames apart, to see the countdown move. Two buys
        // follow; the second must hit the VIP limit.
        string output = GameRun.Play("assets/scenarios/energy.json", TaskTests.Start(
            "dump " + Energy + "txt_energy", "click " + Energy + "txt_energy", "wait " + Info, "frames 10", "dump " + Info, "frames 300", "dump " + Info,
            "click " + Energy + "btn_add_energy", "dump UI Root/message/alert", "click UI Root/message/alert/btnYes", "wait UI Root/message/textMsg", "frames 30",
            "dump UI Root/message/textMsg", "dump " + Energy + "txt_energy",
            "click " + Energy + "btn_add_energy", "dump UI Root/message/vipAlert"));
        Assert.Contains("txt_energy \"30/60\"", output);
        // One of the day's two purchases is already used before the first buy.
        Assert.Contains("buyTimesLab \"1/2\"", output);
        // The backreference makes the seconds of the second dump differ from the first.
        Assert.Matches("nextTimeLab \"00:00:(\\d\\d)\"[\\s\\S]*nextTimeLab \"00:00:(?!\\1)", output);
        Assert.Contains("labMsg \"花费2水晶购买120点体力，是否继续？[7eff00]（今天已购买1次）[-]\"", output);
        Assert.Contains("textMsg \"购买成功\"", output);
        // 30 + 120 = 150, past the cap of 60, shown in color.
        Assert.Contains("txt_energy \"[72dcff]150[-]/60\"", output);
        Assert.Contains("labMsg \"今日已购买体力[ff5400]2[-]次，购买体力次数不足，提升VIP等级可获得更多次数。\"", output);
    }

    // When the next point's time comes the info panel asks the server again, whose answer restores a point and sets the next.
    [Fact]
    public void EnergyIsRestoredWhenTheNextPointsTimeComes()
    {
        string output = GameRun.Play("assets/scenarios/energyRestore.json", TaskTests.Start(
            "dump " + Energy + "txt_energy", "click " + Energy + "txt_energy", "wait " + Info, "frames 10", "dump " + Info, "frames 1000", "dump " + Info,
            "dump " + Energy + "txt_energy"));
        // The countdown is near its end at first. After 1000 frames the next point is 5–6 minutes
        // away and one point more is shown.
        Assert.Matches("txt_energy \"30/60\"[\\s\\S]*nextTimeLab \"00:00:0[1-4]\"[\\s\\S]*nextTimeLab \"00:0[56]:\\d\\d\"[\\s\\S]*txt_energy \"31/60\"", output);
    }
}
