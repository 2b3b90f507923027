/*
 * Lists every mail in MailModel as a MailInfoView row under the Grid object, each cloned from the
 * hidden mail_info template. Injecting the model subscribes to mail updates and builds the list at
 * once. Each update destroys all rows and rebuilds them, showing the no-mail label when there are
 * none.
 */
using System;
using Interface.Base;
using System.Collections.Generic;
using UnityEngine;

public class MailBoxPanel : PopContainer
{
    private MailModel model;

    private UIButton btnClose;

    private GameObject mailInfoPre;
    private GameObject mailParent;

    private UILabel lNoMail;

    private List<MailInfoView> mails = new List<MailInfoView>();

    private void Awake()
    {
        InitUIs();
    }

    private void InitUIs()
    {
        mailParent = Find("Grid");
        mailInfoPre = Find("mail_info");
        lNoMail = Find<UILabel>("no_mail");
        // Hidden so the template itself never appears as a row.
        mailInfoPre.SetActive(false);

        btnClose = Find("btn_close").GetComponent<UIButton>();
        UIEventListener.Get(btnClose.gameObject).onClick = OnClose;
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        base.ToShow();
    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.mail; }
    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as MailModel;
        model.AddEventListener(MailModel.UPDATE_MAILS, UpdateMails);
        // Builds the list immediately instead of waiting for the first update event.
        UpdateMails(null);
    }


    private void UpdateMails(IEvent obj = null)
    {
        if (model == null)
        {
            return;
        }
        // Rebuilding from scratch means removed mails disappear and new ones appear without any
        // per-row matching.
        ClearMails();
        foreach (MailData md in model.mails.Values)
        {
            MailInfoView mi = GameUITools.AddNewChild<MailInfoView>(mailParent, mailInfoPre);
            mi.SetData(md);
            mails.Add(mi);
        }
        lNoMail.gameObject.SetActive(mails.Count == 0);
        UIGrid grid = mailParent.GetComponent<UIGrid>();
        // Asks the grid to lay the rows out again, since rows were just destroyed and added.
        grid.repositionNow = true;
    }

    void ClearMails()
    {
        foreach (MailInfoView m in mails)
        {
            UnityEngine.Object.Destroy(m.gameObject);
        }
        mails.Clear();
    }

    public override void Dispose()
    {
        if (model != null)
        {
            model.RemoveEventListener(MailModel.UPDATE_MAILS, UpdateMails);
        }
        if (mails != null)
        {
            ClearMails();
        }
        base.Dispose();
    }
}
