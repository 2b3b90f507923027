using Xunit;

public class MainViewTests
{
    internal const string Main = "UI Root/ui_battle/ui/MainView/";
    const string Line = Main + "MainPanel/LineSwitchPanel";
    const string Npc = Main + "npcGuidePanel/npcBtnPanel/Scroll View/Grid";

    // Logs in as a player does (the platform SDK's account, to the main view), then runs the commands.
    internal static string Play(string scenario, params string[] commands)
    {
        return GameRun.Play(scenario, TaskTests.Start(commands));
    }

    // The NPC buttons follow the level (open_lv) and the server's notices (times left, red badge); a menu button opens its module, the line switch names the line picked.
    [Fact]
    public void NpcButtonsFollowLevelAndNoticesAndMenuButtonsOpenModules()
    {
        string output = Play("assets/scenarios/mainview.json",
            "click " + Main + "BtnPanel/BottomRight/btn_expand", "click " + Main + "BtnPanel/BottomRight/expand/btn_bag", "wait UI Root/ui_battle/ui/BagView",
            "dump UI Root/ui_battle/ui", "click " + Line + "/curr_line_btn", "click " + Line + "/LineSwitchCanvas/btn_line_3", "dump " + Line,
            "dump " + Npc, "click " + Main + "MainPanel/TopLeft/btn_sign", "wait " + Main + "MainPanel/TopLeft/btn_vip", "frames 20", "dump " + Npc);
        // Splitting on the grid header puts the first NPC dump in lists[1] and the second in
        // lists[2]. The asserts therefore need exactly two "dump " + Npc commands, in this order.
        string[] lists = output.Split("Grid\n  btnNpc\n");
        Assert.Contains("Label \"天梯(2/5)\"\n", lists[1]);
        Assert.DoesNotContain("炼金", lists[1]);
        Assert.Contains("Label \"天梯([ff0000]0[-]/5)\"\n    red\n", lists[2]);
        Assert.Contains("Label \"炼金\"", lists[2]);
        Assert.Contains("  BagView\n", output);
        Assert.Contains("curr_line_txt \"3线\"", output);
    }

    // Badges (task 2, rune 4, hero 8) are bits of one flag: showing one keeps the others, hiding one clears only it.
    [Fact]
    public void RedPointsSetAndClearTheirOwnBitOnly()
    {
        var model = new MainViewModel();
        model.ShowRedPoint(2, true);
        model.ShowRedPoint(8, true);
        model.ShowRedPoint(2, false);
        model.ShowRedPoint(4, false);
        // 2 then 8 makes 10. Hiding 2 leaves 8. Hiding 4, which was never set, must change
        // nothing.
        Assert.Equal(8, model.redPointFlag);
    }
}
