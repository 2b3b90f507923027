/*
 * Connects the mail model to the game server. Events raised on MailModel become outgoing requests
 * with ids 15100 to 15104, and server replies registered under the same ids become model updates
 * or short error messages. It also opens MailView: the prefab is loaded on first use, and the
 * ViewInfo carried by the open event decides which panel to show. After mail updates it recomputes
 * the unread flag and notifies the main-view model. InjectModel must run before OnInjectManager
 * and Dispose, since both use the model it stores.
 */
using pb;
using Interface.Base;
using System.Collections.Generic;
using UnityEngine;


public class MailController : BaseSocketHandler, IController
{


    private MailModel model;
    private MailView mailView;
    /// <summary>
    /// Kept from the last open event so ShowView can still read it after the prefab finishes
    /// loading; null means the mailbox list.
    /// </summary>
    private ViewInfo viewInfo;
    private MainViewModel mainViewModel;


    /// <summary>
    /// Each reply handler is registered under the same protocol id its request is sent with. For
    /// example, RequestReadMail sends 15103 and OnReadMail handles the 15103 reply.
    /// </summary>
    public MailController()
    {
        //注册处理器
        RegistSocketHandler(15100, OnMailListChange);
        RegistSocketHandler(15102, OnRemoveMail); 
        RegistSocketHandler(15101, OnGetMailItem);
        RegistSocketHandler(15103, OnReadMail);
        RegistSocketHandler(15104, OnSyncMails);
    }

    public void InjectModel(IModel modelI)
    {
        model = modelI as MailModel;
        // Dispose removes exactly these seven listeners, so the two lists must be kept in step.
        model.AddEventListener("eventOpenView", OpenView);
        model.AddEventListener(MailModel.REQUEST_MAILS, RequestAllMail);
        model.AddEventListener(MailModel.GET_ITEMS, RequestGetItem);
        model.AddEventListener(MailModel.TO_REMOVE_MAIL, RequestRemoveMail);
        model.AddEventListener(MailModel.READ_MAIL, RequestReadMail);
        model.AddEventListener(MailModel.REQUEST_SYNC, RequestSync);
        model.AddEventListener(MailModel.UPDATE_MAILS, OnUpdateMails);
    }

    void RequestSync(IEvent obj)
    {
        cs_15104 proto = new cs_15104();
        manager.socketManager.Send(15104, proto);
    }

    public void InjectOtherModels(List<IModel> modelsI)
    {
        // Index 0 lines up with the single entry of OtherModelId; reordering that array would make
        // this cast fail.
        mainViewModel = (MainViewModel)modelsI[0];
    }

    void OnUpdateMails(IEvent obj)
    {
        // The flag is reset first, then set on the first unread mail found. An empty mail
        // dictionary leaves it false.
        model.hasUnreadMail = false;
        foreach (var item in model.mails)
        {
            if (!item.Value.isRead)
            {
                model.hasUnreadMail = true;
                break;
            }
        }
        // Tells the main view the mail indicator may need to change, passing "Mail" as the event
        // data.
        mainViewModel.DispatchEvent(new CustomEvent("eventNpcChange", "Mail"));
    }

    public int ModelId
    {
        get { return (int)EnumModel.Id.mail; }
    }

    public int[] OtherModelId
    {
        get { return new int[] { (int)EnumModel.Id.mainview }; }
    }

    public override void Dispose()
    {
        
        model.RemoveEventListener(MailModel.UPDATE_MAILS, OnUpdateMails);
        model.RemoveEventListener(MailModel.REQUEST_SYNC, RequestSync);
        model.RemoveEventListener(MailModel.READ_MAIL, RequestReadMail);
        model.RemoveEventListener(MailModel.TO_REMOVE_MAIL, RequestRemoveMail);
        model.RemoveEventListener(MailModel.GET_ITEMS, RequestGetItem);
        model.RemoveEventListener(MailModel.REQUEST_MAILS, RequestAllMail);
        model.RemoveEventListener("eventOpenView", OpenView);
    }

    public override void OnInjectManager()
    {
        // Expects model to have been set by InjectModel beforehand.
        model.templateManager = manager.templateManager;
    }

