using System.Text.Json.Nodes;
using Xunit;

public class GuideTests
{
    const string Desc = "UI Root/message/GuideView/GuideDescPanel";

    // The guide rows of group 1 run on the main view and the task panel, each step lifting its target into the guide;
    // a click on the mask does not advance; group 2, done by the server's state, never shows.
    [Fact]
    public void GuideStepsAdvanceByClicksOnTheirTargets()
    {
        // Order: a mask click between the first two dumps, then a click on each lifted target.
        // Each step's panel is dumped.
        string output = GameRun.Play("assets/scenarios/guide.json", TaskTests.Start("wait " + Desc + "/btn_expand", "frames 10", "dump " + Desc,
            "click UI Root/message/GuideView/coverPanel", "frames 5", "dump " + Desc,
            "click " + Desc + "/btn_expand", "wait " + Desc + "/btn_task", "frames 10", "dump " + Desc,
            "click " + Desc + "/btn_task", "wait " + Desc + "/btnGet", "frames 10", "dump " + Desc,
            "click " + Desc + "/btnGet", "frames 30", "dump UI Root/message", "dump UI Root/ui_battle/ui/TaskView/finishPanel/taskName"));
        // steps[1] to steps[4] are the four desc dumps, and steps[4] runs on to the end of the
        // output.
        string[] steps = output.Split("GuideDescPanel\n");
        Assert.Contains("dialogTxt \"指挥官，点这里展开功能菜单\"", steps[1]);
        // Still btn_expand after the mask click: the step did not advance.
        Assert.Contains("\n  btn_expand", steps[2]);
        Assert.Contains("dialogTxt \"看看有什么任务可以做\"", steps[3]);
        Assert.Contains("\n  btn_task", steps[3]);
        Assert.Contains("\n  btnGet", steps[4]);
        // Group 2's text never appears anywhere in the run.
        Assert.DoesNotContain("每天记得签到", output);
        Assert.Contains("taskName \"初战告捷\"", output);
        // The message dump after the claim holds no desc panel: the guide is closed.
        Assert.DoesNotContain("GuideDescPanel", steps[4].Substring(steps[4].IndexOf("message")));
    }

    // Groups 1-3 done by the server's state, the team pushed from level 12 to 14: once the team's level-up panel is closed, the level-up guide of level 14 shows.
    [Fact]
    public void ATeamLevelPushShowsTheLevelUpGuide()
    {
        const string levelUp = "UI Root/message/BattleArmyLevelUpView/LevelUp";
        // The level-up panel must be clicked closed before the guide's panel is awaited.
        string output = GameRun.Play("tests/Game.Tests/scenarios/guideLevelUp.json", TaskTests.Start("wait " + levelUp, "frames 10", "click " + levelUp,
            "wait UI Root/message/GuideView/GuideLevelUpPanel", "frames 10", "dump UI Root/message/GuideView"));
        Assert.Contains("rewardTxt \"战队升到14级，远征开放了\"", output);
    }

    // Task 102 finished (state 1): its guide leads from the main view to the task panel and claims it from the guide's copy of btnGet.
    [Fact]
    public void AFinishedQuestLeadsToItsAward()
    {
        string output = GameRun.Play("tests/Game.Tests/scenarios/guideQuest.json", TaskTests.Start("wait " + Desc + "/btn_expand", "frames 10", "dump " + Desc,
            "click " + Desc + "/btn_expand", "wait " + Desc + "/btn_task", "frames 10", "click " + Desc + "/btn_task", "wait " + Desc + "/btnGet", "frames 10",
            "click " + Desc + "/btnGet", "frames 30", "dump UI Root/ui_battle/ui/TaskView/finishPanel/taskName"));
        Assert.Contains("dialogTxt \"招兵买马完成了，去看看任务\"", output);
        Assert.Contains("taskName \"招兵买马\"", output);
    }

    // Five 初级经验药水 in the bag: the item count's guide leads from the main view to the bag.
    [Fact]
    public void AnItemCountLeadsToTheBag()
    {
        string output = GameRun.Play("tests/Game.Tests/scenarios/guideItem.json", TaskTests.Start("wait " + Desc + "/btn_expand", "frames 10", "dump " + Desc,
            "click " + Desc + "/btn_expand", "wait " + Desc + "/btn_bag", "frames 10", "click " + Desc + "/btn_bag", "wait UI Root/ui_battle/ui/BagView/mainPanel"));
        Assert.Contains("dialogTxt \"经验药水攒够五瓶了，展开菜单\"", output);
        Assert.DoesNotContain("not there", output);
    }

