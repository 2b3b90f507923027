/*
 * Opens the team view by clicking the main view's head, passed to BagTests.Play as a full path,
 * and checks the panel before and after a rename and a head change.
 */
using Xunit;

public class BattleArmyTests
{
    const string View = "UI Root/ui_battle/ui/BattleArmyView/";

    [Fact]
    public void TeamRenamesChangesHeadAndShowsItsLevelUp()
    {
        // The seven-character name is refused with a message before any alert; the second name
        // brings the crystal alert and only its yes renames; head#1 of ChangeHead is then picked.
        string output = BagTests.Play("tests/Game.Tests/scenarios/battleArmy15.json", "UI Root/ui_battle/ui/MainView/MainPanel/TopLeft/head", "wait " + View + "MainPanel",
            "dump " + View + "MainPanel", "click " + View + "MainPanel/btnName", "frames 30", "dump " + View + "ChangeName/name",
            "input " + View + "ChangeName/name 一二三四五六七", "click " + View + "ChangeName/btnConfirm", "dump UI Root/message",
            "input " + View + "ChangeName/name 雷霆战队", "click " + View + "ChangeName/btnConfirm", "dump UI Root/message/alert",
            "click UI Root/message/alert/btnYes", "frames 50", "click " + View + "MainPanel/heroprofile", "frames 20",
            "click " + View + "ChangeHead/Grid/head#1", "frames 50", "dump UI Root/message", "dump " + View + "MainPanel");
        Assert.Contains("txt_exp \"0/1500\"", output);
        Assert.Contains("txt_friendMax \"23\"", output);
        Assert.Contains("txt_tankeval \"1/30\"", output);
        // The name input comes filled with the current name.
        Assert.Contains("name <勇敢的", output);
        Assert.Contains("\"战队名称至多6个汉字或12个英文\"", output);
        Assert.Contains("labMsg \"确定需要花费[ff5400]100水晶[-]，给站队起个[25fb06]新名字[-]？\"", output);
        Assert.Contains("\"成功\"", output);
        // pushed from level 15 to 26: the panel reads the rows of levels 25 and 26
        Assert.Matches("item1\\s*old \"25\"\\s*new \"26\"\\s*item2\\s*old \"30\"\\s*new \"40\"\\s*item3\\s*old \"80\"\\s*new \"81\"", output);
        // After the changes the panel shows the new name and the exp and friend cap of the new
        // level.
        Assert.Contains("txt_name \"雷霆战队\"", output);
        Assert.Contains("txt_exp \"0/2600\"", output);
        Assert.Contains("txt_friendMax \"30\"", output);
    }
}
