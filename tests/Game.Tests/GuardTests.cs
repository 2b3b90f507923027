using System.IO;
using System.Text.Json.Nodes;
using Xunit;

public class GuardTests
{
    const string G = "UI Root/ui_battle/ui/GuardView/GuardMainPanel";
    /// <summary>
    /// Several commands in one string, separated by newlines as the player reads them.
    /// </summary>
    const string Open = "click UI Root/ui_battle/ui/MainView/MainPanel/TopLeft/resBar/gold/txt_gold\nwait UI Root/ui_battle/nobattle/FuncView/newCreat#9\n"
        + "click UI Root/ui_battle/nobattle/FuncView/newCreat#9\nwait " + G + "/GuardDefenseCanvas/txt_guard\nframes 20";

    // Opened from the function list (the castle's dragon NPC opens nothing: MainView.OpenMainFeature has no case for it):
    // guarding with the server's challengers and the dragon's time left; a blessing refused for want of scales, the next one granted; buying
    // challenges after the confirm; the guard rank list in the rank match view.
    [Fact]
    public void GuardBlessBuyAndRank()
    {
        // Bless twice: the first alert's confirm is refused for want of scales, the second
        // granted.
        string output = GameRun.Play("tests/Game.Tests/scenarios/guard26.json", CastleTests.Start(Open, "dump " + G,
            "click " + G + "/btnWish", "wait UI Root/message/alert", CastleTests.Msg("click UI Root/message/alert/btnYes"),
            "click " + G + "/btnWish", "wait UI Root/message/alert", CastleTests.Msg("click UI Root/message/alert/btnYes"), "dump " + G + "/txtWish", "dump " + G + "/txt_wish_property",
            "click " + G + "/btnBuyChallengeCount", "wait UI Root/message/alert", "dump UI Root/message/alert",
            CastleTests.Msg("click UI Root/message/alert/btnYes"),
            "click " + G + "/btnRank", "wait UI Root/ui_battle/RankMatchView/RankListPanel", "dump UI Root/ui_battle/RankMatchView/RankListPanel"));
        // Only a prefix is matched, since the seconds tick while the run goes on.
        Assert.Contains("txt_leave \"冰霜巨龙于00:59:5", output);
        Assert.Contains("txt_guard \"击退挑战者:2\"", output);
        Assert.Contains("num_fight \"22\"", output);
        Assert.Contains("txt_my_challenge \"50水晶购买10次挑战机会\"", output);
        Assert.Contains("\"龙鳞不够\"", output);
        // the second blessing granted, its count and the bless buff's row of that level (team level 26)
        Assert.Contains("txtWish \"龙族祝福+3\"", output);
        Assert.Contains("txt_wish_property \"物理攻击力+30\"", output);
        Assert.Contains("labMsg \"是否花50水晶购买10次挑战机会?\"", output);
        Assert.Contains("\"购买成功\"", output);
        Assert.Contains("txt_title \"神龙守卫榜\"", output);
        Assert.Contains("txt_name \"dragonslayer\"", output);
    }

    // With challenges left, the fight goes through the troop panel; the server's battle field (the trial, chapter row 1) loads the guard
    // scene 41006, where GuardSceneController spawns the troop and the chapter's monster group and plays the battle up to the win panel.
    [Fact]
    public void FightPlaysTheTrialInTheGuardScene()
    {
        JsonNode scenario = JsonNode.Parse(File.ReadAllText(Path.Combine(GameRun.Root, "assets/scenarios/guard.json")));
        // Three challenges left, so Fight goes on to the troop panel.
        scenario["replies"]["16402"][0]["msg"]["info"]["left_battle_times"] = 3;
        string file = Path.GetTempFileName();
        File.WriteAllText(file, scenario.ToJsonString());
        string output = GameRun.Play(file, CastleTests.Start(Open, "dump " + G + "/txt_my_challenge", "click " + G + "/btnFight",
            "wait UI Root/ui_battle/ui/InstanceView/HeroTroopPanel", "frames 10", "click UI Root/ui_battle/ui/InstanceView/HeroTroopPanel/btn_fight",
            "wait UI Root/ui_battle/ui/BattleView/winPanel 4000", "dump 41006(Clone)", "frames 100", "dump UI Root/ui_battle/ui/BattleView/winPanel"));
        File.Delete(file);
        Assert.Contains("txt_my_challenge \"挑战次数 7/10\"", output);
        Assert.Contains("41006(Clone)", output);
        Assert.Contains("teamName \"LV:25 player1\"", output);
        // Every dumped path must have been found.
        Assert.DoesNotContain("not there", output);
    }
}
