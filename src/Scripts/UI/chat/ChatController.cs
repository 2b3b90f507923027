/*
 * Connects the chat model, the chat view and the socket. The model's open and close events load or
 * toggle ChatView. Outgoing messages from the view are checked for GM commands, word-filtered and
 * sent. Replies on codes 15300 to 15304 are turned into popups, shield list updates or ChatInfo
 * entries added to the model. When the role login state changes, the shield list is requested, and
 * its reply fills the model's shield set.
 */
using System.Collections.Generic;
using UnityEngine;
using Interface.Base;
using pb;
using System.Text.RegularExpressions;

public class ChatController : IController, ISocketHandler
{
    private ChatModel model;
    private Manager manager;
    private ChatView view;
    private MyUserInfo myUserInfo;
    private LoginModel loginModel;
    public ChatController()
    {
        // The filter is set up once, when the controller is built, before any message is sent.
        WordsFilter.inst.Setup();
    }

    public void InjectModel(IModel modelI)
    {
        model = modelI as ChatModel;
		
		model.AddEventListener("eventOpenView", OpenView);
        model.AddEventListener("eventCloseView", CloseView);
    }
    public void InjectOtherModels(List<IModel> modelsI)
    {
        // The indexes follow OtherModelId: 0 is user, 1 is login.
        myUserInfo = (modelsI[0] as UserModel).myUserInfo;
        loginModel = modelsI[1] as LoginModel;
        loginModel.AddEventListener(LoginModel.EVENT_ROLELOGIN_STATE, OnLoginStateChange);
    }

    public int ModelId
    {
        get { return (int)EnumModel.Id.chat; }
    }

    public int[] OtherModelId
    {
        get
        {
            return new int[] { (int)EnumModel.Id.user, (int)EnumModel.Id.login };
        }
    }

    public void Dispose()
    {

    }

    public void InjectManager(IManager managerI)
    {
        manager = managerI as Manager;
        // All five chat codes come back through handleSocketMsg below.
        manager.socketManager.RegisterListener(15300, this);
        manager.socketManager.RegisterListener(15301, this);
        manager.socketManager.RegisterListener(15302, this);
        manager.socketManager.RegisterListener(15303, this);
        manager.socketManager.RegisterListener(15304, this);
    }
    private void OpenView(IEvent e)
    {
        if (view == null)
        {
            // The first open loads the prefab asynchronously, and OpenViewResult gets the loaded
            // object; later opens pass null because the view already exists.
            ViewUtils.LoadView("ChatView", "ChatViewAtlas", OpenViewResult);
        }
        else
        {
            OpenViewResult();
        }
    }

    private void OpenViewResult(GameObject obj = null)
    {
        if (view == null)
        {
            // The listeners are attached only when the view is created, so they are never
            // registered twice.
            view = obj.AddComponent<ChatView>();
            view.Show();
            view.chatMain.AddEventListener("eventOpenChatAlert", OpenChatAlert);
            view.chatMain.AddEventListener("eventSendMsg", OnSendMsg);
            view.chatAlert.AddEventListener(ChatAlertPanel.EVENT_CHAT_CLICK, OnChatClick);
            view.chatAlert.AddEventListener(ChatAlertPanel.EVENT_SHIELD_CLICK, OnShieldClick);
        }
        // An already visible chat panel switches channel instead of being shown again.
        if(view.chatMain.isShowing)
        {
            view.chatMain.ChangeChannel();
        }
        else
        {
            view.chatMain.Show();
        }

    }

    private void CloseView(IEvent e)
    {
        if (view && view.chatMain.isShowing) 
			view.chatMain.Show(false);
    }

    private void OpenChatAlert(IEvent e)
    {
        ChatInfo info = (ChatInfo)e.eventData;
        // System lines and the player's own lines open no alert.
        if (info.isSys || info.isSender) return;
        view.chatAlert.ShowInfo(info, model.CheckShield(info.senderId));
    }

    private void OnSendMsg(IEvent e)
    {
        cs_15300 proto = (cs_15300)e.eventData;
        // A recognised GM command is sent as a GM request and never reaches chat.
        if (OnGmRequest(proto.content)) 
            return;
        proto.content = WordsFilter.inst.Filter(proto.content);
        manager.socketManager.Send(15300, proto);
    }

