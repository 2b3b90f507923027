/*
 * Drives the rune view through scripted clicks and dumps to check three things: how runes are
 * listed by type, how socketing and unsocketing work with their messages and totals, and how
 * socketed runes raise a hero's power. It also calls RuneModel directly to check when a rune may
 * be socketed.
 */
using System.Collections.Generic;
using Xunit;

public class RuneTests
{
    const string Panel = "UI Root/ui_battle/ui/RuneView/RunePanel/";
    const string Slots = Panel + "rotateCenter/";

    /// <summary>
    /// Browses the carve and elite tables, tries a level-locked slot, sockets a rune into an open
    /// slot through the confirm alert, then unsocks the elite slot and checks the panel's totals.
    /// </summary>
    [Fact]
    public void RunesListByTypeAndSocketIntoOpenSlotsOnly()
    {
        // slotGroup3 only brings the level-40 refusal, while slotGroup1 is open and goes on to the
        // confirm alert.
        string output = BagTests.Play("assets/scenarios/rune.json", "btn_rune", "wait " + Panel + "tableCarve/RuneTypeCellAttack/Tween/scrollView/gridSub/RuneItemCell",
            "dump " + Panel + "tableCarve", "click " + Panel + "btnElite", "frames 5", "dump " + Panel + "tableElite",
            "click " + Slots + "slotGroup3/carve1/RuneCarveSlot", "dump UI Root/message",
            "click " + Slots + "slotGroup1/carve1/RuneCarveSlot", "frames 5", "dump UI Root/message/alert",
            "click UI Root/message/alert/btnYes", "frames 50", "dump UI Root/message",
            "click " + Slots + "slotGroup1/elite/RuneEliteSlot", "frames 5", "dump UI Root/ui_battle/ui/RuneView/RuneUnSockPanel",
            "click UI Root/ui_battle/ui/RuneView/RuneUnSockPanel/btnConfirm", "frames 50", "dump UI Root/message",
            "dump UI Root/ui_battle/ui/RuneView/RunePanel");
        // Names keep their colour markup, so the asserts match the raw label text.
        Assert.Contains("txtName \"[ffd619]攻击雕纹II[-]\"", output);
        Assert.Contains("txtCount \"x2\"", output);
        Assert.Contains("txtName \"[ffd619]生命精华I[-]\"", output);
        Assert.Contains("txtOpenLv \"40级开放\"", output);
        Assert.Contains("\"战队等级达到40级开启！\"", output);
        Assert.Contains("labMsg \"是否镶嵌攻击雕纹I？\"", output);
        Assert.Contains("\"镶嵌成功!\"", output);
        Assert.Contains("txtProperty \"最大生命值:   [ff5400]+100[-]\"", output);
        Assert.Contains("\"拆除成功!\"", output);
        Assert.Contains("txtTotalProperty3 \"最大生命值:[ff5400]+100[-]\"", output);
        Assert.Contains("txtTotalProperty0 \"物理攻击力:[ff5400]+0[-]\"", output);
    }

    // At team level 36 the socketed runes' attributes reach the heroes: the power of the level-35 hero grows by the attack rune
    // the server lists socketed when the rune view asks again (physical attack +10: 0.6 a point).
    [Fact]
    public void SocketedRunesAddToTheHerosPower()
    {
        const string buttons = MainViewTests.Main + "BtnPanel/BottomRight/expand/", hero = "UI Root/ui_battle/ui/HeroView/";
        // One newline-joined string lets the same hero-power readout run before the rune view
        // opens and again after it closes.
        string power = string.Join("\n", "click " + buttons + "btn_hero", "wait " + hero + "HeroMain/panel/ScrollView/itemContainer/HeroItem",
            "click " + hero + "HeroMain/panel/ScrollView/itemContainer/HeroItem", "frames 20", "dump " + hero + "HeroInfoPanel/txt_power",
            "click " + hero + "HeroInfoPanel/btn_close", "frames 10", "click " + hero + "HeroMain/panel/btnClose", "frames 10");
        string output = MainViewTests.Play("tests/Game.Tests/scenarios/rune36.json", "click " + MainViewTests.Main + "BtnPanel/BottomRight/btn_expand", power,
            "click " + buttons + "btn_rune", "wait " + Panel + "tableCarve/RuneTypeCellAttack/Tween/scrollView/gridSub/RuneItemCell", "frames 20",
            "dump " + Panel + "txtTotalProperty0", "click " + Panel + "btnClose", "frames 20", power);
        // One Contains pins the order: power before, the attack total, then power after, so 445
        // grows by 6 to 451.
        Assert.Contains("txt_power \"445\"\ntxtTotalProperty0 \"物理攻击力:[ff5400]+10[-]\"\ntxt_power \"451\"", output);
    }

    [Fact]
    public void ARuneCanBeSocketedWhenOwnedUnsocketedOpenAndItsSlotFree()
    {
        // Both templates share helo 1 and open_lv 30.
        var model = new RuneModel { runeTemplateDict = new Dictionary<string, object>() };
        model.runeTemplateDict["1"] = new RuneTemplate { rune_id = 1, helo = 1, open_lv = 30 };
        model.runeTemplateDict["2"] = new RuneTemplate { rune_id = 2, helo = 1, open_lv = 30 };
        model.UpdateAllRuneInfoDict();
        // Not owned yet, so it is refused even at the open level.
        Assert.False(model.canBeSocked(1, 30));
        model.UpdateRuneCount(1, 1);
        // Owned, but level 29 is below open_lv 30.
        Assert.False(model.canBeSocked(1, 29));
        Assert.True(model.canBeSocked(1, 30));
        model.UpdateRuneCount(2, 1);
        model.UpdateRuneSockState(2, 1);
        // Rune 2, with the same helo, is now socketed, so rune 1 is refused though owned and open.
        Assert.False(model.canBeSocked(1, 30));
        // An already socketed rune is refused too.
        Assert.False(model.canBeSocked(2, 30));
        Assert.Equal(new List<int> { 2 }, model.GetSockedRuneList());
    }
}
