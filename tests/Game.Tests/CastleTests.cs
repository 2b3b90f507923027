using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

public class CastleTests
{
    const string Login = "UI Root/ui_battle/ui/LoginView/loginPanel";

    // The start up to the main view in the castle, as a player logs in.
    internal static string Start(params string[] then)
    {
        return string.Join("\n", new[] { "frames 50", "click " + Login + "/btnRegister", "input " + Login + "/testPanel/name player1",
            "click " + Login + "/testPanel/btn0", "frames 50", "click UI Root/ui_battle/ui/LoginView/enterPanel/btnEnter", "frames 200" }.Concat(then));
    }

    // The NPC guide button the castle lists for an NPC: shown rows (open_lv <= level) ordered by sort_num, same-named siblings picked by index.
    internal static string NpcButton(string btnName, int level)
    {
        var rows = Directory.GetFiles(Path.Combine(GameRun.Root, "assets/config/templates"), "*.json")
            .Select(f => JsonNode.Parse(File.ReadAllText(f))["NpcTemplate"]).Where(t => t != null)
            .SelectMany(t => t["rows"].AsArray()).Where(r => (string)r["btn_name"] != "" && int.Parse((string)r["open_lv"]) <= level).ToList();
        int mine = (int)rows.First(r => (string)r["btn_name"] == btnName)["sort_num"];
        int k = rows.Count(r => (int)r["sort_num"] < mine);
        return "click UI Root/ui_battle/ui/MainView/npcGuidePanel/npcBtnPanel/Scroll View/Grid/btnNpc" + (k == 0 ? "" : "#" + k);
    }

    // The castle scene takes the player list from the server, walks the player to the NPC chosen in the guide panel and opens its feature,
    // which checks the team level (12 here; the pirate battle opens at 20).
    [Fact]
    public void NpcGuideWalksToTheNpcAndOpensItsFeature()
    {
        string output = GameRun.Play("assets/scenarios/castle.json", Start(
            "dump UI Root/ui_battle/ui/MainView/npcGuidePanel",
            NpcButton("血帆海盗战", 12), "frames 100",
            "dump UI Root/message", "dump Npc_141"));
        Assert.Contains("Label \"血帆海盗战\"", output);
        Assert.Contains("\"战队等级达到20级开启\"", output);
        Assert.DoesNotContain("not found: Npc_141", output);
    }
}
