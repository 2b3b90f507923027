using Xunit;

public class HeroGatherTests
{
    const string View = "UI Root/ui_battle/ui/HeroGatherView/";

    [Fact]
    public void GatherListsEveryHeroByPositionAndShowsItsInfoAndSkills()
    {
        string output = BagTests.Play("assets/scenarios/heroGather.json", "btn_hero", "click UI Root/ui_battle/ui/HeroView/HeroMain/panel/btn_gather",
            "wait " + View + "mainPanel/scrollViewAll/grid_all/head#2", "dump " + View + "mainPanel", "click " + View + "mainPanel/btn3", "dump " + View + "mainPanel",
            "click " + View + "mainPanel/scrollViewBehind/grid_behind/head", "frames 30", "dump " + View + "heroInfoPanel",
            "click " + View + "heroInfoPanel/btnSkill", "dump " + View + "heroInfoPanel/skillPanel",
            "click " + View + "heroInfoPanel/btnEquip", "frames 10", "dump " + View + "heroInfoPanel/equipPanel",
            "click " + View + "heroInfoPanel/btnHero", "click " + View + "heroInfoPanel/infoPanel/getHero", "frames 30", "dump UI Root/ui_battle/ui/HeroView/HeroGainWay");
        Assert.Matches("head\\s*name \"狂战士\"\\s*bg_own[^#]*#1\\s*name \"游侠\"\\s*bg\\s*icon_neverOwn[^#]*#2\\s*name \"火法师\"", output);
        Assert.Matches("grid_behind\\s*head\\s*name \"游侠\"\\s*bg\\s*icon_neverOwn\\s*icon\\s*scrollBarBehind", output);
        Assert.Contains("type \"定位：[ffffff]辅助[-]\"", output);
        Assert.Matches("stateNeverOwnIcon\\s*getHero", output);
        Assert.Contains("skillName \"狂战士技能四\"", output);
        // where to get the never-owned hero: its name and the soul stones owned against those needed
        Assert.Matches("HeroGainWay\\s*txt_name \"游侠\"\\s*txt_num \"\\(\\[00ff00\\]12\\[-\\]/10\\)\"", output);
        // the equipment of each quality, white to purple+3
        Assert.Matches("Equip_item#9\\s*equipLabel \"\\[ff00d8\\]紫色\\+3\\[-\\]\"\\s*equip_item_1", output);
    }
}
