using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

public class CastleTests
{
    const string Enter = "UI Root/ui_battle/ui/LoginView/enterPanel/btnEnter";

    // The start up to the main view in the castle, as a player logs in (through the platform SDK).
    internal static string Start(params string[] then)
    {
        return string.Join("\n", new[] { "wait " + Enter, "frames 50", "click " + Enter, "frames 200" }.Concat(then));
    }

    // The troop panel the battles are handed to: picks the first two heroes and fights.
    internal const string TroopFight = "click UI Root/ui_battle/ui/InstanceView/HeroTroopPanel/Scroll View/grid_all/HeroTroopItem\n"
        + "click UI Root/ui_battle/ui/InstanceView/HeroTroopPanel/Scroll View/grid_all/HeroTroopItem#1\nframes 5\nclick UI Root/ui_battle/ui/InstanceView/HeroTroopPanel/btn_fight";

    // A command whose result is a floating message (it lives 100 frames): waits for it, dumps it and lets it go.
    internal static string Msg(string command)
    {
        return command + "\nwait UI Root/message/textMsg\ndump UI Root/message\nframes 110";
    }

    // Waits for the player in the castle, then clicks the NPC guide button the castle lists for an NPC: shown rows (open_lv <= level) ordered by sort_num, same-named siblings picked by index.
    internal static string NpcButton(string btnName, int level)
    {
        var rows = Directory.GetFiles(Path.Combine(GameRun.Root, "assets/config/templates"), "*.json")
            .Select(f => JsonNode.Parse(File.ReadAllText(f))["NpcTemplate"]).Where(t => t != null)
            .SelectMany(t => t["rows"].AsArray()).Where(r => ((string)r["btn_name"] ?? "") != "" && int.Parse((string)r["open_lv"] ?? "0") <= level).ToList();
        int mine = (int)rows.First(r => (string)r["btn_name"] == btnName)["sort_num"];
        int k = rows.Count(r => ((int?)r["sort_num"] ?? 0) < mine);
        string button = "UI Root/ui_battle/ui/MainView/npcGuidePanel/npcBtnPanel/Scroll View/Grid/btnNpc" + (k == 0 ? "" : "#" + k);
        return "wait " + button + "\nwait 1001\nframes 20\nclick " + button;
    }

    // The castle scene spawns the NPCs and the server's player list (the user and one other), walks the player to the NPC chosen in the guide panel and opens its feature,
    // which checks the team level (12 here; the pirate battle opens at 20). The server answers the walk's positions with the other player's (1002, shown at x -5)
    // far off (x 200): it walks to its terminal (none given: 0 0 0), stopping just short.
    [Fact]
    public void NpcGuideWalksToTheNpcAndOpensItsFeature()
    {
        JsonNode scenario = JsonNode.Parse(File.ReadAllText(Path.Combine(GameRun.Root, "assets/scenarios/castle.json")));
        scenario["replies"]["17005"] = JsonNode.Parse("[{\"id\": 17005, \"msg\": {\"user_id\": 1002, \"current\": {\"x\": 2000000, \"y\": 0, \"z\": 0}}}]");
        string file = Path.GetTempFileName();
        File.WriteAllText(file, scenario.ToJsonString());
        string output = GameRun.Play(file, Start(
            "dump UI Root/ui_battle/ui/MainView/npcGuidePanel",
            Msg(NpcButton("血帆海盗战", 12)), "dump Npc_141", "dump player_1002", "where player_1002"));
        File.Delete(file);
        Assert.Contains("Label \"血帆海盗战\"", output);
        Assert.Contains("\"战队等级达到20级开启\"", output);
        Assert.Contains("player_1002 -0.2 0 0", output);
        Assert.DoesNotContain("not found", output);
    }

    // A drag released on a panel over the castle is NGUI's: the player (1001, at 0 0 0) stays where it stands.
    [Fact]
    public void ADragOnAPanelDoesNotWalkThePlayer()
    {
        string list = "UI Root/ui_battle/ui/MainView/npcGuidePanel/npcBtnPanel/Scroll View";
        string output = GameRun.Play("assets/scenarios/castle.json", Start("wait 1001", "frames 20",
            "drag " + list + " 640 200 0 40", "release " + list, "frames 50", "where 1001"));
        Assert.Contains("1001 0 0 0", output);
    }

    // A touch on the scene is cast from the main camera: on the floor (its point at 3 0 -4) the player (1001) walks there, stopping just short; on an NPC it walks there and opens its feature; on the other player (player_1002 at x -5)
    // it opens the player info panel, whose compare button opens the compare panel filled from the server's two answers (2 and 3 heroes).
    [Fact]
    public void TouchOpensNpcFeatureAndPlayerInfoAndCompare()
    {
        string view = "UI Root/ui_battle/ui/CastleView";
        string output = GameRun.Play("tests/Game.Tests/scenarios/castle-heroes.json", Start("wait 1001", "frames 20", "touch 45001(Clone)/floor/point", "frames 50", "where 1001", Msg("touch Npc_141"),
            "touch player_1002", "wait " + view + "/PlayerInfoPanel", "frames 5", "click " + view + "/PlayerInfoPanel/btnCompare", "wait " + view + "/PlayerComparePanel", "frames 20", "dump " + view));
        Assert.Contains("1001 2.88 0 -3.84", output);
        Assert.Contains("\"战队等级达到20级开启\"", output);
        Assert.Contains("txt_player_name \"player2\"", output);
        Assert.Contains("fighting_capacity_txt \"4500\"", output);
        Assert.Contains("grid_head\n        HeroCompareItem\n        HeroCompareItem#1\n        HeroCompareItem#2\n      rankGrid", output);
        Assert.Contains("grid_head\n        HeroCompareItem\n        HeroCompareItem#1\n      rankGrid", output);
        Assert.DoesNotContain("not found", output);
    }
}
