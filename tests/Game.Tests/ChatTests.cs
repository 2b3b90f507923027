/*
 * Checks the chat view through scripted plays: channel tabs and the send rules on
 * assets/scenarios/chat.json, then a private message on a copy of that scenario changed in memory
 * and written to a temp file, and last the word filter called directly.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

public class ChatTests
{
    const string Chat = "UI Root/ui_battle/ui/ChatView/";
    const string Main = Chat + "MainPanel/";

    // Pushed messages sort into their channels; a world message goes out and comes back; speaking again at once,
    // or sending a private message without text, gets the code's warnings.
    [Fact]
    public void ChannelsShowTheirMessagesAndSendingFollowsTheRules()
    {
        // Clicking a message opens AlertPanel, whose chat button fills the input with that
        // speaker's @ prefix; sending just that gives the empty-text warning, while the second
        // world send, 60 frames after the first, comes too soon.
        string output = GameRun.Play("assets/scenarios/chat.json", TaskTests.Start(
            "click UI Root/ui_battle/ui/MainView/MainPanel/chat/btn_chat", "wait " + Main + "Scroll View/Container/ChatItem#2", "frames 10", "dump " + Main + "Scroll View",
            "click " + Main + "tab_2", "dump " + Main + "Scroll View",
            "click " + Main + "Scroll View/Container/ChatItem#2", "dump " + Chat + "AlertPanel", "click " + Chat + "AlertPanel/btn_chat",
            "click " + Main + "btn_send", "dump " + Main + "input", "dump UI Root/message/textMsg",
            "click " + Main + "tab_1", "input " + Main + "input 大家好，我是笨蛋", "click " + Main + "btn_send", "frames 60",
            "click " + Main + "btn_send", "dump " + Main + "Scroll View"));
        // Split on the dump's header, index 1 is the first list, 2 the list after tab_2 and 3 the
        // last one after the sends.
        string[] dumps = output.Split("Scroll View\n");
        Assert.Contains("服务器将于24点维护", dumps[1]);
        Assert.Contains("世界频道有人吗", dumps[1]);
        Assert.Contains("今晚八点公会战", dumps[2]);
        Assert.DoesNotContain("世界频道有人吗", dumps[2]);
        // The sent text comes back with 笨蛋 starred, and the too-fast warning shows in the list.
        Assert.Contains("[ff5400]大家好，我是**", dumps[3]);
        Assert.Contains("您说话太快了，喝杯茶休息一下吧！", dumps[3]);
        Assert.DoesNotContain("今晚八点公会战", dumps[3]);
        Assert.Contains("txt_name \"公会长\"", output);
        Assert.Contains("<@公会长：>", output);
        Assert.Contains("textMsg \"请您不要说空话哦！\"", output);
    }

    // A private message pushed to the player shows in the private channel; one sent back to a player the server finds offline
    // (ret 3) gets the code's message.
    [Fact]
    public void PrivateMessagesAreReceivedAndAnOfflinePlayerIsTold()
    {
        JsonNode scenario = JsonNode.Parse(File.ReadAllText(Path.Combine(GameRun.Root, "assets/scenarios/chat.json")));
        // Adds a channel 3 message from 2002 to the first pushed batch and makes request 15300
        // answer ret 3.
        scenario["onConnect"][0]["msg"]["msg"].AsArray().Add(JsonNode.Parse("{\"channel\":3,\"user_id\":2002,\"name\":\"路人甲\",\"level\":20,\"head_id\":2,\"content\":\"在吗\",\"is_sys\":0,\"user_recv\":1001,\"name_recv\":\"player1\"}"));
        scenario["replies"]["15300"] = JsonNode.Parse("[{\"id\":15300,\"msg\":{\"ret\":3}}]");
        string file = Path.GetTempFileName();
        File.WriteAllText(file, scenario.ToJsonString());
        // The added message makes a fourth item, so ChatItem#3 is awaited; in tab_0 the first
        // item's alert chat button is used before the @路人甲 text is typed in full and sent.
        string output = GameRun.Play(file, TaskTests.Start(
            "click UI Root/ui_battle/ui/MainView/MainPanel/chat/btn_chat", "wait " + Main + "Scroll View/Container/ChatItem#3", "frames 10",
            "click " + Main + "tab_3", "dump " + Main + "Scroll View", "click " + Main + "tab_0", "click " + Main + "Scroll View/Container/ChatItem",
            "click " + Chat + "AlertPanel/btn_chat", "input " + Main + "input @路人甲：你好", "click " + Main + "btn_send", "wait UI Root/message/textMsg",
            "dump UI Root/message/textMsg"));
        File.Delete(file);
        Assert.Contains("txt_name \"[00aeff]路人甲[-][ff5400]@[-][00aeff]你[-]\"", output);
        Assert.Contains("Label(Clone) \"在吗\"", output);
        Assert.Contains("textMsg \"对方不在线\"", output);
    }

    // The words of config/FilterWords.txt are starred out, one star a letter up to three.
    [Fact]
    public void WordsFilterStarsTheWordsOfItsFile()
    {
        Environment.SetEnvironmentVariable("UNITY_ASSETS", Path.Combine(GameRun.Root, "assets"));
        var filter = new WordsFilter();
        filter.Setup();
        // Two-letter words become two stars and TMD's three letters three, with the rest of the
        // text kept.
        Assert.Equal("你这个**，别用**", filter.Filter("你这个笨蛋，别用外挂"));
        Assert.Equal("***!", filter.Filter("TMD!"));
        Assert.Equal("大家好", filter.Filter("大家好"));
    }
}
