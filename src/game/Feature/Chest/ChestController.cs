/*
 * Connects the chest model to the server and the chest view. Model events request chest state
 * (14100) or open a chest (14101), and the constructor registers handlers for both replies. A
 * state reply stores the two boxes' next-free times and today's remaining count, and works out
 * hasFree from the server time. It then raises "eventNpcChange" with "Chest" on the main view
 * model. An open reply clears the waiting flag and alerts on codes 2 and 3. On success it raises
 * "award_show" with the items and requests fresh state. The view loads on first open and is
 * destroyed on close.
 */
using Interface.Base;
using pb;
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;

public class ChestController : BaseSocketHandler, IDisposable, IController, IModelInjection, IManagerInjection
{
	private ChestView chestView;
	private ChestModel model;
	private ShakeModel shakeModel;
	private CastleModel castleModel;
	private SystemModel systemModel;
	private MainViewModel mainViewModel;
	private static AlertContainer.AlertDelegate om;

    public ChestController()
    {
        RegistSocketHandler(14100
            , OnSyncCD);
        RegistSocketHandler(14101
            , OnRespondOpenChest);
    }

    public void InjectModel(IModel modelI)
    {
        model = modelI as ChestModel;
        model.AddEventListener("eventOpenView", OpenView);
        model.AddEventListener("sync_state", SyncState);
        model.AddEventListener("open_chest", DoOpenChest);
    }

    void OpenView(IEvent obj)
    {
        // Requests fresh state first, then loads the view with its atlases or reuses the loaded
        // one.
        model.DispatchEvent(new CustomEvent("sync_state", null));
        if (null == chestView)
            ViewUtils.LoadView("ChestView",
                string.Format("{0}|{1}|{2}|{3}|{4}",
                    "ChestViewAtlas"
                    , "HeroViewAtlas"
                    , "HeroViewAtlas2"
                    , "HeroCommonViewAtlas2"
                    , "CommonViewAtlas"), OnLoad, false, true);
        else
            OnLoad();
    }

    void OnLoad(GameObject obj = null)
    {
        // obj is null when the view already exists, so the close listener is added only when it is
        // created.
        if (null == chestView && null != obj)
        {
            chestView = obj.AddComponent<ChestView>();
			chestView.AddEventListener("eventClose", OnViewClose);
        }
		chestView.Show (true);
		chestView.Refresh ();
    }

    void OnViewClose(IEvent e)
    {
		chestView.RemoveEventListener ("eventClose", OnViewClose);
        // Clearing the reference makes the next open load the view again.
        chestView = null;
        manager.resourceManager.DestroyUIView("ChestView", "ChestViewAtlas");
    }

    public int ModelId
    {
        get
        {
            return (int)EnumModel.Id.chest;
        }
    }
    public int[] OtherModelId
    {
        get
        {
            return new int[] { (int)EnumModel.Id.shake, (int)EnumModel.Id.castle, (int)EnumModel.Id.system, (int)EnumModel.Id.mainview };
        }
    }

    public void InjectOtherModels(List<IModel> modelsI)
    {
        shakeModel = modelsI[0] as ShakeModel;
        castleModel = modelsI[1] as CastleModel;
        systemModel = modelsI[2] as SystemModel;
        mainViewModel = modelsI[3] as MainViewModel;
    }

    public override void OnInjectManager()
    {
    }

    public override void Dispose()
    {
        // Removes the three listeners added in InjectModel.
        model.RemoveEventListener("open_chest", DoOpenChest);
        model.RemoveEventListener("sync_state", SyncState);
        model.RemoveEventListener("eventOpenView", OpenView);
    }

    private void OnRespondOpenChest(object proto)
    {
        sc_14101 info = proto as sc_14101;
        // Cleared before the null check so that even an unreadable reply ends the wait.
        model.isWaitAwarding = false;
        if (null == info)
        {
            DebugUtil.LogError("sc_14101 failed");
            return;
        }
        // Indexed by retcode: 1 is success, 2 offers to open the shake view, 3 offers recharge;
        // other codes are only logged.
        string[] outString = { 
            "失败", 
            "成功",
            "金币不足，是否去摇一摇？",
            "[ff5400]水晶不够了[-]，此时不充更待何时？"};
        if (1 != info.retcode)
        {
            DebugUtil.Log("respond 14101: " + info.retcode);
            if (2 == info.retcode)
            {
                AlertContainer.ShowAlert(outString[info.retcode],
                 () =>
                 {
                     // Confirming opens the shake model's main panel.
                     shakeModel.viewInfo.isShow = true;
                     shakeModel.viewInfo.viewType = "mainPanel";
                     shakeModel.DispatchEvent(new CustomEvent("eventOpenView", null));
                 }, null, true);
            }
            if (3 == info.retcode)
            {
                AlertContainer.ShowAlert(outString[info.retcode],
                 () =>
                 {
                     GameUITools.ShowMsg("打开充值面板");
                 }, null, true);
            }
            return;
        }

        model.DispatchEvent(new CustomEvent("award_show", info.itemlist));
        model.DispatchEvent(new CustomEvent("sync_state", null));
    }

    private void OnSyncCD(object proto)
    {
        sc_14100 info = proto as sc_14100;
        if (null == info)
        {
            DebugUtil.LogError("sc_14100 failed");
            return;
        }
        // NextFree is indexed by box id 1 and 2; index 0 is not set here.
        model.NextFree[1] = info.box1_cd;
        model.NextFree[2] = info.box2_cd;
        model.todayLeftTime = info.box1_left;

        CheckFree();
        model.DispatchEvent(new CustomEvent("refresh_model", null));
    }

    private void CheckFree()
    {
        // Box 2 is free once its time has passed; box 1 also needs todayLeftTime above 0. Example:
        // serverTime 1000, NextFree[1] 900 and todayLeftTime 0 gives no free box unless
        // NextFree[2] is below 1000.
        model.hasFree = false;
        if (model.NextFree[2] - systemModel.serverTime < 0)
        {
            model.hasFree = true;
        }
        else if (model.NextFree[1] - systemModel.serverTime < 0 && model.todayLeftTime > 0)
        {
            model.hasFree = true;
        }
        mainViewModel.DispatchEvent(new CustomEvent("eventNpcChange", "Chest"));
    }

    private void SyncState(IEvent obj)
    {
        cs_14100 info = new cs_14100() { 
            
            };
        // The state request carries no fields.
        Send(14100, info);
    }

    private void DoOpenChest(IEvent obj)
    {
        var info = obj.eventData as ChestOpenInfo;
        if (null == info)
        {
            DebugUtil.LogError("[Chest] OpenChest Failed!");
            return;
        }
        cs_14101 sendInfo = new cs_14101()
        {
            box_id = info.box_id,
            times = info.times,
            want_free = info.free
        };
        DebugUtil.Log("Send Open Chest");
        DebugUtil.Log(sendInfo.box_id);
        DebugUtil.Log(sendInfo.times);
        DebugUtil.Log(sendInfo.want_free);
        // Both are set before sending so they are in place when the 14101 reply arrives.
        model.LastOpenInfo = info;
        model.isWaitAwarding = true;
        Send(14101, sendInfo);
    }
}
