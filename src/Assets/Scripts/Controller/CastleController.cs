/*
 * Connects the castle screen to the network and to shared models. Events raised on the castle
 * model become socket sends. Replies for the codes registered in InjectManager come back through
 * handleSocketMsg, which passes them to the model or, for compare info, to the open view.
 * Injection order matters: InjectOtherModels calls into the castle model, and handleSocketMsg
 * reads the cached user info, so InjectModel and InjectOtherModels must both run before those
 * paths are used.
 */
using System;
using System.Collections.Generic;
using pb;
using Interface.Base;
using UnityEngine;

public class CastleController : IDisposable,IController,ISocketHandler,IModelInjection,IManagerInjection
{
    /// <summary>
    /// Set by OpenView and read in OpenViewResult, which runs as the LoadView callback the first
    /// time the view is created.
    /// </summary>
    ViewInfo viewInfo;
    UserModel userModel;
    MyUserInfo myUserInfo;
    LoginModel loginModel;
	ShopModel shopModel;
    SceneModel sceneModel;
    InstanceModel instanceModel;
    CastleModel model;
    Manager manager;
    /// <summary>
    /// Null until the view prefab is loaded, and reset to null in OnPanelClose so that the next
    /// OpenView loads it again.
    /// </summary>
    CastleView castleView;

	public CastleController ()
	{
	}

    /// <summary>
    /// Model的id，和model文件里面的对应
    /// </summary>
    public int ModelId
    {
        get { return (int)EnumModel.Id.castle; }
    }

    /// <summary>
    /// 注入Model
    /// </summary>
    /// <param name="modelI">Model回调</param>
    public void InjectModel(IModel modelI)
    {
        this.model = modelI as CastleModel;
        model.AddEventListener("EVENT_OPEN_CASTLE_VIEW", OpenView);
        model.AddEventListener("EVENT_QUERY_MAP_USER_LIST", QueryMapUserList);
        model.AddEventListener("EVENT_SEND_MOVE", SendTerminalMove);
        model.AddEventListener("EVENT_SEND_CURRENT_POSITION", SendCurrentPosition);
        model.AddEventListener("EVENT_QUERY_PLAYER_COMPARE_INFO", QueryPlayerCompareInfo);
        model.AddEventListener("EVENT_CLOSE_CHAPTER", OnCloseChapter);
    }

    private void OnCloseChapter(IEvent obj)
    {
        // Acts only when the scene model is present and its scene id equals 45001; otherwise the
        // event is ignored.
        if (sceneModel != null && sceneModel.sceneId == 45001)
        {
            instanceModel.CloseView();
        }
    }

    private void QueryPlayerCompareInfo(IEvent obj)
    {
        cs_10021 param = (cs_10021)obj.eventData;
        manager.socketManager.Send(10021, param);
    }

    void OpenView(IEvent obj)
    {
        viewInfo = (ViewInfo)obj.eventData;
        // The first open loads the prefab and finishes in OpenViewResult as the load callback.
        // Later opens reuse the existing view and call OpenViewResult directly, with no
        // GameObject.
        if (!castleView)
        {
            ViewUtils.LoadView("CastleView", "CastleViewAtlas", OpenViewResult, false, true);
        }
        else
        {
            OpenViewResult();
        }
    }

    private void OpenViewResult(GameObject obj = null)
    {
        // obj is used only while castleView is unset, so the direct call with null depends on the
        // view already existing.
        if (!castleView)
        {
            castleView = obj.AddComponent<CastleView>();
            castleView.Show(true);
            castleView.playerInfoPanel.AddEventListener("eventClose", OnPanelClose);
        }

        // For playerComparePanel the data is a Player array, and its first two entries are
        // compared; for playerInfoPanel the data is a single Player.
        if(viewInfo.viewType == "playerComparePanel"){
			Player[] param = (Player[])viewInfo.data;
			castleView.playerComparePanel.Open(param[0],param[1]);
        }

		if(viewInfo.viewType == "playerInfoPanel"){
		    Player player = (Player)viewInfo.data;
			castleView.playerInfoPanel.Open(player);
		}
    }

