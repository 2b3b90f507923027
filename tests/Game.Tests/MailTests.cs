using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

public class MailTests
{
    const string Mail = "UI Root/ui_battle/ui/MailView/";
    const string List = Mail + "MailBoxPanel/Scroll View/Grid/";

    // Walks to the mail NPC from the main view's NPC guide (its sync opens the box listing sc_15100's mails), then runs the commands.
    static string Play(JsonNode scenario, params string[] then)
    {
        // GetTempFileName creates the file, and the finally removes it even when the run throws.
        string file = Path.GetTempFileName();
        File.WriteAllText(file, scenario.ToJsonString());
        try
        {
            // Waiting for mail_info#1 makes sure the box lists both mails before any click.
            return GameRun.Play(file, TaskTests.Start(new[] { "frames 20", CastleTests.NpcButton("邮件", 12), "wait " + List + "mail_info#1", "frames 10" }.Concat(then).ToArray()));
        }
        finally { File.Delete(file); }
    }

    static JsonNode Scenario()
    {
        return JsonNode.Parse(File.ReadAllText(Path.Combine(GameRun.Root, "assets/scenarios/mail.json")));
    }

    // The first mail also carries 3 potions (item 55002, category 4): its icon is drawn from the item's template.
    [Fact]
    public void MailsAreListedReadTakenAndDeleted()
    {
        JsonNode scenario = Scenario();
        // Mail 0 gains the potion, which the detail panel shows as num "3" under item_icon.
        scenario["replies"]["15100"][0]["msg"]["mail_list"][0]["items"].AsArray().Add(JsonNode.Parse("{\"template_id\": 55002, \"amount\": 3}"));
        string output = Play(scenario, "dump " + Mail + "MailBoxPanel",
            "click " + List + "mail_info", "frames 10", "dump " + Mail + "MailDetailPanel",
            "click " + Mail + "MailDetailPanel/btn_receive", "frames 60", "dump " + Mail + "MailDetailPanel/btn_receive",
            "click " + Mail + "MailDetailPanel/btn_return", "click " + List + "mail_info#1/btn_delete",
            "dump UI Root/message/alert", "click UI Root/message/alert/btnYes", "frames 60", "dump " + Mail + "MailBoxPanel");
        Assert.Contains("l_from \"发件人:GM\"", output);
        Assert.Contains("l_leftTime \"剩余时间:[ff0000]4小时[-]\"", output);
        Assert.Contains("l_content \"恭喜你在竞技场中获得第3名\"", output);
        Assert.Contains("Label \"领取附件\"", output);
        Assert.Contains("num \"500\"", output);
        // The indentation is exact: the count sits inside item_icon.
        Assert.Contains("item_icon\n          icon\n          color\n          num \"3\"", output);
        Assert.Contains("Label \"关闭\"", output);
        Assert.Contains("labMsg \"是否确定[ff5400]删除邮件[-]？\"", output);
        // Only the box dumped after the delete counts, since the first dump still holds 主题:欢迎.
        string after = output.Substring(output.LastIndexOf("MailBoxPanel"));
        Assert.Contains("主题:竞技场奖励", after);
        Assert.DoesNotContain("主题:欢迎", after);
    }

    // The server answers the read and the delete with ret 2 (mail doesn't exist) and the take with ret 3 (no attachment):
    // each shows the code's message, and the mail stays.
    [Fact]
    public void ReadTakeAndDeleteTheServerRefusesShowTheMessages()
    {
        JsonNode scenario = Scenario();
        // 15103 answers the read, 15101 the take and 15102 the delete, matching the order of the
        // three messages asserted below.
        scenario["replies"]["15103"][0]["msg"]["ret"] = 2;
        scenario["replies"]["15101"][0]["msg"]["ret"] = 3;
        scenario["replies"]["15102"][0]["msg"]["ret"] = 2;
        string output = Play(scenario, "click " + List + "mail_info", "wait UI Root/message/textMsg",
            "click " + Mail + "MailDetailPanel/btn_receive", "frames 30", "click " + Mail + "MailDetailPanel/btn_return",
            "click " + List + "mail_info#1/btn_delete", "click UI Root/message/alert/btnYes", "frames 30",
            "dump UI Root/message", "dump " + List + "mail_info#1/l_title");
        Assert.Contains("textMsg \"邮件不存在\"\n  textMsg#1 \"没有附件\"\n  textMsg#2 \"邮件不存在\"", output);
        // The refused delete leaves 欢迎 in the second row.
        Assert.Contains("l_title \"主题:欢迎\"", output);
    }

    // A mail text whose format the parameters don't fill is shown as the code's error text.
    [Fact]
    public void AMailTextThatDoesNotFormatReadsAsAnError()
    {
        var mail = new pb.mail { mail_uid = 7, mail_id = 1 };
        mail.content.Add("竞技场");
        // The text needs {0} and {1}, but the mail carries one parameter, so formatting fails and
        // Content falls back to 内容出错.
        Assert.Equal("内容出错", new MailData(mail, "{0}", "恭喜你在{0}中获得第{1}名", "系统").Content);
    }
}
