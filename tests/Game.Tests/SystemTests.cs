using System.IO;
using Xunit;

public class SystemTests
{
    // The server's time (sc_10004, here 15 s before an hour) runs on with the clock; when the hour turns the shake asks the server again, so its times come back from 0/5 to the server's 3/5.
    [Fact]
    public void TheTurningHourRefreshesTheShakeFromTheServer()
    {
        const string main = "UI Root/ui_battle/ui/ShakeView/mainPanel";
        // server_now is set so the client clock stands 15 s before an hour once TimeUtils.gapTime
        // is applied.
        string scenario = ShopTests.Scenario("assets/scenarios/shake.json", "10004", 0, m => m["server_now"] = 1765400400 - TimeUtils.gapTime - 15);
        string output = MainViewTests.Play(scenario, "click " + MainViewTests.Main + "MainPanel/TopLeft/resBar/gold/btn_add_gold", "wait " + main, "frames 10",
            "click " + main + "/btnShake3", "frames 3", "accel 0 0 3", "wait UI Root/ui_battle/ui/ShakeView/award3Panel", "frames 20", "dump " + main + "/times", "frames 3000", "dump " + main + "/times");
        // The generated scenario is removed before the asserts, so a failing assert does not leave
        // it behind.
        File.Delete(scenario);
        Assert.Equal("times \"今日可摇次数：[00ff00]0/5[-]\"\ntimes \"今日可摇次数：[00ff00]3/5[-]\"\n", output);
    }
}
