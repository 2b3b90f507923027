/*
 * Connects the shake model to the server and to the shake views. A role login or a full
 * server-time update makes the model request shake info. The model's REQUIRED_SHAKE_INFO and
 * REQUIRED_SHAKE events carry protobuf requests, and this controller sends them over the socket.
 * Replies 15200 and 15201 return through handleSocketMsg into the model. On its first open the
 * view loads the prefab and atlas; closing it destroys both. InjectModel must run before
 * InjectOtherModels and InjectManager, because both register listeners on the model.
 */
using System.Collections.Generic;
using UnityEngine;
using Interface.Base;
using pb;

public class ShakeController : IController, ISocketHandler
{
    ShakeModel model;
    LoginModel loginModel;
    SystemModel systemModel;
    Manager manager;
    ShakeView shakeView;

    #region IController

    public int ModelId { get { return (int)EnumModel.Id.shake; } }

    public void InjectModel(IModel modelI)
    {
        this.model = modelI as ShakeModel;
    }

    public int[] OtherModelId { get { return new int[] { (int)EnumModel.Id.login, (int)EnumModel.Id.system }; } }

    public void InjectOtherModels(List<IModel> modelsI)
    {
        // The list order follows OtherModelId: the login model first, then the system model.
        loginModel = modelsI[0] as LoginModel;
        systemModel = modelsI[1] as SystemModel;

        loginModel.AddEventListener(LoginModel.EVENT_ROLELOGIN_STATE, OnRoleLogin);
        // Both events trigger the same shake-info request.
        systemModel.AddEventListener(SystemModel.UPDATE_SERVER_TIME_FULL, OnRoleLogin);
    }

    /// <summary>
    /// 监听角色登录状态
    /// </summary>
    /// <param name="obj"></param>
    void OnRoleLogin(IEvent obj)
    {
        model.RequiredShakeInfo();
    }

    public void Dispose()
    {
    }
    #endregion

    private void OpenView(IEvent obj)
    {
        if (shakeView == null)
        {
            ViewUtils.LoadView("ShakeView", "ShakeViewAtlas", OpenViewResult);
        }
        else
        {
            // Safe with null, because the argument is only read while shakeView is still null.
            OpenViewResult(null);
        }
    }

    private void OpenViewResult(GameObject obj = null)
    {
        if (shakeView == null)
        {
            shakeView = obj.AddComponent<ShakeView>();
            // When the view closes, OnViewClose drops the view and frees its resources.
            shakeView.AddEventListener("eventClose", OnViewClose);
            shakeView.Show();
        }
        ViewInfo viewInfo = model.viewInfo;
        switch (viewInfo.viewType)
        {
            case "mainPanel":
                shakeView.shakeMainPanel.Show(viewInfo.isShow);
                break;
            case "awardPanel":
                // currShakeTimes picks the award panel; any value other than 1 or 3 shows no award
                // panel.
                if (model.currShakeTimes == 1)
                {
                    shakeView.shakeAwardPanel.Show(viewInfo.isShow);
                }
                if (model.currShakeTimes == 3)
                {
                    shakeView.shakeAward3Panel.Show(viewInfo.isShow);
                }
                
                break;
        }
    }

    void OnViewClose(IEvent e)
    {
        shakeView.RemoveEventListener("eventClose", OnViewClose);
        // Clearing the reference makes the next OpenView load the prefab and atlas again.
        shakeView = null;
        manager.resourceManager.DestroyUIAtlas("ShakeViewAtlas");
        manager.resourceManager.DestroyUIView("ShakeView");
    }

    public void InjectManager(IManager managerI)
    {
        this.manager = managerI as Manager;
        // Cost and VIP templates are handed to the model here, before any socket message, because
        // the panels look them up later.
        model.shakeCostTemplateDic = this.manager.templateManager.GetTemplateMap<ShakeCostTemplate>();
        model.vipTemplateDic = this.manager.templateManager.GetTemplateMap<VipTemplate>();
        model.AddEventListener("eventOpenView", OpenView);
        model.AddEventListener(ShakeModel.REQUIRED_SHAKE_INFO, OnRequiredShakeInfo);
        model.AddEventListener(ShakeModel.REQUIRED_SHAKE, OnRequiredShake);
        // Replies arrive with the same ids used for the requests in OnRequiredShakeInfo and
        // OnRequiredShake.
        manager.socketManager.RegisterListener(SocketResponseIdConstant.cs_15200, this);
        manager.socketManager.RegisterListener(SocketResponseIdConstant.cs_15201, this);
    }

    private void OnRequiredShake(IEvent obj)
    {
        pb.cs_15201 data = obj.eventData as pb.cs_15201;
        manager.socketManager.Send(SocketResponseIdConstant.cs_15201, data);
    }

    private void OnRequiredShakeInfo(IEvent obj)
    {
        pb.cs_15200 data = obj.eventData as pb.cs_15200;
        manager.socketManager.Send(SocketResponseIdConstant.cs_15200, data);
    }

    public void handleSocketMsg(int cmdCode, object proto)
    {
        switch (cmdCode)
        {
            case 15200:
                model.UpdateShakeInfo(proto as pb.sc_15200);
                break;
            case 15201:
                pb.sc_15201 data = proto as pb.sc_15201;
                // ret 1 applies the award. Any other value stops shaking, and ret 2 or 3 also
                // prompt the player.
                if (data.ret == 1)
                {
                    model.UpdateShakeAward(data);
                }
                else
                {
                    model.isStopShake = true;
                }
                if (data.ret == 2)
                {
                    //无次数（vip等级过低无次数）
                    AlertContainer.ShowVip("无可用次数，提升VIP等级可获得更多次数，是否前往充值？", delegate()
                    {
                        GameUITools.ShowMsg("打开Vip面板");
                    }, null, true);
                }
                if (data.ret == 3)
                {
                    //水晶不足
                    AlertContainer.ShowAlert("[ff5400]水晶不够了[-]，此时不充更待何时？",
                        delegate { PlatformSdkManager.OpenPayView(); return; }
                        , isShowTween: true);
                }
                break;
        }
        
    }

}
