using Xunit;

public class TheWellOfEternityTests
{
    const string W = "UI Root/ui_battle/ui/TheWellOfEtemityView";

    // From the castle NPC: the three wells with the server's open state; a closed well refused; a well's floors
    // (locked above the team level, with the code's message), its monsters and awards from the templates; entering with the troop, refused by the server (daily limit).
    [Fact]
    public void WellsFloorsAndAwards()
    {
        // The castle is entered at team level 25, below the level 30 the third floor needs, so
        // that floor is locked.
        string output = GameRun.Play("assets/scenarios/well.json", CastleTests.Start(
            CastleTests.NpcButton("永恒之井", 25), "wait " + W + "/mainPanel", "frames 100", "dump " + W,
            CastleTests.Msg("click " + W + "/mainPanel/item3"),
            "click " + W + "/mainPanel/item1", "wait " + W + "/enterPanel", "frames 20", "dump " + W + "/enterPanel",
            CastleTests.Msg("click " + W + "/enterPanel/tgl_lv2/showTips"),
            "click " + W + "/enterPanel/tgl_lv0", "frames 50", "dump " + W + "/enterPanel",
            "click " + W + "/enterPanel/btn_fight", "wait UI Root/ui_battle/ui/InstanceView/HeroTroopPanel", CastleTests.Msg(CastleTests.TroopFight)));
        Assert.Contains("txt_name \"烈焰山谷\"", output);
        Assert.Contains("OpenLabel \"未开放\"", output);
        Assert.Contains("OpenLabel2 \"周二,周四,周六开放\"", output);
        Assert.Contains("\"今天进不去\"", output);
        Assert.Contains("txt_desc \"烈焰之井·2层\"", output);
        // The remaining challenges come from the server's state for this well.
        Assert.Contains("txt_challenge \"剩余挑战次数：[ff0000]3[-]次\"", output);
        Assert.Contains("monster_4", output);
        Assert.Contains("goods_1", output);
        Assert.Contains("\"战队等级达到30级开启\"", output);
        Assert.Contains("txt_desc \"烈焰之井·1层\"", output);
        // The chosen floor's toggle shows as checked before fighting.
        Assert.Contains("tgl_lv0 [x]", output);
        Assert.Contains("\"每日次数达上限\"", output);
    }

    // At team level 36, with heroes 31011-31013 (one at level 35, star 2, skill level 2), the server lets the troop into the chosen floor (2): its scene
    // (the template's map_id, keyed by type and level) with its three monster waves, fought to the win panel, the result reported to the server;
    // the panel adds the server's common and boss awards of the same item together (92501: 2 + 1).
    [Fact]
    public void FloorEnteredIsFoughtToTheWinPanel()
    {
        // Team level 36 is high enough for floor 2, which the server lets the troop into.
        string output = GameRun.Play("tests/Game.Tests/scenarios/well36.json", CastleTests.Start(CastleTests.NpcButton("永恒之井", 36), "wait " + W + "/mainPanel", "frames 100",
            "click " + W + "/mainPanel/item1", "wait " + W + "/enterPanel", "frames 20", "click " + W + "/enterPanel/btn_fight",
            "wait UI Root/ui_battle/ui/InstanceView/HeroTroopPanel", "frames 20", "click UI Root/ui_battle/ui/InstanceView/HeroTroopPanel/btn_fight",
            "wait UI Root/ui_battle/ui/BattleMainView/mainPanel 300", "frames 20", "dump UI Root/ui_battle/ui/BattleMainView/mainPanel/cardPanel",
            "wait UI Root/ui_battle/ui/BattleView/winPanel 4000", "frames 100", "dump UI Root/ui_battle/ui/BattleView/winPanel"));
        Assert.Contains("bossItem", output);
        Assert.Contains("gold \"+100\"", output);
        // Item 92501: the common award of 2 and the boss award of 1 are added into one item
        // showing 3.
        Assert.Matches("awardItem\\s+num \"3\"", output);
        Assert.Matches("awardItem#1\\s+num \"1\"", output);
        Assert.DoesNotContain("not ", output);
        // [^#]* keeps the match inside the first heroItem, before heroItem#1 begins.
        Assert.Matches("heroGrid\\s+heroItem\\s[^#]*lv \"35\"", output);
    }
}
