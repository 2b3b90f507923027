/*
 * Opens the team panel from the main view's head, then dumps the settings panel before and after
 * pressing its setting button.
 */
using Xunit;

public class SetTests
{
    // The team panel's setting button (设置) opens the settings panel.
    [Fact]
    public void TheTeamPanelsSettingButtonOpensTheSettings()
    {
        const string army = "UI Root/ui_battle/ui/BattleArmyView/MainPanel", panel = "UI Root/ui_battle/ui/SetView/mainPanel";
        string output = GameRun.Play("assets/scenarios/battleArmy.json", TaskTests.Start("click " + MainViewTests.Main + "MainPanel/TopLeft/head",
            "wait " + army, "frames 5", "dump " + panel, "click " + army + "/btn_Setting", "wait " + panel, "frames 5", "dump " + panel));
        // The first dump finds nothing, so output begins with not found, then the panel.
        Assert.StartsWith("not found: " + panel + "\nmainPanel\n  labLog", output);
    }
}
