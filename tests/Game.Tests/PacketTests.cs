using System.Text.RegularExpressions;
using Xunit;

public class PacketTests
{
    const string Ui = "UI Root/ui_battle/nobattle/";
    const string List = Ui + "PacketListPanel/";
    const string Info = Ui + "PacketInfoPanel/New Game Object/";

    // The packet tool (last entry of the function list) lists what SocketManager sent; a tester edits a field of one
    // (a list field is refused), sends it to the server again, and it is listed twice.
    [Fact]
    public void SentPacketsAreListedEditedAndSentAgain()
    {
        string output = GameRun.Play("assets/scenario.json", TaskTests.Start(
            "click UI Root/ui_battle/ui/MainView/MainPanel/TopLeft/resBar/gold/txt_gold", "frames 5",
            "click " + Ui + "FuncView/newCreat#20", "frames 5", "dump " + List + "New Game Object/page",
            "click " + List + "newCreat#4", "click " + Ui + "FuncView/newCreat#7", "frames 5", "click " + List + "newCreat#5",
            "click " + List + "New Game Object/row_1/edit", "frames 3", "dump " + Info + "row_2",
            "click " + Info + "row_1/newCreat#1", "input " + Info + "row_2/textInput 7", "click " + Info + "row_2/newCreat#1",
            "click " + Ui + "PacketInfoPanel/newCreat#1", "frames 5", "dump UI Root/message",
            "click " + List + "newCreat#5", "dump " + List + "New Game Object"));
        Assert.Contains("2 \"[u][2][/u]\"", output);
        // The dump of row_2 is taken before the input, so its field still shows <0>.
        Assert.Contains("row_2\n  newCreat \"instance_id(Int32)\"\n  newCreat#1 \"[u]修改[/u]\"\n  textInput <0>", output);
        // The three messages follow click order. Row_1's list field is refused, row_2's Int32
        // field is changed to 7, then the packet is sent.
        Assert.Contains("textMsg \"暂不支持修改List类型数据\"\n  textMsg#1 \"修改成功\"\n  textMsg#2 \"发送消息cs_11004成功\"", output);
        // Only the text after the last "page" is counted. That is the final list dump, where the
        // first send and the resend both appear.
        Assert.Equal(2, Regex.Matches(output.Substring(output.LastIndexOf("page")), "typeName \"cs_11004\"").Count);
    }
}
