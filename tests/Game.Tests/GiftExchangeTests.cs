using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

public class GiftExchangeTests
{
    const string Gift = "UI Root/ui_battle/ui/GiftExchangeView/mainPanel/";

    /// <summary>
    /// Opens the exchange from the gold label's function list (entry #19) and waits for btnGet
    /// before running the given commands.
    /// </summary>
    static string Exchange(string scenario, params string[] then)
    {
        return GameRun.Play(scenario, TaskTests.Start(new[] {
            "click UI Root/ui_battle/ui/MainView/MainPanel/TopLeft/resBar/gold/txt_gold", "frames 5",
            "click UI Root/ui_battle/nobattle/FuncView/newCreat#19", "wait " + Gift + "btnGet", "frames 10" }.Concat(then).ToArray()));
    }

    // Opened from the function list (gold label of the main view): an empty code is refused, a code is exchanged and its award shown
    // (the gold by its icon, the potion by its template's name).
    [Fact]
    public void ACodeIsExchangedAndTheAwardShown()
    {
        // Get is clicked first with the input still empty.
        string output = Exchange("assets/scenarios/giftExchange.json", "click " + Gift + "btnGet", "dump UI Root/message/textMsg",
            "input " + Gift + "input VIP888", "click " + Gift + "btnGet", "wait UI Root/ui_battle/ui/AwardPanel/btnConfirm", "dump UI Root/ui_battle/ui/AwardPanel");
        Assert.Contains("textMsg \"请输入序列号\"", output);
        Assert.Contains("txtTitle \"兑换奖励\"", output);
        // The whole award layout: the potion in awardGrid with its name, the gold in awardGrid2
        // with only its icon and count.
        Assert.Contains("awardGrid\n    awardItem\n      goodsIcon\n        icon\n        color\n        type\n        ring\n      goodsName \"体力药水\"\n      goodsNum \"X2\"\n  awardGrid2\n    awardItem2\n      icon\n      goodsNum \"X888\"", output);
    }

    // The server's refusal (return 3: the code was used) shows the code's message for it, and no award.
    [Fact]
    public void AUsedCodeShowsTheServersAnswer()
    {
        JsonNode scenario = JsonNode.Parse(File.ReadAllText(Path.Combine(GameRun.Root, "assets/scenarios/giftExchange.json")));
        // Only the first 15501 reply is changed.
        scenario["replies"]["15501"][0]["msg"]["return"] = 3;
        // The file is written to an absolute temp path, which Play's Path.Combine keeps as it is.
        string file = Path.GetTempFileName();
        File.WriteAllText(file, scenario.ToJsonString());
        string output = Exchange(file, "input " + Gift + "input VIP888", "click " + Gift + "btnGet", "wait UI Root/message/textMsg", "frames 10",
            "dump UI Root/message/textMsg", "dump UI Root/ui_battle/ui/AwardPanel");
        File.Delete(file);
        Assert.Contains("textMsg \"序列号已经被使用\"", output);
        Assert.DoesNotContain("兑换奖励", output);
    }
}