    // Block 10104 (scene 41006, guide 39 not done: the first battle): the monster arrow (row 5301) masks the way to the boss; when the boss casts its burst,
    // hero 31017's burst is filled and its tip (row 39, break_battle) pauses the battle on the hero's glow until the glow is clicked and the burst cast.
    [Fact]
    public void TheFirstBattleShowsTheMonsterArrowAndPausesForTheSpellTip()
    {
        const string main = "UI Root/ui_battle/ui/BattleMainView/mainPanel/";
        // The run waits up to 800 for the arrow's mask, then up to 2000 for the glow.
        string output = InstanceTests.RunBlock(InstanceTests.Scenario("tests/Game.Tests/scenarios/guideInstance.json"), "BlockItem",
            "wait UI Root/message/GuideView/GuideMaskPanel 800", "dump UI Root/message",
            "wait " + Desc + "/glow 2000", "frames 20", "dump " + Desc, "dump " + main + "time", "frames 100", "dump " + main + "time",
            "click " + Desc + "/glow", "frames 100", "dump " + main + "time", "dump " + main + "heroPanel");
        Assert.Contains("GuideMaskPanel\n      GuideFingerEffect", output);
        Assert.Contains("dialogTxt \"鬼王在放大招，快点头像放出火枪手的大招\"", output);
        // Times 0 and 1 are 100 frames apart but equal: the battle is paused. Time 2, after the
        // glow click, differs: it has resumed.
        var times = System.Text.RegularExpressions.Regex.Matches(output, "labTime \"([^\"]*)\"");
        Assert.Equal(times[0].Groups[1].Value, times[1].Groups[1].Value);
        Assert.NotEqual(times[1].Groups[1].Value, times[2].Groups[1].Value);
        // the burst cast: 31017's fury spent
        Assert.Matches("heroItem#1(\n .*)*\n +mp \\(0(\\.\\d+)?\\)", output);
    }

    // Chapter 1 through 10104 passed and elite 110104 passed: on the block panel the chapter's guide points at the elite tab, then the difficulty's at the first elite block.
    [Fact]
    public void APassedChapterLeadsToTheEliteTab()
    {
        JsonNode scenario = InstanceTests.Scenario("tests/Game.Tests/scenarios/guideInstance.json");
        foreach (int id in new[] { 10104, 110104 })
        {
            // Each id is marked passed, with evaluate 2 and one challenge.
            scenario["replies"]["11001"][0]["msg"]["instance_list"].AsArray().Add(JsonNode.Parse("{\"instance_id\": " + id + ", \"evaluate\": 2, \"challenge_time\": 1}"));
        }
        string output = InstanceTests.Island(scenario, "wait " + Desc + "/tab_type1", "frames 10", "dump " + Desc,
            "click " + Desc + "/tab_type1", "wait " + Desc + "/house", "frames 10", "dump " + Desc);
        Assert.Contains("dialogTxt \"鬼王殿打下来了，去精英关卡看看\"", output);
        Assert.Contains("dialogTxt \"精英关卡打过一次了，再来挑战吧\"", output);
        Assert.DoesNotContain("not there", output);
    }

    // Level 15, hero 31011 without equipment and its six pieces in the bag: the NPC guide masks the pirate captain, the hero item's guide leads to
    // the hero panel, where the full equipment's guide points at 31011.
    [Fact]
    public void EquipmentInTheBagLeadsToTheHero()
    {
        string output = GameRun.Play("tests/Game.Tests/scenarios/guideHero.json", TaskTests.Start("wait " + Desc + "/btn_expand", "frames 10", "dump UI Root/message",
            "click " + Desc + "/btn_expand", "wait " + Desc + "/btn_hero", "frames 10", "click " + Desc + "/btn_hero", "wait " + Desc + "/HeroItem", "frames 10", "dump " + Desc));
        Assert.Contains("GuideMaskPanel\n      GuideFingerEffect", output);
        Assert.Contains("dialogTxt \"背包里有狂战士能穿的铁剑\"", output);
        // "[^#]*" stops at any numbered item, so the tip must be followed by the first HeroItem,
        // and it must hold 狂战士.
        Assert.Matches("dialogTxt \"狂战士的装备凑齐了，快去穿上\"[^#]*HeroItem\\s+txt_name \"狂战士\"", output);
    }
}
