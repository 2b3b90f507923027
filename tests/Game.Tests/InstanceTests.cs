using System.Linq;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

public class InstanceTests
{
    const string V = "UI Root/ui_battle/ui/InstanceView";

    // From the castle's 远征 NPC: chapter 1's island, its blocks (10101 passed with the server's 2 stars, 10102 open, 10103 locked),
    // block 10102 entered, the troop picked (all heroes: fewer asks to confirm), the instance scene loaded and its battle played; the end shows the win or lose panel.
    internal static string Run(JsonNode scenario, params string[] then)
    {
        // BlockItem#1 is the island's second block, 10102, the open one.
        return RunBlock(scenario, "BlockItem#1", then);
    }

    // The same with another block of the island entered.
    internal static string RunBlock(JsonNode scenario, string block, params string[] then)
    {
        // Both troop items are picked, because the troop panel asks to confirm a smaller troop.
        return Island(scenario, new[] {
            "click " + V + "/BlockPanel/dragContainer/itemContainer/" + block + "/house", "frames 10",
            "dump " + V + "/InstancePanel/txt_name",
            "click " + V + "/InstancePanel/btn_fight", "frames 10",
            "click " + V + "/HeroTroopPanel/Scroll View/grid_all/HeroTroopItem",
            "click " + V + "/HeroTroopPanel/Scroll View/grid_all/HeroTroopItem#1", "frames 5",
            "click " + V + "/HeroTroopPanel/btn_fight" }.Concat(then).ToArray());
    }

    internal static string Island(JsonNode scenario, params string[] then)
    {
        // Each call gets a fresh name, so no two runs share the file. The finally removes it even
        // when the run throws.
        string file = Path.Combine(Path.GetTempPath(), "instance-" + System.Guid.NewGuid() + ".json");
        File.WriteAllText(file, scenario.ToJsonString());
        try
        {
            return GameRun.Play(file, CastleTests.Start(new[] {
                CastleTests.NpcButton("远征", 12), "wait " + V + "/ChapterPanel",
                "click 45001(Clone)/45002/land_1", "click 45001(Clone)/45002/land_1", "frames 10",
                "dump " + V + "/BlockPanel/dragContainer" }.Concat(then).ToArray()));
        }
        finally { File.Delete(file); }
    }

    internal static JsonNode Scenario(string file = "assets/scenarios/instance.json")
    {
        // Paths are relative to GameRun.Root, not the working directory.
        return JsonNode.Parse(File.ReadAllText(Path.Combine(GameRun.Root, file)));
    }

    [Fact]
    public void BlockEnteredPlaysItsBattleToTheWinPanel()
    {
        // team level 36; the troop's first hero 31011 at level 35, star 2 and skill level 2, its second 31013
        string output = Run(Scenario("tests/Game.Tests/scenarios/instance36.json"), "wait UI Root/ui_battle/ui/BattleMainView/mainPanel 300", "frames 100",
            "click UI Root/ui_battle/ui/BattleMainView/mainPanel/btnStop", "frames 100", "dump UI Root/ui_battle/ui/BattleMainView/mainPanel/time",
            "frames 100", "dump UI Root/ui_battle/ui/BattleMainView/mainPanel/time", "dump UI Root/ui_battle/ui/BattleView/stopPanel",
            "click UI Root/ui_battle/ui/BattleView/stopPanel/btnPlay", "frames 100", "dump UI Root/ui_battle/ui/BattleMainView/mainPanel/heroPanel",
            "wait UI Root/ui_battle/ui/BattleView/winPanel 4000", "frames 100", "dump UI Root/ui_battle/ui/BattleView/winPanel",
            "drag UI Root/ui_battle/ui/BattleView/winPanel/Scroll View/Grid/awardItem 0 0 0 0", "dump UI Root/message/goodsTips",
            "release UI Root/ui_battle/ui/BattleView/winPanel/Scroll View/Grid/awardItem");
        // These come from the block panel dump: star1 is 10101's second star, and 10103 is the
        // locked block's node.
        Assert.Contains("star1", output);
        Assert.Contains("10103", output);
        Assert.Contains("txt_name \"第一章·鬼王洞\"", output);
        Assert.Matches("hp \\(0\\.\\d+\\)", output);
        // paused from the stop button: the battle clock holds while the stop panel shows
        var times = System.Text.RegularExpressions.Regex.Matches(output, "labTime \"([^\"]*)\"");
        // The two labTime reads are 100 frames apart with the game paused, so equal values mean
        // the clock held.
        Assert.Equal(times[0].Groups[1].Value, times[1].Groups[1].Value);
        Assert.Contains("btnPlay", output);
        Assert.Contains("gold \"+120\"", output);
        Assert.Contains("exp \"+80\"", output);
        Assert.Contains("exp \"+150\"", output);
        // an award held down shows its tip
        Assert.Matches("goodsTips\\s*goodsName \"初级经验药水\"\\s*infoLab \"英雄经验\\+60\"", output);
        // The first troop hero still shows level 35 after the battle's exp.
        Assert.Matches("heroGrid\\s+heroItem\\s[^#]*lv \"35\"", output);
    }

