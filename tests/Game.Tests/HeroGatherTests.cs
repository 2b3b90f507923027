using Xunit;

public class HeroGatherTests
{
    const string View = "UI Root/ui_battle/ui/HeroGatherView/";
    const string Block = "UI Root/ui_battle/ui/InstanceView/BlockPanel";

    // From the hero list's 图鉴: every hero by position, a never-owned one's info, skills, equipment and where to get it, whose opened block opens the block panel.
    [Fact]
    public void GatherListsEveryHeroByPositionAndShowsItsInfoAndSkills()
    {
        // Steps run in order in one session. The first dump waits for head#2 so all three heroes
        // are listed. item_1 is clicked before item_0 because item_0 leaves for the block panel.
        string output = BagTests.Play("assets/scenarios/heroGather.json", "btn_hero", "click UI Root/ui_battle/ui/HeroView/HeroMain/panel/btn_gather",
            "wait " + View + "mainPanel/scrollViewAll/grid_all/head#2", "dump " + View + "mainPanel", "click " + View + "mainPanel/btn3", "dump " + View + "mainPanel",
            "click " + View + "mainPanel/scrollViewBehind/grid_behind/head", "frames 30", "dump " + View + "heroInfoPanel",
            "click " + View + "heroInfoPanel/btnSkill", "dump " + View + "heroInfoPanel/skillPanel",
            "click " + View + "heroInfoPanel/btnEquip", "frames 10", "dump " + View + "heroInfoPanel/equipPanel",
            "click " + View + "heroInfoPanel/btnHero", "click " + View + "heroInfoPanel/infoPanel/getHero", "frames 30", "dump UI Root/ui_battle/ui/HeroView/HeroGainWay",
            "click UI Root/ui_battle/ui/HeroView/HeroGainWay/item_1", "frames 5", "dump UI Root/message",
            "click UI Root/ui_battle/ui/HeroView/HeroGainWay/item_0", "wait " + Block, "frames 20", "where " + Block + "/target");
        // [^#]* stops at the next item's "#", so each name is checked within its own head: the
        // owned hero first, then the never-owned one, then head#2.
        Assert.Matches("head\\s*name \"狂战士\"\\s*bg_own[^#]*#1\\s*name \"游侠\"\\s*bg\\s*icon_neverOwn[^#]*#2\\s*name \"火法师\"", output);
        // The behind tab (btn3) lists only 游侠, so its grid ends at the scroll bar.
        Assert.Matches("grid_behind\\s*head\\s*name \"游侠\"\\s*bg\\s*icon_neverOwn\\s*icon\\s*scrollBarBehind", output);
        Assert.Contains("type \"定位：[ffffff]辅助[-]\"", output);
        Assert.Matches("stateNeverOwnIcon\\s*getHero", output);
        Assert.Contains("skillName \"狂战士技能四\"", output);
        // where to get the never-owned hero: its name and the soul stones owned against those needed
        Assert.Matches("HeroGainWay\\s*txt_name \"游侠\"\\s*txt_num \"\\(\\[00ff00\\]12\\[-\\]/10\\)\"", output);
        // its soul stone's blocks: 鬼门关 not open yet, 鬼村 (passed) opens the block panel marked on it
        Assert.Matches("item_0\\s*txt_1 \"第1章\"\\s*txt_2 \"鬼村\"\\s*icon\\s*item_1\\s*txt_1 \"第1章\"\\s*txt_2 \"鬼门关\"", output);
        Assert.Contains("textMsg \"副本未开启\"", output);
        // and the elite block that drops it, not open yet
        Assert.Matches("item_2\\s*txt_1 \"第1章    \\[ff0000\\]精英\\[-\\]    \\[ff0000\\]未开启\"\\s*txt_2 \"鬼王洞深处\"", output);
        // The marker's position after the block panel has had 20 frames to show.
        Assert.Contains(Block + "/target 0 90 0", output);
        // the equipment of each quality, white to purple+3
        Assert.Matches("Equip_item#9\\s*equipLabel \"\\[ff00d8\\]紫色\\+3\\[-\\]\"\\s*equip_item_1", output);
    }
}
