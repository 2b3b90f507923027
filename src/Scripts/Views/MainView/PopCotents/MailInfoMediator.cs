/*
 * Draws one row of the mailbox list: title, sender, remaining lifetime, an unread marker, and an
 * icon that differs for mails with attachments. Clicking the row dispatches READ_MAIL and then an
 * open event asking MailController for the detail panel. The delete button asks for confirmation
 * first and then dispatches TO_REMOVE_MAIL. The remaining-time label is recomputed on every
 * server-time update from the system model, and a mail whose time has run out is removed from the
 * model.
 */
using System;
using Interface.Base;
using UnityEngine;
using System.Linq;

internal class MailInfoView : PopContainer
{
    private static string ICON_MAIL = "icon_youjian";
    private static string ICON_FUJIAN = "icon_fujian";

    private UIButton btnDelete;

    private UISprite sprIcon;
    private UISprite sprColor;
    private UISprite sprNew;

    private UILabel lTitle;
    private UILabel lFrom;
    private UILabel lLeftTime;

    private MailData mailData;
    private bool isAwake;

    private MailModel model;
    private SystemModel systemModel;

    void Awake()
    {
        btnDelete = Find("btn_delete").GetComponent<UIButton>();
       
        lTitle = Find("l_title").GetComponent<UILabel>();
        lFrom = Find("l_from").GetComponent<UILabel>();
        lLeftTime = Find("l_leftTime").GetComponent<UILabel>();

        sprIcon = Find("icon").GetComponent<UISprite>();
        sprColor = Find("color").GetComponent<UISprite>();
        sprNew = Find("new").GetComponent<UISprite>();

        UIEventListener.Get(btnDelete.gameObject).onClick = OnDeleteClick;
        // The whole row is clickable, while the delete button has its own handler.
        UIEventListener.Get(this.gameObject).onClick = OnMailInfoClick;
    }

    public override void Start()
    {
        base.Start();
        // Refreshes again because SetData may have run before the model was injected, in which
        // case RefreshView returned early.
        RefreshView();
        if (mailData != null && systemModel != null)
        {
            long leftTime = mailData.DeadTime - systemModel.serverTime;
            DateTime inTime = TimeUtils.GetTime((int)mailData.DeadTime);
            DateTime sTime = TimeUtils.GetTime(systemModel.serverTime);

            DebugUtil.Log(String.Format("[ Mail ] Set Time : serverTime({0}) , deleteTime({1}), leftTime({2})", sTime.ToString("yyyy-MM-dd-HH-mm-ss"),
                inTime.ToString("yyyy-MM-dd-HH-mm-ss"), leftTime));
        }
        
    }

    private void OnMailInfoClick(GameObject go)
    {
        if (model == null)
        {
            DebugUtil.LogError("MailInfoView not init!");
            return;
        }
        ViewInfo vi = new ViewInfo();
        vi.viewType = "MailDetail";
        vi.data = mailData;
        // READ_MAIL is dispatched first, so MailController sends the 15103 read request before the
        // view opens.
        model.DispatchEvent(new CustomEvent(MailModel.READ_MAIL,mailData.uid));
        model.DispatchEvent(new CustomEvent("eventOpenView",vi));
    }

    private void RefreshView()
    {
        // Called from both SetData and Start, and does nothing until both the data and the model
        // exist.
        if (mailData == null || model == null)
        {
            return;
        }
        SetTitle(mailData.Title);
        SetFrom(mailData.From);
        SetTime();
        SetIsNew(mailData.isRead);
        SetIcon();
    }

    void SetIcon()
    {
        if (mailData.Items != null && mailData.Items.Count > 0)
        {
            sprColor.spriteName = ResConst.COMMON_NAME_DIC["color_3"];
            sprIcon.spriteName = ICON_FUJIAN;
        }
        else
        {
            sprColor.spriteName = ResConst.COMMON_NAME_DIC["color_0"];
            sprIcon.spriteName = ICON_MAIL;
        }
    }

