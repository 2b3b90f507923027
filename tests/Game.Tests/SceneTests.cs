using Xunit;

public class SceneTests
{
    // A feature that takes the player out of the castle loads its scene (music and castle UI follow sceneReady); closing it brings the castle back.
    [Fact]
    public void EnteringAndLeavingAScene()
    {
        string output = GameRun.Play("assets/scenarios/pirate.json", CastleTests.Start(CastleTests.NpcButton("血帆海盗战", 25), "frames 150", "dump",
            "click UI Root/ui_battle/ui/PirateBattleView/mainPanel/btnClose", "frames 200", "dump"));
        // Each full dump starts with UI Root and its Camera. dumps[1] is taken in the pirate
        // scene, dumps[2] back in the castle.
        string[] dumps = output.Split("UI Root\n  Camera\n");
        Assert.Contains("\n45004(Clone)", dumps[1]);
        Assert.Contains("\n72001(Clone)", dumps[1]);
        Assert.DoesNotContain("45001(Clone)", dumps[1]);
        Assert.DoesNotContain("MainPanel", dumps[1]);
        Assert.DoesNotContain("nobattle", dumps[1]);
        Assert.Contains("\n45001(Clone)", dumps[2]);
        Assert.Contains("\n72003(Clone)", dumps[2]);
        Assert.Contains("MainPanel", dumps[2]);
        // The leading newline and the indentation pin nobattle at this depth, not just anywhere in
        // the text.
        Assert.Contains("\n    nobattle", dumps[2]);
        Assert.DoesNotContain("45004", dumps[2]);
    }
}
