using System.Collections.Generic;
using pb;
using Xunit;

public class BagTests
{
    const string Bag = "UI Root/ui_battle/ui/BagView/";
    const string Item = Bag + "mainPanel/main/Scroll View/Grid/goodsItem";

    // Logs in (MainViewTests.Play), clicks the main view's button (a name under BottomRight/expand, or a path) and runs the commands.
    internal static string Play(string scenario, string button, params string[] commands)
    {
        const string buttons = MainViewTests.Main + "BtnPanel/BottomRight/";
        // A button name with a slash is used as a full path; otherwise it is looked up under
        // expand/, which opens only after btn_expand is clicked. The 60 frames let it open before
        // the commands run.
        return MainViewTests.Play(scenario, "click " + buttons + "btn_expand", "click " + (button.Contains("/") ? button : buttons + "expand/" + button),
            "frames 60", string.Join("\n", commands));
    }

    // The bag's items by tab: a gold bag used, the sword's details, two swords sold, the fragments compounded into one and where to get a fragment.
    [Fact]
    public void BagListsTheServersItemsAndUsesSellsAndCompoundsThem()
    {
        string output = Play("assets/scenarios/bag.json", "btn_bag",
            "wait " + Item + "#4", "dump " + Bag + "mainPanel",
            "click " + Bag + "mainPanel/tabs/btnTab4", "frames 20", "click " + Item, "frames 20", "dump " + Bag + "infoPanel",
            "click " + Bag + "infoPanel/gridBtn/btnUse", "frames 50", "dump " + Bag + "infoPanel/goodsNum",
            "click " + Bag + "mainPanel/tabs/btnTab1", "frames 20", "click " + Item, "frames 20",
            "click " + Bag + "infoPanel/gridBtn/btnUse", "frames 30", "dump " + Bag + "equipPanel", "click " + Bag + "equipPanel/btnClose", "frames 30",
            "click " + Bag + "infoPanel/btnSell", "frames 20",
            "click " + Bag + "sellPanel/btnAdd_01", "click " + Bag + "sellPanel/btnAdd_01", "click " + Bag + "sellPanel/btnAdd_01",
            "dump " + Bag + "sellPanel", "click " + Bag + "sellPanel/btnSub_01", "input " + Bag + "sellPanel/sellNum 9", "dump " + Bag + "sellPanel",
            "click " + Bag + "sellPanel/btnSell", "frames 50", "dump UI Root/message",
            "click " + Bag + "mainPanel/tabs/btnTab5", "frames 20", "click " + Item, "frames 20", "click " + Bag + "infoPanel/gridBtn/btnUse",
            "frames 20", "dump " + Bag + "hcPanel/downIconGrid", "click " + Bag + "hcPanel/btnHc", "frames 50", "dump UI Root/message",
            "dump " + Bag + "hcPanel/downIconGrid", "click " + Bag + "hcPanel/downIconGrid/downIcon", "frames 20", "dump " + Bag + "hcPanel/panel2");
        // The [^#]* between the counts keeps each count inside its own item, because the next
        // item's name carries the #. The first five grid items must read 4, 3, 2, 3 and 5 in that
        // order.
        Assert.Matches("num \"4\"[^#]*#1[^#]*num \"3\"[^#]*#2[^#]*num \"2\"[^#]*#3[^#]*num \"3\"[^#]*#4[^#]*num \"5\"", output);
        Assert.Contains("goodsName \"金币袋\"", output);
        // the sword's 详情: the heroes that wear it; its panel, closed, stays out of the later item updates
        Assert.Contains("Label \"[ffffff]狂战士[-]\"", output);
        Assert.Contains("infoLab \"打开获得500金币\"", output);
        Assert.Contains("goodsNum \"拥有 [FF5200]2[-] 件\"", output);
        // 详情 of an equipment: its name, count and icon
        Assert.Matches("equipPanel\\s*btnClose\\s*goodsName \"铁剑\"\\s*goodsNum \"拥有 \\[FF5200\\]2\\[-\\] 件\"(\\n  .*)*\\n  Child\\n    goodsIcon\\n      icon", output);
        // three clicks on + stop at the two swords owned, and so does a typed 9
        Assert.Equal(2, output.Split("allPrice \"100\"").Length - 1);
        // The typed 9 is cut back to the two swords owned, so it never shows.
        Assert.DoesNotContain("sellNum <9>", output);
        Assert.Contains("sellNum <2>", output);
        Assert.Contains("\"[ffd619]获得100金币[-]\"", output);
        Assert.Contains("Label \"3/3\"", output);
        Assert.Contains("\"合成结果:成功\"", output);
        Assert.Contains("Label \"0/3\"", output);
        // the fragment, clicked under the sword's formula: where to get it, the block that drops it
        Assert.Matches("panel2[^#]*fromItem\\s*txt_1 \"第1章\"\\s*txt_2 \"鬼村\"\\s*icon\\s*fromItem#1\\s*txt_1 \"第1章    \\[ff0000\\]精英\\[-\\]    \\[ff0000\\]未开启\"\\s*txt_2 \"鬼村夜袭\"", output);
    }