    /// <summary>
    /// Returns true only when the text matches "-gm " and a GM request was sent. For "-gm 5 100
    /// 200" it sends gm_type "5" with para [100, 200]. If any parameter fails long.Parse, or the
    /// type is "30", nothing is sent, the method returns false, and the text goes on as an ordinary
    /// chat message.
    /// </summary>
    bool OnGmRequest(string input)
    {
        Regex rg = new Regex("^\\-gm(\\x20).*$");
        if (rg.IsMatch(input))
        {
            string[] arr = Regex.Split(input, " ");
            string type = arr[1];
            if (type == "30")
            {
            }
            else
            {
                cs_10990 proto = new cs_10990();
                proto.gm_type = arr[1];
                bool errorFlag = true;
                for (int i = 2; i < arr.Length; i++)
                {
                    try
                    {
                        proto.para.Add(long.Parse(arr[i]));
                    }
                    catch
                    {
                        errorFlag = false;
                    }
                }
                if (errorFlag)
                {
                    manager.socketManager.Send(10990, proto);
					return true;
                }
            }
        }
        return false;
    }

    private void OnChatClick(IEvent e)
    {
        ChatInfo info = (ChatInfo)e.eventData;
        model.ProceedPersonalChat(info.senderId, info.senderName);
    }

    private void OnShieldClick(IEvent e)
    {
        cs_15303 proto = new cs_15303();
        proto.user_id = (long)e.eventData;
        // An already shielded user is removed locally before the request goes out, with opcode 2.
        // Otherwise opcode 1 is sent, and the user is added only when the reply with opcode 1
        // arrives.
        if (model.CheckShield(proto.user_id))
        {
            model.RemoveShield(proto.user_id);
            proto.opcode = 2;
        }
        else
        {
            proto.opcode = 1;
        }
        manager.socketManager.Send(15303, proto);
    }

    private void OnLoginStateChange(IEvent e)
    {
        manager.socketManager.Send(15301, new cs_15301());
    }

    public void handleSocketMsg(int cmdCode, object proto)
    {
        switch (cmdCode)
        {
            case 15300:
                sc_15300 sc5 = (sc_15300)proto;
                // Only return codes 2, 3 and 4 produce a message; any other value passes silently.
                switch (sc5.ret)
                {
                    case 2:
                        GameUITools.ShowMsg("禁言");
                        break;
                    case 3:
                        GameUITools.ShowMsg("对方不在线");
                        break;
                    case 4:
                        GameUITools.ShowMsg("参数错误");
                        break;
                }
                break;
            case 15301:
                sc_15301 sc1 = (sc_15301)proto;
                // Every user id in the reply is added to the model's shield set.
                for (int i = 0; i < sc1.user_list.Count; i++)
                {
                    model.AddShield(sc1.user_list[i]);
                }
                break;
            case 15302:
                break;
            case 15303:
                sc_15303 sc3 = (sc_15303)proto;
                if (sc3.opcode == 1)
                {
                    model.AddShield(sc3.banned);
                }
                break;
            case 15304:
                sc_15304 sc4 = (sc_15304)proto;
                // Each pb.chat in the batch becomes one ChatInfo added to the model; is_sys must
                // equal 1 to mark a system line.
                for (int i = 0; i < sc4.msg.Count; i++)
                {
                    pb.chat pbc =  sc4.msg[i];
                    ChatInfo info = new ChatInfo();
                    // The local user id is stored on every entry, alongside the sender and
                    // receiver ids.
                    info.myUserId = myUserInfo.id;
                    info.channel = pbc.channel;
                    info.senderId = pbc.user_id;
                    info.senderName = pbc.name;
                    info.level = pbc.level;
                    info.head = pbc.head_id;
                    info.vip = pbc.vip_lv;
                    info.personalId = pbc.user_recv;
                    info.content = pbc.content;
                    info.isSys = pbc.is_sys == 1;
                    info.personalName = pbc.name_recv;
                    model.AddChatInfo(info);
                }
                break;
        }
    }
    /// <summary>
    /// Sends the same GM request as OnGmRequest, without the type "30" case; it logs a message
    /// instead of sending when a parameter fails to parse.
    /// </summary>
    private void SendGM(string input)
    {
        Regex rg = new Regex("^\\-gm(\\x20).*$");
        if (rg.IsMatch(input))
        {
            string[] arr = Regex.Split(input, " ");
            cs_10990 proto = new cs_10990();
            proto.gm_type = arr[1];
            bool errorFlag = true;
            for (int i = 2; i < arr.Length; i++)
            {
                try
                {
                    proto.para.Add(long.Parse(arr[i]));
                }
                catch
                {
                    errorFlag = false;
                }
            }
            if (errorFlag)
            {
                manager.socketManager.Send(10990, proto);
            }
            else
            {
                DebugUtil.Log("gm命令格式错误");
            }
        }
    }
}
