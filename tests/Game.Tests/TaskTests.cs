using System.Linq;
using Xunit;

public class TaskTests
{
    const string Buttons = "UI Root/ui_battle/ui/MainView/BtnPanel/BottomRight/";
    const string Task = "UI Root/ui_battle/ui/TaskView/";

    // Logs in as a player does (the platform SDK signs in at the start), waiting for each screen, then runs the commands on the main view.
    internal static string Start(params string[] then)
    {
        const string enter = "UI Root/ui_battle/ui/LoginView/enterPanel/btnEnter";
        // The 50 frames after each wait let the screen finish opening before it is clicked.
        return string.Join("\n", new[] { "wait " + enter, "frames 50", "click " + enter, "wait UI Root/ui_battle/ui/MainView/MainPanel", "frames 50" }.Concat(then));
    }

    // The list from sc_14001 (a row without a template left out), the finish panel's rewards, the claim and the progress the server pushes back.
    [Fact]
    public void TasksAreListedClaimedAndUpdatedByThePush()
    {
        string output = GameRun.Play("assets/scenarios/task.json", Start(
            "click " + Buttons + "btn_expand", "click " + Buttons + "expand/btn_task", "wait " + Task + "mainPanel/Scroll View/Grid/taskItem#1", "frames 10",
            "dump " + Task + "mainPanel",
            "click " + Task + "mainPanel/btnGet", "wait " + Task + "finishPanel/btnConfirm", "frames 10", "dump " + Task + "finishPanel",
            "click " + Task + "finishPanel/btnConfirm", "frames 60", "dump " + Task + "mainPanel",
            "dump UI Root/ui_battle/ui/MainView/MainPanel/TopLeft/resBar/gold"));
        // Everything after the last mainPanel dump belongs to the list shown after the claim and
        // the push.
        int claimed = output.LastIndexOf("mainPanel");
        Assert.Contains("Label \"招兵买马 [E5C37B]1/3[-]\"", output.Substring(0, claimed));
        // The sc_14001 row without a template must make no third item.
        Assert.DoesNotContain("taskItem#2", output);
        Assert.Contains("taskName \"初战告捷\"", output);
        Assert.Contains("goodsNum \"X500\"", output);
        // The claimed task is gone from the list after the claim.
        Assert.DoesNotContain("初战告捷", output.Substring(claimed));
        // The server's push moves the progress from 1/3 to 2/3 without a reopen.
        Assert.Contains("Label \"招兵买马 [E5C37B]2/3[-]\"", output.Substring(claimed));
        Assert.Contains("txt_gold \"5500\"", output);
    }

    // The instance task's 前往 walks to the 远征 NPC and opens its block panel; closed with its chapter, the NPC mask points at that NPC (its guide_finger_* row).
    [Fact]
    public void GoToLeadsToTheNpcAndItsMask()
    {
        const string instance = "UI Root/ui_battle/ui/InstanceView/";
        string output = GameRun.Play("assets/scenarios/taskGoTo.json", CastleTests.Start("wait 1001",
            "click " + Buttons + "btn_expand", "click " + Buttons + "expand/btn_task", "wait " + Task + "mainPanel/btnTo", "frames 10", "click " + Task + "mainPanel/btnTo",
            "wait " + instance + "BlockPanel", "click " + instance + "BlockPanel/btn_close", "wait " + instance + "ChapterPanel", "click " + instance + "ChapterPanel/btn_close",
            "wait UI Root/message/GuideView/GuideMaskPanel", "dump UI Root/message/GuideView"));
        // The guide finger must sit under the mask that points at the NPC.
        Assert.Contains("GuideMaskPanel\n    GuideFingerEffect", output);
    }
}
