using System;
using System.IO;
using Xunit;

public class SetTests
{
    // The team panel's setting button opens the settings; music off mutes the playing music and is kept in PlayerPrefs, so the next start plays it muted.
    [Fact]
    public void MusicOffMutesTheMusicAndStaysOffAtTheNextStart()
    {
        const string army = "UI Root/ui_battle/ui/BattleArmyView/MainPanel", panel = "UI Root/ui_battle/ui/SetView/mainPanel";
        string prefs = Path.GetTempFileName();
        File.WriteAllText(prefs, "{}");
        Action<string> keep = cdn => File.CreateSymbolicLink(Path.Combine(cdn, "../prefs.json"), prefs);
        try
        {
            string first = GameRun.Play("assets/scenarios/battleArmy.json", TaskTests.Start("dump 72003(Clone)", "click " + MainViewTests.Main + "MainPanel/TopLeft/head",
                "wait " + army, "frames 5", "click " + army + "/btn_Setting", "wait " + panel, "frames 5", "click " + panel + "/btnMusic", "dump 72003(Clone)"), keep);
            string second = GameRun.Play("assets/scenarios/battleArmy.json", TaskTests.Start("dump 72003(Clone)"), keep);
            Assert.Equal("72003(Clone)\n72003(Clone) muted\n", first);
            Assert.Equal("72003(Clone) muted\n", second);
        }
        finally { File.Delete(prefs); }
    }
}
