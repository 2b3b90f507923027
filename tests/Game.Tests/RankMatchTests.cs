using Xunit;

public class RankMatchTests
{
    const string R = "UI Root/ui_battle/RankMatchView";
    const string W = "UI Root/ui_battle/ui/BattleView/winPanel";

    // From the castle NPC: the stage, score, times and my defence from the server; fighting with no times left asks to buy one,
    // which the server grants; the rank list (rank 4 by its sprite number) and a player's details; the defence set through the troop panel; a re-match rolls the names the server sent and stops on its rival, a second one on the next;
    // the fight of heroes 31011-31013 against the server's defenders is played in the rank match scene up to the win panel with the server's points.
    [Fact]
    public void MatchBuyTimesAndRankList()
    {
        string output = GameRun.Play("tests/Game.Tests/scenarios/rankmatch3.json", CastleTests.Start(
            CastleTests.NpcButton("天梯", 36), "wait " + R + "/RankMatchMainPanel", "frames 100", "dump " + R + "/RankMatchMainPanel",
            "click " + R + "/RankMatchMainPanel/btn_fight", "wait UI Root/message/alert", "dump UI Root/message/alert",
            CastleTests.Msg("click UI Root/message/alert/btnYes"), "dump " + R + "/RankMatchMainPanel/txt_times",
            "click " + R + "/RankMatchMainPanel/btn_rank", "wait " + R + "/RankListPanel",
            "click " + R + "/RankListPanel/Scroll View/itemContainer/RankItem", "wait " + R + "/RankListPanel/Scroll View/itemContainer/RankItem/detail", "dump " + R + "/RankListPanel",
            "click " + R + "/RankListPanel/btn_close", "click " + R + "/RankMatchMainPanel/btn_adjust", "wait UI Root/ui_battle/ui/InstanceView/HeroTroopPanel",
            CastleTests.Msg(CastleTests.TroopFight),
            "click " + R + "/RankMatchMainPanel/btn_roll", "frames 100",
            "dump " + R + "/RankMatchMainPanel/scroll_name", "frames 400", "dump UI Root/ui_battle",
            "click " + R + "/RankMatchMainPanel/btn_roll", "frames 500", "dump " + R + "/RankMatchMainPanel/scroll_name",
            "click " + R + "/RankMatchMainPanel/btn_fight", "wait UI Root/ui_battle/ui/InstanceView/HeroTroopPanel", "frames 10",
            "click UI Root/ui_battle/ui/InstanceView/HeroTroopPanel/btn_fight", "wait " + W + " 4000", "frames 100", "dump " + W));
        // stage 3: the next stage's score range from the rows of stages 4 and 5
        Assert.Contains("txt_score \"(1500)\"", output);
        Assert.Contains("txt_nextScore \"(1700～1999)\"", output);
        // stage 3's daily award: the drop row of its bonus
        Assert.Matches("txt_gold \"8000\"\\s*txt_crystal \"30\"\\s*txt_medal \"150\"", output);
        Assert.Contains("txt_times \"今日剩余次数：0/5\"", output);
        // rival1 is the rival shown before any re-match.
        Assert.Contains("i0 \"rival1\"", output);
        Assert.Contains("txt_power \"当前战力:883\"", output);
        Assert.Contains("labMsg \"是否花费[ff5400]10水晶[-]购买一次挑战次数？\"", output);
        Assert.Contains("\"购买成功\"", output);
        // Buying raises both the times left and the day's total, so 0/5 becomes 1/6.
        Assert.Contains("txt_times \"今日剩余次数：1/6\"", output);
        Assert.Contains("txt_name \"king\"", output);
        Assert.Contains("txt_power \"总战力：99999\"", output);
        Assert.Contains("txt_title \"天梯排行榜\"", output);
        // Rank 4 is a NumberPrefab sprite, not text, so the item is found by the name that follows
        // it.
        Assert.Matches("num\\s*NumberPrefab\\(Clone\\)\\s*txt_name \"fourth\"", output);
        Assert.Contains("\"上阵成功\"", output);
        // "a" is one of the names sent for rolling, caught in the mid-roll dump after 100 frames.
        Assert.Contains("i1 \"a\"", output);
        // the roll stops on the server's rival: its one hero shown, the cover gone; a second roll shows the next rival
        Assert.Matches("i0 \"rival2\"[^#]*hero_enemy\\s*hero_0\\s*hero_mine", output);
        // After the roll stops, the cover's tex must no longer sit under coverPanel at this depth.
        Assert.DoesNotContain("\n      tex\n    coverPanel", output);
        Assert.Contains("i0 \"rival3\"", output);
        Assert.Contains("point \"积分：1500\"", output);
        // 1500 points before the fight; the win panel adds the server's +30.
        Assert.Contains("addPoint \"+30\"", output);
    }
}
