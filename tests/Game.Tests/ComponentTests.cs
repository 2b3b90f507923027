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
    static GameObject LoadView(string name, GameObject driver)
    {
        Environment.SetEnvironmentVariable("UNITY_ASSETS", Path.Combine(GameRun.Root, "assets"));
        var resources = new ResourceManager();
        resources.Setup(driver.AddComponent<TickManager>());
        GameObject view = null;
        resources.GetUIView(name, go => view = go);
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
        PlayerLoop.Step(0.02f);
        Assert.Equal(1f, frame.alpha); // hidden, it rests
        panel.gameObject.SetActive(true);
        var alphas = new List<float>();
        for (int i = 0; i < 40; i++) { PlayerLoop.Step(0.02f); alphas.Add(frame.alpha); }
        int low = alphas.IndexOf(alphas.Min());
        Assert.True(alphas[low] <= 0.01f && low > 10 && alphas.Last() > 0.5f, string.Join(" ", alphas));
        UnityEngine.Object.DestroyImmediate(view);
        UnityEngine.Object.DestroyImmediate(driver);
    }

    // The damage numbers of the first login's demo battle: each member's damageHUD holds a BattleHUD per kind of hit (BattleDamageTemplate rows: type, font), its label the last value.
    [Fact]
    public void BattleHitsShowTheirNumbersOverTheMembers()
    {
        string output = GameRun.Play("assets/scenarios/demo.json", CastleTests.Start("frames 100", "dump UI Root/ui_battle/ui/BattleMainView/mainPanel"));
        Assert.Matches("BattleHUD#\\d+\n *red_num \"-\\d+\"", output); // a hero hit (BeDamage)
        Assert.Matches("BattleHUD#\\d+\n *yellow_num \"-\\d+\"", output); // an enemy hit (Damage)
    }

    // The hero's detail tab (HeroDetailPanel, put on panel_detail by HeroInfoPanel) shows its template's introduction, growth and attributes; those at 0 stay hidden.
    [Fact]
    public void TheHerosDetailTabShowsItsGrowthAndAttributes()
    {
        const string V = "UI Root/ui_battle/ui/HeroView/", Items = V + "HeroMain/panel/ScrollView/itemContainer/";
        string list = BagTests.Play("assets/scenarios/hero.json", "btn_hero", "wait " + Items + "HeroItem", "dump " + V + "HeroMain");
        string item = System.Text.RegularExpressions.Regex.Match(list, "(HeroItem(#\\d+)?)\n\\s*txt_name \"狂战士\"").Groups[1].Value;
        string output = BagTests.Play("assets/scenarios/hero.json", "btn_hero", "wait " + Items + "HeroItem", "click " + Items + item, "frames 20",
            "click " + V + "HeroInfoPanel/tab_1", "dump " + V + "HeroInfoPanel/panel_detail");
        Assert.Contains("txt_intro \"剑士的介绍\"", output);
        Assert.Contains("txt_strengthGrow \"2.50\"", output);
        Assert.Contains("txt_hp \"450\"", output);
        Assert.Contains("txt_physical_attack \"31\"", output);
        Assert.DoesNotContain("tp_dodge", output);
    }
}