    // A block passed with 3 stars: its drop bar (an item held down shows its details); swept once with a ticket owned, the server's sweeps listed by battle with the block's gold; ten times waits for a VIP level.
    [Fact]
    public void AThreeStarBlockIsSweptWithTickets()
    {
        JsonNode scenario = Scenario();
        // Block 10101 gets 3 stars, the evaluate a sweep needs.
        scenario["replies"]["11001"][0]["msg"]["instance_list"][0]["evaluate"] = 3;
        // The bag's item 55041, amount 2, is what the sweep count reads back as 扫荡：2.
        scenario["replies"]["12001"] = JsonNode.Parse("[{\"id\": 12001, \"msg\": {\"item_list\": [{\"item_id\": 1, \"template_id\": 55041, \"amount\": 2}]}}]");
        // The reply holds one item_get group per sweep, so its two groups give 第1战 and 第2战.
        scenario["replies"]["11013"] = JsonNode.Parse("[{\"id\": 11013, \"msg\": {\"ret\": 1, \"item_get\": [{\"item_get\": [{\"template_id\": 55001, \"num\": 2}]}, {\"item_get\": [{\"template_id\": 55001, \"num\": 1}]}]}}]");
        string output = Island(scenario,
            "click " + V + "/BlockPanel/dragContainer/itemContainer/BlockItem/house", "frames 10", "dump " + V + "/InstancePanel",
            "drag " + V + "/InstancePanel/goodsBar/goods_1 0 0 0 0", "dump " + V + "/InstancePanel/goodsBar/goods_info", "release " + V + "/InstancePanel/goodsBar/goods_1",
            "click " + V + "/InstancePanel/panel_swap/btn_swap10", "frames 10", "dump UI Root/message",
            "click " + V + "/InstancePanel/panel_swap/btn_swap1", "wait " + V + "/SwapPanel", "frames 20", "dump " + V + "/SwapPanel");
        Assert.Contains("txt_count \"扫荡：2\"", output);
        Assert.Matches("labMsg \"VIP等级达到\\d+级解锁该功能\"", output);
        Assert.Matches("txt_title \"第1战\"[^#]*#1\\s*txt_title \"第2战\"", output);
        // block 10101: five drops, the second its sword fragment; each sweep's gold from its common and boss drops (60 + 40)
        Assert.Matches("goods_4\\s*sp_quality", output);
        Assert.Matches("goods_info\\s*txt_goodsName \"铁剑碎片\"", output);
        Assert.Contains("txt_gold \"金币: 100\"", output);
    }

    // The win's progress push (sc_11001) passes block 10102 with 3 stars, after an id that has no template: back from the win panel, the block panel shows them.
    [Fact]
    public void AWonBlockShowsItsStarsBackOnTheBlockPanel()
    {
        JsonNode scenario = Scenario();
        // Added after 11004's reply, the push arrives after the fight's result. 99999 is listed
        // first, so it must be skipped without dropping 10102.
        scenario["replies"]["11004"].AsArray().Add(JsonNode.Parse("{\"id\": 11001, \"msg\": {\"instance_list\": [{\"instance_id\": 99999, \"evaluate\": 1}, {\"instance_id\": 10102, \"evaluate\": 3, \"challenge_time\": 1}]}}"));
        string output = Run(scenario, "wait UI Root/ui_battle/ui/BattleView/winPanel 4000", "frames 100",
            "click UI Root/ui_battle/ui/BattleView/winPanel/btnBack", "wait " + V + "/BlockPanel 1000", "frames 20", "dump " + V + "/BlockPanel/dragContainer");
        // The indentation is exact: all three star nodes sit under 10102's house.
        Assert.Contains("BlockItem#1\n      house\n        star\n          star0\n          star1\n          star2\n", output);
    }

    // Chapter 1's elite tab (elite opens once block 10101 is passed) and its first stage 110101, two of its three challenges left (elite36.json).
    static string Elite(JsonNode scenario, params string[] then)
    {
        // tab_type1 is the elite tab, and its first BlockItem is 110101.
        return Island(scenario, new[] { "dump " + V + "/BlockPanel", "click " + V + "/BlockPanel/tab_type1", "frames 10", "dump " + V + "/BlockPanel/dragContainer",
            "click " + V + "/BlockPanel/dragContainer/itemContainer/BlockItem/house", "frames 10", "dump " + V + "/InstancePanel" }.Concat(then).ToArray());
    }

