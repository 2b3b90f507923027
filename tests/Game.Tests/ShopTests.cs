using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

public class ShopTests
{
    const string Shop = "UI Root/ui_battle/ui/ShopView/";
    const string Goods = Shop + "mainPanel/Scroll View/Grid/goodsItem";

    // A copy of a module's scenario with one reply's message changed (the stand-in server has no rules of its own).
    internal static string Scenario(string file, string cmd, int index, Action<JsonNode> change)
    {
        // The source scenario is read, never written. Only the copy, in a Guid-named temp file, is
        // changed, and the caller deletes it.
        JsonNode s = JsonNode.Parse(File.ReadAllText(Path.Combine(GameRun.Root, file)));
        // replies[cmd] is a list. index picks which queued reply to that command is changed.
        change(s["replies"][cmd][index]["msg"]);
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        File.WriteAllText(path, s.ToJsonString());
        return path;
    }

    // The goblin arrives (find panel), leaves it to walk to him; his shop lists the server's goods with the templates' items and prices;
    // a sold-out item is refused, an affordable one bought, and a refresh costs what ShopRefreshTemplate says.
    [Fact]
    public void GoblinShopListsBuysAndRefreshes()
    {
        string output = MainViewTests.Play("assets/scenarios/shop.json",
            "dump UI Root/message", "click UI Root/message/coverPanel", "frames 50", CastleTests.NpcButton("商店", 12),
            "wait " + Shop + "mainPanel", "frames 60", "dump " + Shop + "mainPanel",
            "click " + Goods, "frames 5", "dump UI Root/message",
            "click " + Goods + "#1", "wait " + Shop + "infoPanel", "frames 10", "dump " + Shop + "infoPanel",
            "click " + Shop + "infoPanel/btnBuy", "frames 30", "dump UI Root/message",
            "click " + Shop + "mainPanel/refresh/btnRefresh", "wait UI Root/message/alert", "dump UI Root/message/alert",
            "click UI Root/message/alert/btnYes", "frames 30", "dump UI Root/message");
        Assert.Contains("  findPanel\n", output);
        Assert.Contains("labRefreshText \"地精商人离开时间\"", output);
        Assert.Contains("name \"铁矿石\"\n        num \"X1\"\n        price \"[ffffff]30[-]\"", output);
        // A price the player cannot pay shows in [ff0000], as the black market's 6000 does with no
        // gold.
        Assert.Contains("name \"齿轮\"\n        num \"X2\"\n        price \"[ff0000]120[-]\"", output);
        Assert.Contains("textMsg \"物品已售完\"", output);
        Assert.Contains("goodsName \"地精炸弹\"", output);
        Assert.Contains("buyNum \"购买1件\"", output);
        Assert.Contains("labMsg \"是否花费[ff5400]1水晶[-][25fb06]刷新商店[-]？（今日已刷新[ff5400]0[-]次）\"", output);
        // More than two parts means "成功" appears at least twice.
        Assert.True(output.Split("\"成功\"").Length > 2); // the buy's and the refresh's answers
    }

    // Too little crystal for an item: the buy is not sent, the pay alert shows; past the last ShopRefreshTemplate row a refresh is refused.
    [Fact]
    public void BuyWithoutMoneyAndRefreshPastTheLimitAreRefused()
    {
        // Index 1 changes the second queued 15001 reply, not the first.
        string scenario = Scenario("assets/scenarios/shop.json", "15001", 1, m => m["refresh_cnt"] = 1);
        string output = MainViewTests.Play(scenario,
            "click UI Root/message/coverPanel", "frames 50", CastleTests.NpcButton("商店", 12), "wait " + Shop + "mainPanel", "frames 60",
            "click " + Goods + "#2", "wait " + Shop + "infoPanel", "frames 10", "click " + Shop + "infoPanel/btnBuy",
            "wait UI Root/message/alert", "dump UI Root/message/alert", "click UI Root/message/alert/btnNo", "frames 5",
            "click " + Shop + "mainPanel/refresh/btnRefresh", "frames 5", "dump UI Root/message");
        File.Delete(scenario);
        Assert.Contains("labMsg \"[ff5400]水晶不够了[-]，此时不充更待何时？\"", output);
        Assert.Contains("textMsg \"刷新次数达到上限\"", output);
        // No "成功" anywhere: neither the buy nor the refresh was answered with success.
        Assert.DoesNotContain("成功", output);
    }

    // The black market (shop 1) from its castle NPC (option VIP_SHOP) at VIP 3: its goods cost gold; with none, the buy and the refresh
    // are refused with the gold alert and nothing is sent.
    [Fact]
    public void BlackMarketFromItsNpcRefusesWhatGoldCannotPay()
    {
        string output = MainViewTests.Play("tests/Game.Tests/scenarios/shopVip3.json",
            "click UI Root/message/coverPanel", "frames 50", CastleTests.NpcButton("黑市", 15), "wait " + Shop + "mainPanel", "frames 60",
            "dump " + Shop + "mainPanel/Scroll View", "click " + Goods + "#1", "wait " + Shop + "infoPanel", "frames 10", "click " + Shop + "infoPanel/btnBuy",
            "wait UI Root/message/alert", "dump UI Root/message/alert", "click UI Root/message/alert/btnNo", "frames 5",
            "click " + Shop + "mainPanel/refresh/btnRefresh", "wait UI Root/message/alert", "click UI Root/message/alert/btnYes", "frames 20", "dump UI Root/message");
        // 6000 shows in red because the player has no gold.
        Assert.Contains("name \"秘银锭\"\n      num \"X2\"\n      price \"[ff0000]6000[-]\"", output);
        // The split count less one is the number of gold alerts. There must be two, one for the
        // buy and one for the refresh.
        Assert.Equal(2, output.Split("labMsg \"[ff0000]金币不够了！[-]").Length - 1);
        Assert.DoesNotContain("成功", output);
    }
}
