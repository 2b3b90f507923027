using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Utils;
using Xunit;

// MonoBehaviours that view files or code put on GameObjects, doing their work under the player loop: in the game, or (where no dump shows it) on a view loaded through ResourceManager in this process.
public class ComponentTests
{
    /// <summary>
    /// Loads the named view through a ResourceManager whose loads are driven by a TickManager on
    /// the driver, and shows it. The driver must outlive the load, so callers destroy it after the
    /// view.
    /// </summary>
    static GameObject LoadView(string name, GameObject driver)
    {
        // The variable is set for the whole process, so later tests in it see the same assets
        // folder.
        Environment.SetEnvironmentVariable("UNITY_ASSETS", Path.Combine(GameRun.Root, "assets"));
        var resources = new ResourceManager();
        resources.Setup(driver.AddComponent<TickManager>());
        GameObject view = null;
        resources.GetUIView(name, go => view = go);
        // Steps at most 50 × 0.02 s, one second of game time. If the callback has not fired by
        // then, view is still null and SetActive throws, failing the test here.
        for (int i = 0; i < 50 && view == null; i++) PlayerLoop.Step(0.02f);
        view.SetActive(true); // as its controller shows it
        return view;
    }

    // The guide's frame (GuideView: GuideDescPanel/GuideFrame) blinks while shown: its GuideShakeController fades the sprite out and back in.
    [Fact]
    public void TheGuideFrameBlinksWhileShown()
    {
        var driver = new GameObject("Driver");
        GameObject view = LoadView("GuideView", driver);
        Transform panel = view.transform.Find("GuideDescPanel");
        UISprite frame = panel.Find("GuideFrame").GetComponent<UISprite>();
        // One step with the panel still inactive: the frame must sit at full alpha before the
        // blink starts.
        PlayerLoop.Step(0.02f);
        Assert.Equal(1f, frame.alpha); // hidden, it rests
        panel.gameObject.SetActive(true);
        var alphas = new List<float>();
        // 40 steps of 0.02 s, 0.8 s in all, sampled after each step.
        for (int i = 0; i < 40; i++) { PlayerLoop.Step(0.02f); alphas.Add(frame.alpha); }
        // The lowest alpha must reach about 0 after the 11th sample, more than 0.2 s in, and the
        // last one must be back above half. That is a fade out and in, not a cut. The samples are
        // printed on failure.
        int low = alphas.IndexOf(alphas.Min());
        Assert.True(alphas[low] <= 0.01f && low > 10 && alphas.Last() > 0.5f, string.Join(" ", alphas));
        // The view is destroyed before the driver that ticked its loads.
        UnityEngine.Object.DestroyImmediate(view);
        UnityEngine.Object.DestroyImmediate(driver);
    }

    // The damage numbers of the first login's demo battle: each member's damageHUD holds a BattleHUD per kind of hit (BattleDamageTemplate rows: type, font), its label the last value.
    [Fact]
    public void BattleHitsShowTheirNumbersOverTheMembers()
    {
        // After 100 frames of the demo battle, each BattleHUD is dumped with its label on the next
        // line, which the patterns below rely on.
        string output = GameRun.Play("assets/scenarios/demo.json", CastleTests.Start("frames 100", "dump UI Root/ui_battle/ui/BattleMainView/mainPanel"));
        Assert.Matches("BattleHUD#\\d+\n *red_num \"-\\d+\"", output); // a hero hit (BeDamage)
        Assert.Matches("BattleHUD#\\d+\n *yellow_num \"-\\d+\"", output); // an enemy hit (Damage)
    }

    // The hero's detail tab (HeroDetailPanel, put on panel_detail by HeroInfoPanel) shows its template's introduction, growth and attributes; those at 0 stay hidden.
    [Fact]
    public void TheHerosDetailTabShowsItsGrowthAndAttributes()
    {
        // The HeroItem holding 狂战士 is read from a first run's dump instead of fixed. Duplicates
        // are named HeroItem, HeroItem#1, …, so its suffix follows the list's order.
        const string V = "UI Root/ui_battle/ui/HeroView/", Items = V + "HeroMain/panel/ScrollView/itemContainer/";
        string list = BagTests.Play("assets/scenarios/hero.json", "btn_hero", "wait " + Items + "HeroItem", "dump " + V + "HeroMain");
        // Group 1 is the item's name, with its "#n" suffix or without one for the first item.
        string item = System.Text.RegularExpressions.Regex.Match(list, "(HeroItem(#\\d+)?)\n\\s*txt_name \"狂战士\"").Groups[1].Value;
        string output = BagTests.Play("assets/scenarios/hero.json", "btn_hero", "wait " + Items + "HeroItem", "click " + Items + item, "frames 20",
            "click " + V + "HeroInfoPanel/tab_1", "dump " + V + "HeroInfoPanel/panel_detail");
        Assert.Contains("txt_intro \"剑士的介绍\"", output);
        Assert.Contains("txt_strengthGrow \"2.50\"", output);
        Assert.Contains("txt_hp \"828\"", output);
        Assert.Contains("txt_physical_attack \"56 [25fb06]+20", output); // base and grown strength, and the sword's attack
        // An attribute at 0 leaves no line in the dump at all.
        Assert.DoesNotContain("tp_dodge", output);
    }

