/*
 * Plays the enchant scenario from the bag screen: after listing the heroes and picking the first,
 * it presses enchant before choosing an equipment, picks a material the hero lacks, then adds two
 * of one it has and enchants, checking each message, the cost, the level bar and the resulting
 * attribute.
 */
using Xunit;

public class EnchantTests
{
    const string View = "UI Root/ui_battle/ui/EnchantView/";
    const string Main = View + "EnchantMainPanel";

    [Fact]
    public void EnchantingAnEquipmentSpendsChosenMaterialsAndRefusesMissingOnes()
    {
        string output = BagTests.Play("assets/scenarios/enchant.json", "btn_enchant", "wait " + View + "EnchantHeroPanel/scrollViewAll/grid_all/HeroTroopItem#1",
            "dump " + View + "EnchantHeroPanel", "click " + View + "EnchantHeroPanel/scrollViewAll/grid_all/HeroTroopItem", "frames 30",
            "click " + Main + "/btnMoney", "click " + Main + "/equip/equip_0", "click " + Main + "/material1", "dump UI Root/message",
            "click " + Main + "/material0", "click " + Main + "/material0", "frames 30", "dump " + Main,
            "click " + Main + "/btnMoney", "frames 50", "dump UI Root/message", "dump " + Main);
        // The hero list shows the first item's fight value, 10, before that of the item numbered
        // #1, 8.
        Assert.Matches("num_fight \"10\"[^#]*#1\\s*num_fight \"8\"", output);
        Assert.Contains("\"请选择附魔物品\"", output);
        Assert.Contains("\"此材料数量不足\"", output);
        // two stones of 10 fill the first of the quality's [20,40,60] levels, at 20 gold each
        Assert.Contains("countTxt \"2/5\"", output);
        Assert.Contains("costMoneyTxt \"[e8b864]消耗金币:[-] 400\"", output);
        // After the enchant the equipment is at the second star with progress back at 0 of that
        // level's 40.
        Assert.Contains("barTxt \"2星附魔 0/40\"", output);
        Assert.Contains("\"附魔成功！\"", output);
        Assert.Contains("countTxt \"3\"", output);
        // The attribute line keeps the base attack, 20, and shows the enchant's bonus, +5, after
        // it.
        Assert.Contains("effectDetailTxt \"[e8b864]物理攻击力：[-][ffffff]20[-][25fb06]+5[-]\n\"", output);
    }
}