    static BagModel Model(params item_info[] items)
    {
        var model = new BagModel();
        // itemTemplateDic is static. Every Model call replaces it for all models, and the static
        // GetItemDescribe at the end of the next test reads it too.
        BagModel.itemTemplateDic = new Dictionary<string, object>();
        // Only templates 1 to 3 exist. Formula 4 yields a template that has no row of its own.
        foreach (int id in new[] { 1, 2, 3 })
        {
            BagModel.itemTemplateDic[id + ""] = new ItemTemplate { template_id = id, name = "i" + id, attribute = "[{hp,1,20}]", enchant_attribute = "[{hp,1,5}]" };
        }
        // The formulas: 3 takes two of 2, 2 takes three of 1, and 4 takes one 2 and two 1.
        model.itemCompoundTemplateDic = new Dictionary<string, object>
        {
            { "3", new ItemCompoundTemplate { template_id = 3, required_items = "[{2,2}]" } },
            { "2", new ItemCompoundTemplate { template_id = 2, required_items = "[{1,3}]" } },
            { "4", new ItemCompoundTemplate { template_id = 4, required_items = "[{2,1},{1,2}]" } },
        };
        model.UpdateGoods(new List<item_info>(items));
        return model;
    }

    [Fact]
    public void CompoundCountsMaterialsThatCanThemselvesBeCompounded()
    {
        // Two of 2 meet formula 3 directly.
        Assert.True(Model(new item_info { item_id = 1, template_id = 2, amount = 2 }).IsCanCompose(3));
        // One 2, plus three 1 compounded into a second 2, makes the two that formula 3 needs.
        Assert.True(Model(new item_info { item_id = 1, template_id = 2, amount = 1 }, new item_info { item_id = 2, template_id = 1, amount = 3 }).IsCanCompose(3));
        // Two of 1 fall short of the three a 2 costs, so the second 2 cannot be made.
        Assert.False(Model(new item_info { item_id = 1, template_id = 2, amount = 1 }, new item_info { item_id = 2, template_id = 1, amount = 2 }).IsCanCompose(3));
        // An empty bag, and template 1, which has no formula.
        Assert.False(Model().IsCanCompose(1));
        // five of item 1: three make the missing item 2, the two left are the formula's own two
        Assert.True(Model(new item_info { item_id = 1, template_id = 1, amount = 5 }).IsCanCompose(4));
        // Four of 1: three go on the missing 2, which leaves one against the formula's two.
        Assert.False(Model(new item_info { item_id = 1, template_id = 1, amount = 4 }).IsCanCompose(4));
    }

    [Fact]
    public void GoodsGrowingPastNineHundredNinetyNineAreFlaggedAndDescribedWithEnchantBonus()
    {
        // A count of 999 is not flagged, and surpassGoods stays null rather than empty.
        BagModel model = Model(new item_info { item_id = 1, template_id = 1, amount = 999 });
        Assert.Null(model.surpassGoods);
        // The same item grown to 1000 crosses the bound and is flagged.
        model.UpdateGoods(new List<item_info> { new item_info { item_id = 1, template_id = 1, amount = 1000 } });
        Assert.Equal("i1", Assert.Single(model.surpassGoods).itemTemplate.name);
        // The enchant value 5 is taken twice, which gives the +10 shown after the base 20.
        Assert.Equal("最大血量:  [ffffff]20[-]  [00ff00]+10[-]\n", BagModel.GetItemDescribe(1, 2));
    }
}
