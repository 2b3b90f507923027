/*
 * Holds one mail for display, built either from plain values or from a protobuf mail plus format
 * strings for title, content and sender. The proto path formats each template string with the
 * mail's own arguments through TryGetString, and read == 1 becomes isRead.
 */
using System;
using System.Collections.Generic;
using pb;

public class MailData
{
    public MailData(long uid, int id, string title, string content, string from, long createTime, long deadTime, int read, List<item_get> list)
    {
        this.uid = uid;
        this.id = id;
        this.Title = title;
        this.Content = content;
        this.From = from;
        this.CreateTime = createTime;
        this.DeadTime = deadTime;
        this.isRead = read == 1;
        this.Items = list;
    }

    public MailData(mail mail, string p1, string p2, string p3)
    {
        InitByProto(mail, p1, p2, p3);
    }

    internal void InitByProto(mail mail, string title, string content, string from)
    {
        this.uid = mail.mail_uid;
        this.id = mail.mail_id;
        this.Title = TryGetString(title, mail.message_title);
        this.From = TryGetString(from, mail.from);
        this.Content = TryGetString(content, mail.content.ToArray());
        this.CreateTime = mail.create_time;
        this.DeadTime = mail.deadtime;
        this.isRead = mail.read == 1;
        this.Items = mail.items;
    }

    public string TryGetString(string format, params string[] parameters)
    {
        string result;
        try
        {
            // Any formatting error, such as {1} with only one argument or a null format, is logged
            // and replaced by a fixed error text instead of being thrown. E.g. the format Got {0}
            // with the argument Gold gives Got Gold.
            result = String.Format(format, parameters);
        }
        catch (Exception e)
        {
            DebugUtil.LogError("邮件文本内容解析错误：" + e);
            result = "内容出错";
        }
        return result;
    }

    public long uid { get; set; }

    public long DeadTime { get; set; }

    public long CreateTime { get; set; }

    public string Title { get; set; }

    public string From { get; set; }

    public string Content { get; set; }

    public int id { get; set; }

    public bool isRead { get; set; }

    public List<item_get> Items { get; set; }
}