    // The rune ring (RuneRotateController on RunePanel's rotateCenter, slotGroup1 100 above it): dragged up it turns with the pointer, and released short of the next group it runs on to that group's 134° (+5 of its tween).
    [Fact]
    public void TheRuneRingTurnsByTheDragToTheNextGroup()
    {
        const string Ring = "UI Root/ui_battle/ui/RuneView/RunePanel/rotateCenter", Group = "where " + Ring + "/slotGroup1";
        string output = BagTests.Play("assets/scenarios/rune.json", "btn_rune", "wait " + Ring, Group,
            "drag " + Ring + " 100 100 0 40", "frames 10", Group, "release " + Ring, "frames 200", Group);
        // slotGroup1 at radius 100: it starts at 90°, sits at about 178° after the drag (88°
        // turned) and at about 229° once settled. That is 139° past its start, 134 + 5.
        Assert.Equal(new[] { "0 100 0", "-99.94 3.49 0", "-65.61 -75.47 0" }, System.Text.RegularExpressions.Regex.Matches(output, "slotGroup1 (.*)").Select(m => m.Groups[1].Value));
    }

    // The enchant panel's PanelDragController: a drag up on the panel, once released, switches to the next hero.
    [Fact]
    public void DraggingTheEnchantPanelSwitchesTheHero()
    {
        const string View = "UI Root/ui_battle/ui/EnchantView/", Main = View + "EnchantMainPanel";
        string output = BagTests.Play("assets/scenarios/enchant.json", "btn_enchant", "wait " + View + "EnchantHeroPanel/scrollViewAll/grid_all/HeroTroopItem#1",
            "click " + View + "EnchantHeroPanel/scrollViewAll/grid_all/HeroTroopItem", "frames 30", "dump " + Main + "/heroInfoName",
            "drag " + Main + " 100 100 0 40", "release " + Main, "frames 10", "dump " + Main + "/heroInfoName");
        // The first name is read before the drag and the second after the release.
        Assert.Equal(new[] { "狂战士", "火法师" }, System.Text.RegularExpressions.Regex.Matches(output, "heroInfoName \"(.*)\"").Select(m => m.Groups[1].Value));
    }

    // The castle's NPC guide (row 3001, style 2, at level 13) walks to the pirate captain and masks it; GuideMaskPanel's GuideClickController casts the touch
    // on the guide layer, closes the guide and opens the NPC (the pirate battle opens at 20). Without its cast the castle's touch misses the masked NPC.
    [Fact]
    public void ATouchOnTheMaskedNpcOpensItThroughTheGuide()
    {
        string output = GameRun.Play("assets/scenarios/guideNpc.json", CastleTests.Start("wait UI Root/message/GuideView/GuideMaskPanel", "frames 100",
            "dump UI Root/message", CastleTests.Msg("touch Npc_141")));
        // The finger effect under the mask panel shows that the mask is up when the touch comes.
        Assert.Contains("GuideMaskPanel\n      GuideFingerEffect", output);
        // This message can only come from the NPC opened by the touch.
        Assert.Contains("\"战队等级达到20级开启\"", output);
    }

    // Hero 31006's skill throws an axe (a P2CEffect; its effect 11040 carries a trigger collider): the hit lands only when CollisionDetecter reports the axe entering the enemy's collider, and the enemy's damage numbers show.
    [Fact]
    public void AThrownAxeHitsTheEnemyItsColliderMeets()
    {
        // The hero list of the first 13001 reply: its second entry is dropped and the first made
        // 31006.
        var scenario = InstanceTests.Scenario();
        var heroes = scenario["replies"]["13001"][0]["msg"]["hero_list"].AsArray();
        heroes.RemoveAt(1);
        heroes[0]["template_id"] = 31006;
        string output = InstanceTests.Run(scenario, "wait UI Root/ui_battle/ui/BattleMainView/mainPanel 300", "frames 600", "dump UI Root/ui_battle/ui/BattleMainView/mainPanel");
        // A yellow number is an enemy's damage, as in BattleHitsShowTheirNumbersOverTheMembers.
        Assert.Matches("BattleHUD#\\d+\n *yellow_num \"-\\d+\"", output);
    }
}
