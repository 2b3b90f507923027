/*
 * Controller for the main view. It reacts to MainViewModel, login, chat and guide events, loads
 * the MainView prefab the first time the model is open, and toggles the view's main, button and
 * NPC guide panels. It also turns a GM command string into a 10990 request and maps NPC change
 * events to CastleModel notify states. InjectModel must run before InjectManager, because
 * InjectManager adds listeners on model.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;
using Interface.Base;
using pb;

public class MainViewController : IDisposable, IController, ISocketHandler, IModelInjection, IManagerInjection
{
    private Manager manager;
    private UserModel userModel;
    private MainViewModel model;
    private LoginModel loginModel;
    private SceneModel sceneModel;
    private InstanceModel instanceModel;
    private CastleModel castleModel;
    private SignModel signModel;
    private MailModel mailModel;
    private AlchemyModel alchemyModel;
    private ChatModel chatModel;
    private DemoModel demoModel;
    private MainView view;
    private MercenaryModel mercenaryModel;
    private ChestModel chestModel;
    private GuideModel guideModel;
    /// <summary>
    /// Matches strings that start with "-gm" followed by one space, such as "-gm lv 5".
    /// </summary>
    private Regex regex = new Regex(@"^\-gm(\x20).*$");

	#region IController Members

    public int ModelId
    {
        get { return (int)EnumModel.Id.mainview; }
    }

    public int[] OtherModelId
    {
        get
        {
            // The order must match the indices read in InjectOtherModels: user at 0 through demo
            // at 12.
            return new int[] {
				(int)EnumModel.Id.user,
				(int)EnumModel.Id.login, 
				(int)EnumModel.Id.scene, 
				(int)EnumModel.Id.instance,
				(int)EnumModel.Id.castle,
				(int)EnumModel.Id.sign,
				(int)EnumModel.Id.mail,
                (int)EnumModel.Id.alchemy,
                (int)EnumModel.Id.chat,
                (int)EnumModel.Id.mercenary,
                (int)EnumModel.Id.chest,
                (int)EnumModel.Id.guide,
                (int)EnumModel.Id.demo
            };
        }
    }

    public void InjectModel(IModel modelI)
    {
        model = modelI as MainViewModel;
        model.AddEventListener(MainViewModel.EVENT_OPEN_MAIN_FEATURE, OpenMainFeature);
        model.AddEventListener(MainViewModel.EVENT_BTN_PANEL_STATE_CHANGE, OnBtnPanelStateChange);
    }

    public void InjectOtherModels(List<IModel> modelsI)
    {
        userModel = modelsI[0] as UserModel;
        loginModel = modelsI[1] as LoginModel;
        sceneModel = modelsI[2] as SceneModel;
        instanceModel = modelsI[3] as InstanceModel;
        castleModel = modelsI[4] as CastleModel;
        signModel = modelsI[5] as SignModel;
        mailModel = modelsI[6] as MailModel;
        alchemyModel = modelsI[7] as AlchemyModel;
        chatModel = modelsI[8] as ChatModel;
        mercenaryModel = modelsI[9] as MercenaryModel;
        chestModel = modelsI[10] as ChestModel;
        guideModel = modelsI[11] as GuideModel;
        demoModel = modelsI[12] as DemoModel;
        loginModel.AddEventListener(LoginModel.EVENT_ROLELOGIN_STATE, OnRoleLogin);
        chatModel.AddEventListener(ChatModel.EVENT_NEW_MSG, NewMsgHandler);
        guideModel.AddEventListener(GuideModel.EVENT_LOCK_MAIN_VIEW, OnLockStateChange);
        guideModel.AddEventListener(GuideModel.EVENT_SHOW_AUTO_FIND_PATH, OnShowAutoFindPath);
    }

    void OnLockStateChange(IEvent obj)
    {
        // eventData must be a bool. It is applied only while the view exists and is showing.
        bool flag = (bool)obj.eventData;
        if (this.view != null && this.view.isShowing) 
        {
            this.view.SetLockState(flag, null);
        }
    }
    void OnShowAutoFindPath(IEvent obj)
    {
        bool flag = (bool)obj.eventData;
        if (this.view != null && this.view.isShowing)
        {
            this.view.ShowAutoFindPath(flag);
        }
    }
    void OnRoleLogin(IEvent obj)
    {
        castleModel.OpenMainCastle();
    }

    /// <summary>
    /// 聊天新消息处理
    /// </summary>
    private void NewMsgHandler(IEvent e)
    {
        // Starts the chat button's sprite animation when a new message arrives. Nothing happens
        // before the view exists.
        if (view != null && view.btnChat != null)
            view.btnChat.GetComponent<UISpriteAnimation>().enabled = true;
    }


	public void Dispose()
	{
		if (view != null)
		{
			view = null;
		}
	}
	#endregion

	#region IMvcs Members

	public void InjectManager(IManager managerI)
	{
		manager = managerI as Manager;
        model.AddEventListener(MainViewModel.EVENT_REQUEST_GM, OnGmRequest);
        model.AddEventListener(MainViewModel.EVENT_OPEN_FLAG_CHANGE, OpenView);
        model.AddEventListener(MainViewModel.EVENT_NPC_CHANGE, OnNPCchange);
	}

	#endregion

	#region model事件

    private void OpenView(IEvent e)
    {
        // On first opening, the prefab and both atlases load asynchronously, and only if the model
        // is open. Once the view exists, later flag changes just reapply the open state.
        if (this.view == null)
        {
            if (model.isOpen)
            {
                ViewUtils.LoadView("MainView", "MainViewAtlas0|MainViewAtlas1", OpenViewResult);
            }
        }
        else
        {
            OpenViewResult();
        }

    }
    /// <summary>
    /// obj is read only on the first call, when view is null. Later calls pass nothing.
    /// </summary>
    private void OpenViewResult(GameObject obj = null)
    {
        if (view == null)
        {
            view = obj.AddComponent<MainView>();
            view.Show();
            // Mail and alchemy state are requested once, when the view is created.
            mailModel.DispatchEvent(new CustomEvent(MailModel.REQUEST_MAILS));
            alchemyModel.DispatchEvent(new CustomEvent(AlchemyModel.REQUEST_STATE));
        }

        // The chest sync request is dispatched on every call, whether the view was just created or
        // reused.
        chestModel.DispatchEvent(new CustomEvent("sync_state"));
        if (model.isOpen)
        {            
		    view.mainPanel.SetActive(true);
            view.btnPanel.SetActive(true);
            view.mainNpcGuidePanel.Show(true);
        }
        else
        {
            view.mainPanel.SetActive(false);
            view.btnPanel.SetActive(false);
            view.mainNpcGuidePanel.Show(false);
        }
    }

    private void OnBtnPanelStateChange(IEvent e)
    {
        // Showing the panel moves it to the top of the battle UI and lets the guide recheck. The
        // view is expected to exist already.
        if (model.btnPanelState)
        {
            view.btnPanel.SetActive(true);
            GameUITools.ToTop(GameUITools.ui_battle.gameObject, view.btnPanel);
            if (guideModel != null) guideModel.CheckTopGuide();
        }
        else
        {
            view.btnPanel.SetActive(false);
        }
    }
	#endregion

	#region 协议处理
	
	public void handleSocketMsg(int cmdCode, object proto)
	{
	}
	#endregion
	#region

    private void OnGmRequest(IEvent e)
    {
        // The string is split on single spaces, so "-gm lv 5 10" gives gm_type "lv" with
        // parameters 5 and 10. Any parameter that is not an Int64 marks the command bad, and then
        // only a log line is written.
        String gmStr = (String)e.eventData;
        if (regex.IsMatch(gmStr))
        {
            String[] msg = Regex.Split(gmStr, " ");
            cs_10990 gmReq = new cs_10990();
            gmReq.gm_type = msg[1];
            bool isOk = true;
            // The loop body is the whole try/catch. Parsing continues after a failure, but isOk
            // stays false.
            for (int i = 2; i < msg.Length; i++)
                try
                {
                    gmReq.para.Add(Int64.Parse(msg[i]));
                }
                catch
                {
                    isOk = false;
                }
            if (isOk)
            {
                manager.socketManager.Send(10990, gmReq);
            }
            else
            {
				DebugUtil.Log("gm命令格式错误");
            }
        }
        else
        {
			DebugUtil.Log("gm命令格式错误");
        }
    }
	
	private void OnNPCchange(IEvent e = null)
	{
		String tempNpc = e.eventData as String;
		// Maps each NPC name to a castle notify slot: Alchemy to 5 (lit when State is 2), Mail to
		// 8 (unread mail), Mercenary to 6 (canTrans) and Chest to 13 (hasFree). Other names are
		// ignored.
		switch(tempNpc)
		{
			case "Alchemy":
				if(alchemyModel.State == 2)
				{
					castleModel.UpdateNpcNotifyState(5, true);
				}
				else
				{
		            castleModel.UpdateNpcNotifyState(5, false);
				}
				break;
			case "Mail":
				if(mailModel.hasUnreadMail)
				{
					castleModel.UpdateNpcNotifyState(8, true);
				}else
				{
					castleModel.UpdateNpcNotifyState(8, false);
				}
				break;
			case "Mercenary":
				if(!mercenaryModel.canTrans)
				{
					castleModel.UpdateNpcNotifyState(6, false);
				}
				else if(mercenaryModel.canTrans)
				{
					castleModel.UpdateNpcNotifyState(6, true);
				}
				break;
			case "Chest":
                castleModel.UpdateNpcNotifyState(13, chestModel.hasFree);
				break;
		}
	}
	#endregion

	public void OpenMainFeature(IEvent e)
	{
		// eventData is the feature index, passed straight to the view.
		int index = (int)e.eventData;
		view.OpenMainFeature(index);
	}
}
