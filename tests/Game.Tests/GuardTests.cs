using Xunit;

public class GuardTests
{
    const string G = "UI Root/ui_battle/ui/GuardView/GuardMainPanel";

    // Opened from the function list (the castle's dragon NPC opens nothing: MainView.OpenMainFeature has no case for it):
    // guarding with the server's challengers and the dragon's time left; a blessing refused for want of scales; buying
    // challenges after the confirm; the guard rank list in the rank match view.
    [Fact]
    public void GuardBlessBuyAndRank()
    {
        string output = GameRun.Play("assets/scenarios/guard.json", CastleTests.Start(
            "click UI Root/ui_battle/ui/MainView/MainPanel/TopLeft/resBar/gold/txt_gold", "wait UI Root/ui_battle/nobattle/FuncView/newCreat#9",
            "click UI Root/ui_battle/nobattle/FuncView/newCreat#9", "wait " + G + "/GuardDefenseCanvas/txt_guard", "frames 20", "dump " + G,
            "click " + G + "/btnWish", "wait UI Root/message/alert", CastleTests.Msg("click UI Root/message/alert/btnYes"),
            "click " + G + "/btnBuyChallengeCount", "wait UI Root/message/alert", "dump UI Root/message/alert",
            CastleTests.Msg("click UI Root/message/alert/btnYes"),
            "click " + G + "/btnRank", "wait UI Root/ui_battle/RankMatchView/RankListPanel", "dump UI Root/ui_battle/RankMatchView/RankListPanel"));
        Assert.Contains("txt_leave \"冰霜巨龙于00:59:5", output);
        Assert.Contains("txt_guard \"击退挑战者:2\"", output);
        Assert.Contains("num_fight \"22\"", output);
        Assert.Contains("txt_my_challenge \"50水晶购买10次挑战机会\"", output);
        Assert.Contains("\"龙鳞不够\"", output);
        Assert.Contains("labMsg \"是否花50水晶购买10次挑战机会?\"", output);
        Assert.Contains("\"购买成功\"", output);
        Assert.Contains("txt_title \"神龙守卫榜\"", output);
        Assert.Contains("txt_name \"dragonslayer\"", output);
    }
}
