using Xunit;

public class ReconnectTests
{
    const string Sign = MainViewTests.Main + "MainPanel/TopLeft/btn_sign", Gold = MainViewTests.Main + "MainPanel/TopLeft/resBar/gold";

    // The server drops the connection: the client shows that it reconnects and logs in again on its own
    // (the scenario's login answer carries gold 7000, which only a second login shows: at the first the attribute request follows with 5000).
    [Fact]
    public void ADroppedConnectionIsReconnectedAndLoggedInAgain()
    {
        string output = MainViewTests.Play("assets/scenarios/reconnect.json", "dump " + Gold,
            "click " + Sign, "wait UI Root/message/loadingOpenViewPanel 200", "dump UI Root/message/loadingOpenViewPanel", "frames 200", "dump UI Root/message", "dump " + Gold);
        // The first gold dump reads 5000, from the attribute request that follows the first login.
        Assert.Contains("txt_gold \"5000\"", output);
        Assert.Contains("Label \"连接中...\"", output);
        // "message" is followed directly by the gold dump, so the loading panel is gone by the
        // time gold reads 7000.
        Assert.Contains("message\ngold\n  txt_gold \"7000\"", output);
    }

    // While the server refuses connections every retry fails, and after the last one the fail panel offers to retry by hand.
    [Fact]
    public void RetriesThatAllFailEndOnTheFailPanel()
    {
        const string fail = "UI Root/ui_battle/ui/ReconnectView/ReconnectFailPanel";
        // The wait allows up to 1500 for every retry to fail before the fail panel appears.
        string output = MainViewTests.Play("assets/scenarios/reconnectFail.json",
            "click " + Sign, "wait " + fail + " 1500", "dump " + fail, "dump UI Root/message");
        // btnMoney is the fail panel's first child.
        Assert.Contains("ReconnectFailPanel\n  btnMoney", output);
        Assert.Contains("textMsg \"连接错误，请重试\"", output);
    }
}
