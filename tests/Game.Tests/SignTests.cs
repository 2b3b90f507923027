using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

public class SignTests
{
    const string Sign = "UI Root/ui_battle/ui/SignView/";
    /// <summary>
    /// #1 is the second reward item, the day the scenario makes today. It is clicked twice: once to
    /// sign in, once for the VIP tip.
    /// </summary>
    const string Day2 = Sign + "SignMain/gridall/reward_item#1";

    // The month's rewards from the template rows, today's signed in (reward panel, the day ticked), then today's clicked again:
    // its double reward needs VIP 2, so the tip asks for a recharge.
    [Fact]
    public void DailySignInShowsTheRewardThenTheVipTip()
    {
        string output = GameRun.Play("assets/scenarios/sign.json", TaskTests.Start(
            "click UI Root/ui_battle/ui/MainView/MainPanel/TopLeft/btn_sign", "wait " + Sign + "SignMain/gridall/reward_item#2", "frames 10", "dump " + Sign + "SignMain",
            "click " + Day2, "wait " + Sign + "SignRewardPanel/btn_ensure", "frames 10", "dump " + Sign + "SignRewardPanel", "dump " + Day2,
            "click " + Day2, "wait UI Root/message/alert/btnYes", "dump UI Root/message/alert"));
        Assert.Contains("txt_title \"12月签到奖励\"", output);
        Assert.Contains("txt_signTime \"[e8b864]本月已累计签到[-][ff5400]1[-][e8b864]次[-]\"", output);
        // V3 is the VIP level shown on the day's item.
        Assert.Contains("Vip_txt \"[ff5400]V3[-]\"", output);
        Assert.Contains("txt_origin \"X2\"", output);
        // After signing, today's item carries a checkmark next to its Vip_sprite.
        Assert.Contains("reward_item\n  btn_item\n  Icon_quality\n  type\n  Icon\n  checkmark\n  Vip_sprite", output);
        Assert.Contains("labMsg \"今日奖励已领取，VIP 2级可领取双倍奖励，是否前往充值？\"", output);
    }

    // The VIP part of a day's reward taken (the server's return 5: the panel shows just that part), then a doubled reward (return 4):
    // the reward panel shows the reward again, with its VIP double.
    [Fact]
    public void DoubledRewardAfterTheVipPartShowsBothParts()
    {
        JsonNode s = JsonNode.Parse(File.ReadAllText(Path.Combine(GameRun.Root, "assets/scenarios/sign.json")));
        // The first 12102 answer returns 5. The one under "later" answers the second claim with 4.
        s["replies"]["12102"] = JsonNode.Parse("[{\"id\": 12102, \"msg\": {\"return\": 5}}]");
        s["later"] = JsonNode.Parse("{\"12102\": [{\"id\": 12102, \"msg\": {\"return\": 4}}]}");
        string scenario = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        File.WriteAllText(scenario, s.ToJsonString());
        string output = GameRun.Play(scenario, TaskTests.Start(
            "click UI Root/ui_battle/ui/MainView/MainPanel/TopLeft/btn_sign", "wait " + Sign + "SignMain/gridall/reward_item#2", "frames 10",
            "click " + Day2, "wait " + Sign + "SignRewardPanel/btn_ensure", "frames 10", "dump " + Sign + "SignRewardPanel",
            "click " + Sign + "SignRewardPanel/btn_ensure", "frames 20", "click " + Day2, "wait " + Sign + "SignRewardPanel/btn_ensure", "frames 10",
            "dump " + Sign + "SignRewardPanel"));
        // Deleted only after Play has returned.
        File.Delete(scenario);
        // The first panel shows only the VIP part, X1000, with no origin icons.
        Assert.Contains("  Icon_vip\n  Icon_vip_quality\n  Icon_vip_type\n  quality\n  txt_vip \"X1000\"", output);
        // The doubled reward shows both parts, X2 each, with an empty jiahao between them.
        Assert.Contains("  Icon_origin\n  Icon_origin_quality\n  Icon_origin_type\n  Icon_vip\n  Icon_vip_quality\n  Icon_vip_type\n  jiahao \"\"\n  quality\n  txt_origin \"X2\"\n  txt_vip \"X2\"", output);
    }
}