    private void OnSyncMails(object proto)
    {
        sc_15104 data = proto as sc_15104;
        // OnSyncNoView counts sync replies that should not open the view, and each such reply
        // consumes one count. For example, a value of 2 lets the next two replies pass silently,
        // and the third opens the view.
        if (model.OnSyncNoView > 0)
        {
            model.OnSyncNoView--;
            return;
        }
        model.OpenView();
    }



    private void OnMailListChange(object proto)
    {
        sc_15100 data = proto as sc_15100;
        model.UpdateMailList(data.mail_list);
    }

    void OnGetMailItem(object proto)
    {
        sc_15101 data = proto as sc_15101;
        // ret 1 means success and the model applies the change. 2 (mail missing) and 3 (no
        // attachment) show messages, and any other value shows a generic message.
        switch (data.ret)
        {
            case 1:
                model.OnGetMailItem(data.mail_uid);
                break;
            case 2:
                GameUITools.ShowMsg("邮件不存在");
                break;
            case 3:
                GameUITools.ShowMsg("没有附件");
                break;
            default:
                GameUITools.ShowMsg("WTF : OnGetMailItem");
                break;
        }
    }

    void OnRemoveMail(object proto)
    {
        sc_15102 data = proto as sc_15102;
        // Unlike OnGetMailItem, return codes other than 1 and 2 produce no message here.
        switch (data.ret)
        {
            case 1:
                model.OnRemoveMail(data.mail_uid);
                break;
            case 2:
                GameUITools.ShowMsg("邮件不存在");
                break;
        }
    }

    void OnReadMail(object proto)
    {
        sc_15103 data = proto as sc_15103;
        switch (data.ret)
        {
            case 1:
                model.OnReadMail(data.mail_uid);
                break;
            case 2:
                GameUITools.ShowMsg("邮件不存在");
                break;

        }
    }

    void RequestRemoveMail(IEvent obj)
    {
        cs_15102 proto = new cs_15102();
        // eventData must be a boxed long. Any other type throws InvalidCastException here, and
        // null throws NullReferenceException.
        proto.mail_uid = (long)obj.eventData;
        manager.socketManager.Send(15102, proto);
    }

    void RequestAllMail(IEvent obj)
    {
        cs_15100 proto = new cs_15100();
        manager.socketManager.Send(15100, proto);
    }

    void RequestReadMail(IEvent obj)
    {
        cs_15103 proto = new cs_15103();
        proto.mail_uid = (long)obj.eventData;
        manager.socketManager.Send(15103, proto);
    }

    void RequestGetItem(IEvent obj)
    {
        cs_15101 proto = new cs_15101();
        proto.mail_uid = (long)obj.eventData;
        manager.socketManager.Send(15101, proto);
    }

    private void RequestMailTest()
    {
        manager.socketManager.Send(15199, new cs_15199());
    }

    private void OpenView(IEvent obj)
    {
        // Stored before loading so that ShowView, run from the load callback, sees the requested
        // panel.
        viewInfo = obj.eventData as ViewInfo;
        if (mailView == null)
        {
            // The first open loads the prefab, and OnLoadView attaches MailView and then shows it.
            // Later opens reuse the existing view.
            ViewUtils.LoadView("MailView", "MailViewAtlas", OnLoadView, false, true);
        }
        else
        {
            ShowView();
        }
    }

    void ShowView()
    {
        string viewName = "MailBoxPanel";
        MailData mailData = null;

        if (viewInfo != null)
        {
            // Any viewType other than the two names checked below only shows the root view.
            viewName = viewInfo.viewType;
            mailData = viewInfo.data as MailData;
        }
        
        mailView.Show(true);
        if (viewName == "MailBoxPanel")
        {
            mailView.mailBoxPanel.Show(true);
            mailView.mailDetailPanel.Show(false);
        }
        if (viewName == "MailDetail")
        {
            // mailData is assigned before Show(true) because MailDetailPanel.ToShow redraws from
            // it.
            mailView.mailDetailPanel.mailData = mailData;
            mailView.mailDetailPanel.Show(true);
        }
    }

    void OnLoadView(GameObject obj)
    {
        if (mailView == null)
        {
            // The null check keeps a repeated load callback from adding a second MailView
            // component.
            mailView = obj.AddComponent<MailView>();
        }
        ShowView();
    }
}
