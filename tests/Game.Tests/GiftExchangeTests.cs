using Xunit;

public class GiftExchangeTests
{
    const string Gift = "UI Root/ui_battle/ui/GiftExchangeView/mainPanel/";

    // Opened from the function list (gold label of the main view): an empty code is refused, a code is exchanged and its award shown.
    [Fact]
    public void ACodeIsExchangedAndTheAwardShown()
    {
        string output = GameRun.Play("assets/scenarios/giftExchange.json", TaskTests.Start(
            "click UI Root/ui_battle/ui/MainView/MainPanel/TopLeft/resBar/gold/txt_gold", "frames 5",
            "click UI Root/ui_battle/nobattle/FuncView/newCreat#19", "wait " + Gift + "btnGet", "frames 10",
            "click " + Gift + "btnGet", "dump UI Root/message/textMsg",
            "input " + Gift + "input VIP888", "click " + Gift + "btnGet", "wait UI Root/ui_battle/ui/AwardPanel/btnConfirm", "dump UI Root/ui_battle/ui/AwardPanel"));
        Assert.Contains("textMsg \"请输入序列号\"", output);
        Assert.Contains("txtTitle \"兑换奖励\"", output);
        Assert.Contains("1 x888\n93002 x2", output);
    }
}
