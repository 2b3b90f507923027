/*
 * Drives the castle's 远征 NPC into chapter 1's second block, picks two troop heroes and waits out
 * the battle's win, then drags the rocker pad and reads hero 1's position with "where 1" before,
 * during and after the drag.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class JoysTests
{
    // The instance opens the joystick; after the fight, pressed and pulled up it walks the leader (hero 1) forward each frame until released.
    [Fact]
    public void TheJoystickWalksTheLeaderUntilReleased()
    {
        const string v = "UI Root/ui_battle/ui/InstanceView", pad = "UI Root/ui_battle/ui/RockerView/panelBg";
        string output = GameRun.Play("assets/scenarios/instance.json", CastleTests.Start(CastleTests.NpcButton("远征", 12), "wait " + v + "/ChapterPanel",
            "click 45001(Clone)/45002/land_1", "click 45001(Clone)/45002/land_1", "frames 10", "click " + v + "/BlockPanel/dragContainer/itemContainer/BlockItem#1/house",
            "frames 10", "click " + v + "/InstancePanel/btn_fight", "frames 10", "click " + v + "/HeroTroopPanel/Scroll View/grid_all/HeroTroopItem",
            "click " + v + "/HeroTroopPanel/Scroll View/grid_all/HeroTroopItem#1", "frames 5", "click " + v + "/HeroTroopPanel/btn_fight",
            "wait UI Root/ui_battle/ui/BattleView/winPanel 4000", "frames 300", "where 1",
            "drag " + pad + " 100 100 0 40", "frames 20", "where 1", "release " + pad, "frames 5", "where 1", "frames 20", "where 1"));
        // Reads the four "where 1" lines in order: still at the origin, 3.2 along z after 20 held
        // frames (0.16 a frame), 0.16 further by 5 frames after release, then unchanged over the
        // last 20 frames, so the walk stops.
        Assert.Equal(new[] { "0 0 0", "0 0 3.2", "0 0 3.36", "0 0 3.36" }, Regex.Matches(output, "(?m)^1 (.*)$").Select(m => m.Groups[1].Value));
    }
}