    private void OnPanelClose(IEvent e)
    {
        // Unhooks the handler before dropping the reference, then has the resource manager destroy
        // the view along with both atlases named in one pipe-separated string.
        castleView.playerInfoPanel.RemoveEventListener("eventClose", OnPanelClose);
        castleView = null;
        manager.resourceManager.DestroyUIView("CastleView", "CastleViewAtlas|RankMatchViewAtlas");
    }

    /// <summary>
    /// Each send handler casts the event data to the matching cs_ type and sends it under the same
    /// code. Data of another type throws InvalidCastException.
    /// </summary>
    private void SendCurrentPosition(IEvent obj)
    {
        cs_17005 param = (cs_17005)obj.eventData;
        manager.socketManager.Send(17005, param);
    }

    private void SendTerminalMove(IEvent obj)
    {
        cs_17002 param = (cs_17002)obj.eventData;
        manager.socketManager.Send(17002, param);
    }

    private void QueryMapUserList(IEvent obj)
    {
        cs_17001 param=(cs_17001)obj.eventData;
        manager.socketManager.Send(17001, param);
    }

    /// <summary>
    /// 其他对象的Id
    /// </summary>
    public int[] OtherModelId
    {
        // This order fixes the indices InjectOtherModels reads: 0 is login, 1 is user, 2 is shop,
        // 3 is scene and 4 is instance.
        get { return new int[] { (int)EnumModel.Id.login, (int)EnumModel.Id.user, (int)EnumModel.Id.shop, (int)EnumModel.Id.scene, (int)EnumModel.Id.instance }; }
    }

    /// <summary>
    /// 注入其他Model
    /// </summary>
    /// <param name="modelsI">已注入的Model</param>
    public void InjectOtherModels(List<IModel> modelsI)
    {
        loginModel = modelsI[0] as LoginModel;
        userModel = modelsI[1] as UserModel;
        shopModel = modelsI [2] as ShopModel;
        sceneModel = modelsI [3] as SceneModel;
        instanceModel = modelsI [4] as InstanceModel;


        // Cached for handleSocketMsg, which passes this user's id along with each 17001 map user
        // list.
        myUserInfo = userModel.myUserInfo;

        // NPC 2's visibility follows the shop model. It is set once now from the current value,
        // then refreshed on each UPDATE_TRADER_SHOW.
        shopModel.AddEventListener (ShopModel.UPDATE_TRADER_SHOW, onTraderShow);
        model.UpdateNpcVisible (2, shopModel.traderShow);

        model.UpdateNpcVisible (101, false);
        model.UpdateNpcVisible (102, false);
        model.UpdateNpcVisible (103, false);
        model.UpdateNpcVisible (104, false);
        model.UpdateNpcVisible (105, false);

    }

    private void onTraderShow(IEvent obj)
    {
        model.UpdateNpcVisible(2, shopModel.traderShow);
    }

    /// <summary>
    /// 注入管理器
    /// </summary>
    /// <param name="managerI">管理器</param>
    public void InjectManager(IManager managerI)
    {
        manager = managerI as Manager;
        // Registers the reply codes handled below. 17002 is only sent and is never listened for
        // here.
        manager.socketManager.RegisterListener(17001, this);
        manager.socketManager.RegisterListener(17003, this);
		manager.socketManager.RegisterListener(17004, this);
        manager.socketManager.RegisterListener(17005, this);
        manager.socketManager.RegisterListener(10021, this);
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// 处理socket消息
    /// </summary>
    /// <param name="cmdCode">消息号</param>
    /// <param name="proto">数据</param>
    public void handleSocketMsg(int cmdCode, object proto)
    {
        // Codes not listed fall through with no effect.
        switch (cmdCode)
        {
            case 17001:
                model.ReceiveMapUserList((sc_17001)proto, myUserInfo.id);
                break;
            case 17003:
                model.ReceiveTerminalMove((sc_17003)proto);
                break;
            case 17004:
                model.ReceivePlayerLeave((sc_17004)proto);
                break;
            case 17005:
                model.ReceiveCurrentPosition((sc_17005)proto);
                break;
            case 10021:
                ReceivePlayerCompareInfo((sc_10021)proto);
                break;
        }
    }

    public void ReceivePlayerCompareInfo(sc_10021 sc)
    {
        // Compare info is dropped unless the view exists and its compare panel is showing.
        if (castleView && castleView.playerComparePanel.isShowing)
        {
            castleView.playerComparePanel.UpdateInfo(sc);
        }
    }
}
