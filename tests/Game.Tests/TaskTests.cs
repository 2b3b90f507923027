using Xunit;

public class TaskTests
{
    const string Buttons = "UI Root/ui_battle/ui/MainView/BtnPanel/BottomRight/";
    const string Task = "UI Root/ui_battle/ui/TaskView/";

    // The list from sc_14001 (a row without a template left out), the finish panel's rewards, the claim and the progress the server pushes back.
    [Fact]
    public void TasksAreListedClaimedAndUpdatedByThePush()
    {
        string output = GameRun.Play("assets/scenarios/task.json", CastleTests.Start(
            "click " + Buttons + "btn_expand", "click " + Buttons + "expand/btn_task", "frames 20",
            "dump " + Task + "mainPanel",
            "click " + Task + "mainPanel/btnGet", "frames 20", "dump " + Task + "finishPanel",
            "click " + Task + "finishPanel/btnConfirm", "frames 30", "dump " + Task + "mainPanel",
            "dump UI Root/ui_battle/ui/MainView/MainPanel/TopLeft/resBar/gold"));
        int claimed = output.LastIndexOf("mainPanel");
        Assert.Contains("Label \"招兵买马 [E5C37B]1/3[-]\"", output.Substring(0, claimed));
        Assert.DoesNotContain("taskItem#2", output);
        Assert.Contains("taskName \"初战告捷\"", output);
        Assert.Contains("goodsNum \"X500\"", output);
        Assert.DoesNotContain("初战告捷", output.Substring(claimed));
        Assert.Contains("Label \"招兵买马 [E5C37B]2/3[-]\"", output.Substring(claimed));
        Assert.Contains("txt_gold \"5500\"", output);
    }
}
