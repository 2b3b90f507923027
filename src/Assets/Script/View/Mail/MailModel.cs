/*
 * Keeps the mail list in memory, keyed by mail uid, and reports changes to the view through
 * events. UpdateMailList merges server mails into the map using MailTypeTemplate text, so
 * templateManager must be set before it runs. The On methods each apply one change and then raise
 * UPDATE_MAILS, which carries the uid after items are taken. OnRemoveMail raises REMOVE_MAIL
 * first.
 */
using System;
using System.Collections.Generic;
using pb;
using Interface.Base;

public class MailModel : EventDispatcher, IModel
{
    /// <summary>
    /// Set by the first OpenView and never cleared in this class, so REQUEST_MAILS fires only once
    /// per model.
    /// </summary>
    private bool isRequestMails = false;

    public TemplateManager templateManager;

    public new static String UPDATE_MAILS = "update_mail";
    public static String TO_REMOVE_MAIL = "to_remove_mail";
    public static String GET_ITEMS = "get_items";
    public static String REQUEST_MAILS = "request_mails";
    public static String READ_MAIL = "read_mail";
    public static String REQUEST_SYNC = "sync";
    public static String REMOVE_MAIL = "remove_mail";

    public int Id { get { return (int)EnumModel.Id.mail; } }

    public Dictionary<long, MailData> mails = new Dictionary<long, MailData>();

    public int MAX_MAILS = 30;

    public int OnSyncNoView = 0;

    public bool hasUnreadMail = false;

    public void OpenView()
    {
        if (!isRequestMails)
        {
            isRequestMails = true;
            DispatchEvent(new CustomEvent(REQUEST_MAILS));
        }
        DispatchEvent(new CustomEvent("eventOpenView"));
    }

    public void OnRemoveMail(long uid)
    {
        // Both events fire even when the uid was not in the map.
        mails.Remove(uid);
        DispatchEvent(new CustomEvent(REMOVE_MAIL, uid));
        DispatchEvent(new CustomEvent(UPDATE_MAILS));
    }

    public void OnGetMailItem(long uid)
    {
        MailData mail;
        if (mails.TryGetValue(uid, out mail))
        {
            // Items are cleared to null; an unknown uid changes nothing and raises no event.
            mail.Items = null;
            DispatchEvent(new CustomEvent(UPDATE_MAILS, uid));
        }
    }

    public void OnReadMail(long uid)
    {
        MailData mail;
        if (mails.TryGetValue(uid, out mail))
        {
            mail.isRead = true;
            DispatchEvent(new CustomEvent(UPDATE_MAILS));
        }
    }

    public void UpdateMailList(List<mail> list)
    {
        foreach (mail m in list)
        {
            // A mail whose mail_id has no template is skipped with a warning and never enters the
            // map.
            MailTypeTemplate mailTypeTemplate = this.templateManager.GetTemplate<MailTypeTemplate>(m.mail_id + string.Empty);
            if (mailTypeTemplate == null)
            {
                DebugUtil.LogWarning("Can not find mail template: " + m.mail_id);
                continue;
            }
            MailData data;
            // An existing uid is re-initialised in place, so references held elsewhere see the new
            // data. One UPDATE_MAILS follows the whole batch.
            if (mails.TryGetValue(m.mail_uid, out data))
            {
                data.InitByProto(m, mailTypeTemplate.mail_title, mailTypeTemplate.content, mailTypeTemplate.mail_from);
            }
            else
            {
                data = new MailData(m, mailTypeTemplate.mail_title, mailTypeTemplate.content, mailTypeTemplate.mail_from);
                mails.Add(m.mail_uid, data);
            }
        }
        DispatchEvent(new CustomEvent(UPDATE_MAILS));
    }
}
