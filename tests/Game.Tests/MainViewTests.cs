using Xunit;

public class MainViewTests
{
    internal const string Main = "UI Root/ui_battle/ui/MainView/";
    const string Npc = Main + "npcGuidePanel/npcBtnPanel/Scroll View/Grid";

    // Logs in as a player does (to the main view), then runs the commands.
    internal static string Play(string scenario, params string[] commands)
    {
        const string login = "UI Root/ui_battle/ui/LoginView/";
        return GameRun.Play(scenario, string.Join("\n", "frames 50", "click " + login + "loginPanel/btnRegister",
            "input " + login + "loginPanel/testPanel/name player1", "click " + login + "loginPanel/testPanel/btn0", "frames 50",
            "click " + login + "enterPanel/btnEnter", "wait " + Main + "MainPanel", "frames 50", string.Join("\n", commands)));
    }

    // The NPC buttons follow the level (open_lv) and the server's notices (times left, red badge); a menu button opens its module.
    [Fact]
    public void NpcButtonsFollowLevelAndNoticesAndMenuButtonsOpenModules()
    {
        string output = Play("assets/scenarios/mainview.json",
            "dump " + Npc, "click " + Main + "MainPanel/TopLeft/btn_sign", "wait " + Main + "MainPanel/TopLeft/btn_vip", "frames 20", "dump " + Npc,
            "click " + Main + "BtnPanel/BottomRight/btn_expand", "click " + Main + "BtnPanel/BottomRight/expand/btn_bag", "frames 30",
            "dump UI Root/ui_battle/ui");
        string[] lists = output.Split("Grid\n  btnNpc\n");
        Assert.Contains("Label \"天梯(2/5)\"\n", lists[1]);
        Assert.DoesNotContain("炼金", lists[1]);
        Assert.Contains("Label \"天梯([ff0000]0[-]/5)\"\n    red\n", lists[2]);
        Assert.Contains("Label \"炼金\"", lists[2]);
        Assert.Contains("  BagView\n", output);
    }
}
