using Xunit;

public class StoryTests
{
    // Entering an instance not yet passed plays its scene-begin story: each talk step opens the talk view; a click while the text
    // is still typing only finishes it, the next click goes on; between the second and third talks the staged steps create an actor
    // and play an effect on it; after the last talk the view closes, the speak step shows its text over the first hero (PLAYER, in
    // the talker's name too, read as the team's name) till its time is up, then the battle goes on.
    [Fact]
    public void AStorysTalksAdvanceByClickToItsEnd()
    {
        // coverPanel#1, the second cover panel, is the one that takes the clicks that move the
        // talks on.
        const string v = "UI Root/ui_battle/ui/InstanceView", talk = "UI Root/ui_battle/ui/TalkView", cover = "UI Root/ui_battle/ui/coverPanel#1";
        string output = GameRun.Play("tests/Game.Tests/scenarios/story15.json", CastleTests.Start(
            CastleTests.NpcButton("远征", 15), "wait " + v + "/ChapterPanel", "click 45001(Clone)/45002/land_1", "click 45001(Clone)/45002/land_1", "frames 10",
            "click " + v + "/BlockPanel/dragContainer/itemContainer/BlockItem/house", "frames 10", "click " + v + "/InstancePanel/btn_fight", "frames 10",
            "click " + v + "/HeroTroopPanel/Scroll View/grid_all/HeroTroopItem", "click " + v + "/HeroTroopPanel/Scroll View/grid_all/HeroTroopItem#1", "frames 5",
            "click " + v + "/HeroTroopPanel/btn_fight", "wait " + talk + " 400",
            "click " + cover, "dump " + talk, "click " + cover, "frames 5", "dump " + talk,
            "frames 40", "click " + cover, "frames 5", "wait " + talk + " 400", "dump 1031011", "dump " + talk, "frames 40", "click " + cover, "frames 5", "dump 1", "frames 50", "dump UI Root/ui_battle/ui", "dump 1"));
        // Each TalkView dump starts a piece. steps[1] is the first talk after one click, steps[2]
        // the second talk, steps[3] the third. The dump of 1031011 comes before the third TalkView
        // dump, so it lands in steps[2].
        string[] steps = output.Split("TalkView\n");
        // The first click only finished the typing, so this is still the first talk.
        Assert.Contains("talkLabel \"鬼村闹鬼好些天了\"\n  talkName \"村长\"\n  blink", steps[1]);
        Assert.Contains("model_r\n  labelBg\n  talkLabel \"交给我们吧\"\n  talkName \"雷霆战队\"", steps[2]);
        // The staged steps between the second and third talks created actor 1031011 with effect
        // 11018 on it.
        Assert.Contains("\n1031011\n  11018\n", steps[2]);
        Assert.Contains("talkLabel \"多加小心\"", steps[3]);
        Assert.Contains("\n1\n  11018(Clone)\n  TalkPanel\n    boxSprite\n    msgLabel \"雷霆战队出发\"", output);
        // The last ui dump, taken 50 frames after the speak step, must show neither talk nor speak
        // panel.
        string end = output.Substring(output.LastIndexOf("\nui\n"));
        Assert.DoesNotContain("talkLabel", end);
        Assert.DoesNotContain("TalkPanel", end);
        Assert.Contains("labTime", end);
    }
}
