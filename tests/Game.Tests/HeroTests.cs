using System.Text.RegularExpressions;
using Xunit;

public class HeroTests
{
    const string View = "UI Root/ui_battle/ui/HeroView/";
    const string Items = View + "HeroMain/panel/ScrollView/itemContainer/";
    const string Info = View + "HeroInfoPanel/";
    const string Skill = Info + "panel_skill";
    const string Bag = "UI Root/ui_battle/ui/BagView/";

    // The list item (HeroItem, HeroItem#1 ...) that shows the named hero; the list also holds other modules' hero rows.
    static string ItemOf(string dump, string name)
    {
        // The name goes straight into the pattern, and the group captures the item line just above
        // it. With no match the group is empty and the path ends at the container.
        return Items + Regex.Match(dump, @"(HeroItem(#\d+)?)\n\s*txt_name """ + name + "\"").Groups[1].Value;
    }

    // The hero list, a hero levelled up with exp items, equipped (an equipment not owned shows where to get it), a skill upgraded and a star up asked.
    [Fact]
    public void HeroesListLevelUpWithExpItemsWearEquipmentUpgradeSkillsAndStarUp()
    {
        string list = BagTests.Play("assets/scenarios/hero.json", "btn_hero", "wait " + Items + "HeroItem", "dump " + View + "HeroMain");
        Assert.Matches("txt_name \"狂战士\"\\s*icon\\s*txt_lv \"10\"", list);
        Assert.Matches("txt_name \"火法师\"\\s*icon\\s*txt_lv \"8\"", list);
        Assert.Matches("txt_name \"游侠\"[^#]*stone\\s*txt \"12/10\"", list);
        Assert.Matches("txt_name \"剑士\"[^#]*stone\\s*txt \"0/10\"", list); // a battle hero's soul stones, none owned

        // Item paths come from the first run's dump, so hero36.json must list 火法师 and 狂战士 at the
        // same positions as hero.json. 火法师's star up is tried first to get the stone refusal.
        string output = BagTests.Play("tests/Game.Tests/scenarios/hero36.json", "btn_hero", "wait " + Items + "HeroItem",
            "click " + ItemOf(list, "火法师"), "frames 20", "click " + Info + "panel_grow/btn_evolve", "dump UI Root/message",
            "click " + Info + "btn_close", "frames 20", "click " + ItemOf(list, "狂战士"), "frames 20", "dump " + View + "HeroInfoPanel",
            "click " + Info + "btn_exp", "frames 50", "click " + Bag + "mainPanel/main/Scroll View/Grid/goodsItem", "frames 20",
            "click " + Bag + "infoPanel/gridBtn/btnUse", "frames 20", "click " + Bag + "usePanel/Scroll View/Grid/item", "frames 50",
            "dump " + Bag + "usePanel/Scroll View/Grid/item", "dump " + Info + "txt_lv", "dump " + Info + "txt_power",
            "click " + Info + "equip/equip_4", "frames 20", "dump " + Bag + "hcInfoPanel", "click " + Bag + "hcInfoPanel/btnEquip", "frames 50",
            "dump " + Info + "equip", "dump " + Info + "txt_power",
            "click " + Info + "equip/equip_2", "frames 20", "click " + Bag + "hcInfoPanel/btnHc", "frames 20", "dump " + Bag + "hcPanel/panel2",
            "click " + Bag + "hcPanel/btnClose", "click " + Bag + "hcInfoPanel/btnClose", "frames 20", "click " + Info + "tab_2", "dump " + Skill, "click " + Skill + "/items/skill_1/btn_add1", "frames 30", "dump " + Skill,
            "drag " + Skill + "/items/skill_1/GameObject 0 0 0 0", "dump " + View + "SkillInfoPanel", "release " + Skill + "/items/skill_1/GameObject",
            "click " + Skill + "/items/skill_1/btn_add1", "dump UI Root/message",
            "click " + Info + "tab_0", "click " + Info + "panel_grow/btn_evolve", "dump UI Root/message/alert", "click UI Root/message/alert/btnYes", "frames 40",
            "dump " + View + "HeroEvolve");
        Assert.Contains("\"灵魂石不足\"", output);
        // at team level 36 the hero at level 35: its base attributes in its power, the exp of its level's row
        Assert.Contains("txt_power \"326\"", output);
        Assert.Contains("txt \"50/3500\"", output);
        // One exp item takes the level-35 hero to 36, the team level.
        Assert.Matches("name \"狂战士\"\\s*expFull \"\"\\s*lv \"36\"", output);
        // Going from level 35 to 36 raises the power from 326 to 333.
        Assert.Contains("txt_lv \"36\"\ntxt_power \"333\"", output);
        Assert.Contains("goodsName \"护腕\"", output);
        Assert.Contains("tipLab \"[00ff00]装备后与该英雄绑定[-]\"", output);
        Assert.Matches("equip_4\\s*icon\\s*icon_quality\\s*star", output);
        Assert.Contains("txt_power \"373\"", output); // 护腕's magical defence
        // 获取途径 of the leather armour not owned: the block that drops it
        Assert.Matches("panel2[^#]*fromItem\\s*txt_1 \"第1章\"\\s*txt_2 \"鬼村\"", output);
        Assert.Contains("txt_lock \"进阶到蓝色后解锁\"", output);
        Assert.Contains("txt_time \"技能点数：[25fb06]1[-](技能点已满)\"", output);
        // The first add spends the one skill point. Skill one goes from LV.1 costing 100 to lv.2
        // costing 200, so the second add is refused with 技能点不足.
        Assert.Matches("狂战士技能一\"\\s*txt_skill_lv \"LV.1\"\\s*cost\\s*txt_cost \"100\"", output);
        Assert.Matches("狂战士技能一\"\\s*txt_skill_lv \"lv.2\"\\s*cost\\s*txt_cost \"200\"", output);
        Assert.Matches("txt_desc \"技能111\"\\s*txt_attribute \"造成60点伤害\"", output);
        Assert.Contains("\"技能点不足\"", output);
        Assert.Contains("labMsg \"确定消耗[ff5400]10灵魂石[-]、[ff5400]1000金币[-]，将[25fb06]狂战士[-]升至[25fb06]2星[-]？\"", output);
        Assert.Contains("txt_strength_new \"3 [25fb06](力量+18.00)[-]\"", output);
    }

    // A hero whose soul stones are enough is called from the list: the new-hero panel shows it, and it joins the list with the server's stars.
    [Fact]
    public void CalledHeroShowsTheNewHeroPanelAndJoinsTheList()
    {
        // In heroCall.json the first list item is the hero whose stones suffice.
        // Items.TrimEnd('/') dumps the container itself.
        string output = BagTests.Play("tests/Game.Tests/scenarios/heroCall.json", "btn_hero", "wait " + Items + "HeroItem",
            "click " + Items + "HeroItem", "wait UI Root/message/alert", "dump UI Root/message/alert", "click UI Root/message/alert/btnYes",
            "wait " + View + "HeroNew", "frames 20", "dump " + View + "HeroNew", "click " + View + "HeroNew/bg", "frames 30", "dump " + Items.TrimEnd('/'));
        Assert.Contains("labMsg \"你确定召唤[25fb06]游侠[-]吗？\"", output);
        Assert.Contains("txt_name_1 \"游侠\"", output);
        // The two star nodes, star_0 and star_1, are the stars the server sends.
        Assert.Matches("txt_name \"游侠\"\\s*icon\\s*txt_lv \"1\"\\s*star\\s*star_0\\s*star_1\\s*sp_quality", output);
    }
}