    // The block panel shows both tabs; the elite tab lists 110101 (passed) and 110102 (locked), 110101 its challenges left; sweeping them all (2) waits for a VIP level.
    [Fact]
    public void TheEliteTabShowsItsStagesAndTheirChallengesLeft()
    {
        string output = Elite(Scenario("tests/Game.Tests/scenarios/elite36.json"),
            "click " + V + "/InstancePanel/panel_swap/btn_swap10", "frames 10", "dump UI Root/message");
        Assert.Matches("tab_type0\\s+Sprite\\s+tab_type1", output);
        Assert.Matches("BlockItem\\s+house\\s+star\\s+star0\\s+star1\\s+star2\\s+110102\\s+house", output);
        Assert.Contains("txt_challenge \"今日剩余挑战次数：2/3\"", output);
        // The newline keeps the match to a bare btn_add node: no reset button shows while
        // challenges are left.
        Assert.DoesNotContain("btn_add\n", output);
        // The sweep-all button counts the challenges left, 2.
        Assert.Contains("Label \"扫荡2次\"", output);
        Assert.Contains("labMsg \"VIP等级达到4级解锁该功能\"", output);
    }

    // An elite stage whose challenges are used up asks to reset for 20 crystal (VIP 2: one reset a day); confirmed, the server's answer gives the three back.
    [Fact]
    public void AnUsedUpEliteStageIsResetForCrystal()
    {
        JsonNode scenario = Scenario("tests/Game.Tests/scenarios/elite36.json");
        // Entry 1 is the elite stage 110101, here with 3 of 3 challenges used.
        scenario["replies"]["11001"][0]["msg"]["instance_list"][1]["challenge_time"] = 3;
        string output = Elite(scenario, "click " + V + "/InstancePanel/txt_challenge/btn_add", "wait UI Root/message/alert", "dump UI Root/message/alert",
            "click UI Root/message/alert/btnYes", "frames 30", "dump " + V + "/InstancePanel/txt_challenge");
        Assert.Contains("labMsg \"今日已重置精英关卡0/1次，是否消耗20水晶重置当前关卡？ \"", output);
        // EndsWith works because the last dump is the counter after the reset answer.
        Assert.EndsWith("txt_challenge \"今日剩余挑战次数：3/3\"", output.Trim());
    }

    // At VIP 2's one reset a day, a second reset is refused with the VIP alert.
    [Fact]
    public void AnEliteResetBeyondTheVipLimitIsRefused()
    {
        JsonNode scenario = Scenario("tests/Game.Tests/scenarios/elite36.json");
        scenario["replies"]["11001"][0]["msg"]["instance_list"][1]["challenge_time"] = 3;
        // The day's one reset is already used, so the VIP alert shows instead of the crystal one.
        scenario["replies"]["11001"][0]["msg"]["instance_list"][1]["reset_times"] = 1;
        string output = Elite(scenario, "click " + V + "/InstancePanel/txt_challenge/btn_add", "frames 10", "dump UI Root/message/vipAlert");
        Assert.Contains("labMsg \"今日重置精英关卡1/1次，提升VIP等级可获得更多次数。\"", output);
    }

    // The elite stage fought and won with its last challenge (the server's progress push before the result): the win panel has no 再来一次 (btnAgain).
    [Fact]
    public void AnEliteStageWonWithItsLastChallengeCannotBeFoughtAgain()
    {
        string output = Elite(Scenario("tests/Game.Tests/scenarios/elite36.json"), "click " + V + "/InstancePanel/btn_fight", "frames 10", CastleTests.TroopFight,
            "wait UI Root/ui_battle/ui/BattleView/winPanel 4000", "frames 10", "dump UI Root/ui_battle/ui/BattleView/winPanel");
        // btnBack must be the win panel's first child, with btnAgain absent.
        Assert.Contains("winPanel\n  btnBack", output);
        Assert.DoesNotContain("btnAgain", output);
    }

    [Fact]
    public void AWeakerTroopLosesAndTheLosePanelGivesItsAdvice()
    {
        JsonNode scenario = Scenario();
        // Without the first hero the troop is weaker, and result 0 makes the server report a loss.
        scenario["replies"]["13001"][0]["msg"]["hero_list"].AsArray().RemoveAt(0);
        scenario["replies"]["11004"][0]["msg"]["result"] = 0;
        scenario["replies"]["10002"][0]["msg"]["attrs"][0]["value"] = 30; // team level 30: the advice of its row, items 1 to 6
        string output = Run(scenario, "wait UI Root/ui_battle/ui/BattleView/losePanel 4000", "frames 5", "dump UI Root/ui_battle/ui/BattleView/losePanel");
        Assert.Contains("losePanel", output);
        // Team level 30's advice row fills item1 to item6 only.
        Assert.Contains("item6", output);
        Assert.DoesNotContain("item7", output);
        Assert.DoesNotContain("winPanel", output);
    }

    [Fact]
    public void EnteringWithoutEnergyIsRefusedWithTheServersReason()
    {
        JsonNode scenario = Scenario();
        // return 5 is the server's reason code, shown as 体力不足.
        scenario["replies"]["11003"][0]["msg"]["return"] = 5;
        string output = Run(scenario, "frames 20", "dump UI Root/message");
        Assert.Contains("\"体力不足\"", output);
    }
}