    private void SetIsNew(bool isRead)
    {
        sprNew.enabled = !isRead;
    }

    private void SetTime(IEvent obj = null)
    {
        if (systemModel == null)
        {
            return;
        }
        if (mailData == null)
        {
            return;
        }
        long timeSpan = mailData.DeadTime - systemModel.serverTime;
        // The difference is treated as seconds, hence the multiplication by 1000 for milliseconds.
        TimeSpan tspan = TimeSpan.FromMilliseconds(timeSpan * 1000);
        int day = tspan.Days;
        int hou = tspan.Hours;
        int min = tspan.Minutes;
        int sec = tspan.Seconds;
        string timeStr = "已删除";
        // Only the largest non-zero unit is shown. For example, 90061 s is 1 day 1 h 1 min 1 s and
        // shows days, while 3700 s shows 1 hour. Once the difference is zero or negative, every
        // component is at most 0, so the mail is removed from the model and the default text
        // stays.
        if (day > 0)
        {
            timeStr = day + "天";
        }
        else if (hou > 0)
        {
            timeStr = hou + "小时";
        }
        else if (min > 0)
        {
            timeStr = min + "分钟";
        }
        else if (sec > 0)
        {
            timeStr = sec + "秒";
        }
        else
        {
            model.OnRemoveMail(mailData.uid);
        }
        lLeftTime.text = "剩余时间:[ff0000]" + timeStr + "[-]";
    }

    private void SetFrom(string from)
    {
        lFrom.text = "发件人:" + from;
    }

    public void SetTitle(string title)
    {
        lTitle.text = "主题:"+title;
    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.mail; }
    }

    public override void InjectModel(IModel modelI)
    {
        this.model = modelI as MailModel;
    }

    public override int[] OtherModelId
    {
        get { return new int[] {(int)EnumModel.Id.system}; }
    }

    public override void InjectOtherModels(System.Collections.Generic.List<IModel> modelsI)
    {
        systemModel = modelsI[0] as SystemModel;
        // Index 0 matches the single system entry in OtherModelId. SetTime runs on every
        // server-time update so the countdown stays current, and Dispose unsubscribes it.
        systemModel.AddEventListener(SystemModel.UPDATE_SERVER_TIME,SetTime);
    }

    private void OnDeleteClick(GameObject go)
    {
        if (model == null)
        {
            DebugUtil.LogError("[ Mail ] Click Delete, but model not inject");
            return;
        }
        // There are three confirmation texts: unread without attachments, read without
        // attachments, and any mail with attachments (warning they cannot be claimed afterwards).
        // All of them confirm into SureDelete.
        if (mailData.Items == null || mailData.Items.Count == 0)
        {
            if (!mailData.isRead)
            {
                AlertContainer.ShowAlert("是否确定[ff0000]删除[-]此[ff5400]未阅读邮件[-]", SureDelete, null, true);

            }
            else
            {
                AlertContainer.ShowAlert("是否确定[ff5400]删除邮件[-]？", SureDelete, null, true);
            }

        }
        else
        {
            AlertContainer.ShowAlert("是否确定[ff0000]删除未领取附件[-]的邮件？\n[ff0000](删除邮件后则无法再次获得附件)[-]", SureDelete, null, true);
        }
    }

    public override void Dispose()
    {
        if (systemModel != null)
        {
            systemModel.RemoveEventListener(SystemModel.UPDATE_SERVER_TIME, SetTime);
        }
        base.Dispose();
    }

    private void SureDelete()
    {
        // MailController sends this uid as a 15102 remove request.
        model.DispatchEvent(new CustomEvent(MailModel.TO_REMOVE_MAIL, mailData.uid));
    }

    public void SetData(MailData mailData)
    {
        // Called by MailBoxPanel right after the row is created; drawing is skipped until the
        // model is injected.
        this.mailData = mailData;
        RefreshView();
    }
}
