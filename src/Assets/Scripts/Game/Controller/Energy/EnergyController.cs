/*
 * Runs the energy purchase flow between EnergyModel, the EnergyView popup and the socket server.
 * Model events open the view, request energy info or send a buy request, and role login also
 * triggers an info request. Replies for commands 10012 and 10013 arrive in handleSocketMsg and go
 * back to the model. Buy results reach OnBuyStateReturn as integer codes. InjectManager must run
 * after InjectModel and InjectOtherModels, because it fills the model's template maps and
 * subscribes to both the energy and login models.
 */
using UnityEngine;
using Interface.Base;

public class EnergyController : System.IDisposable, IController, ISocketHandler, IModelInjection, IManagerInjection
{
    private EnergyModel model;
    private LoginModel loginModel;
    private Manager manager;
    private EnergyView energyView;
    private ViewInfo viewInfo;
    private UserModel userModel;
    private MyUserInfo myUserInfo;
    private static AlertContainer.AlertDelegate pa;

    public int ModelId
    {
        get { return (int)EnumModel.Id.energy; }
    }

    public void InjectModel(IModel modelI)
    {
        model = modelI as EnergyModel;
    }

    public int[] OtherModelId
    {
        get { return new int[] { (int)EnumModel.Id.login,(int)EnumModel.Id.user }; }
    }

    /// <summary>
    /// Takes modelsI[0] as the login model and modelsI[1] as the user model, the order OtherModelId
    /// lists them in, and caches myUserInfo from the user model.
    /// </summary>
    public void InjectOtherModels(System.Collections.Generic.List<IModel> modelsI)
    {
        loginModel = modelsI[0] as LoginModel;
        userModel = modelsI[1] as UserModel;
        myUserInfo = userModel.myUserInfo;
    }

    public void Dispose()
    {

    }

    /// <summary>
    /// Stores the event's ViewInfo in a field so OpenViewResult can read it. OpenViewResult may run
    /// as the load callback for the EnergyView prefab on first open, or directly once the view
    /// exists.
    /// </summary>
    private void OpenView(IEvent obj)
    {
        viewInfo = obj.eventData as ViewInfo;
        if (!energyView)
        {
            ViewUtils.LoadView("EnergyView", string.Empty, OpenViewResult);
        }
        else
        {
            OpenViewResult();
        }
    }

    /// <summary>
    /// obj is used only on first open, to attach EnergyView to the loaded object. Later calls pass
    /// nothing and reuse the existing view. Any viewType other than infoPanel or buyPanel just
    /// shows the view.
    /// </summary>
    private void OpenViewResult(GameObject obj = null)
    {
        if (!energyView)
        {
            energyView = obj.AddComponent<EnergyView>();
            energyView.Show(true);
        }
        if (viewInfo.viewType == "infoPanel")
        {
            // Unboxing: data must hold a boxed Vector3, or this cast throws.
            var position = (Vector3) viewInfo.data;
            energyView.energyInfoPanel.DoShow(position);
        }
        if (viewInfo.viewType == "buyPanel")
        {
            var buy_times = model.buy_times;
            // VIP templates are keyed by the level as a string, so vipLevel 3 looks up "3". The
            // field read is the number of buys that level allows per day.
            var buyTimesLimit = (model.vipTemplateDic[myUserInfo.vipLevel + string.Empty] as VipTemplate).vigour_buy_times;
            // Checks run in order: the daily limit first, then the 9999 and 9998 energy
            // thresholds. At 9998 the player can still confirm and buy.
            if (buy_times >= buyTimesLimit)
            {
                //当天购买次数已达Vip等级上限，请提升VIP等级
                ShowBuyTimeLimitPanel();
                return;
            }
            if (myUserInfo.energy >= 9999)
            {
                GameUITools.ShowMsg("当前体力充足，无需补充！");
                return;
            }
            if (myUserInfo.energy >= 9998)
            {
                AlertContainer.ShowAlert("领取体力将[ff0000]超出体力上限[-]，确定继续？",OnConfirm);
                return;
            }
            // The cost is keyed by the number of the upcoming purchase, so with buy_times 2 the
            // "3" entry is used. If the entry casts to null, the prompt shows a cost of 0.
            var model_1 =
                model.vigourCostTemplateDic[(buy_times + 1).ToString()] as VigourCostTemplate;
            var costCrystal = 0;
            if (model_1 != null)
            {
                costCrystal = model_1.cost_crystal;
            }
            string str = "花费" + costCrystal + "水晶购买120点体力，是否继续？[7eff00]（今天已购买" + buy_times + "次）[-]";
            AlertContainer.ShowAlert(str,OnConfirm); //显示是否询问面板
        }
    }


    private void OnConfirm()
    {
        model.BuyEnergy();
    }

    /// <summary>
    /// eventData must be a boxed int. Codes 0 to 3 mean failure, success, not enough currency and
    /// daily limit reached; any other code is ignored.
    /// </summary>
    private void OnBuyStateReturn(IEvent obj)
    {
        switch ((int)obj.eventData)
        {
            case 0://失败了  请通知服务器检查具体原因
                GameUITools.ShowMsg("购买失败");
                break;
            case 1://购买成功
                GameUITools.ShowMsg("购买成功");
                break;
            case 2://钻石不足  选择是否要充值  询问面板
                ShowRechargePanel();
                break;
            case 3://购买次数已达Vip等级的最大限制  提示玩家提高Vip等级
                ShowBuyTimeLimitPanel();
                break;
        }
    }

    //当天购买次数已达Vip等级上限，请提升VIP等级
    private void ShowBuyTimeLimitPanel()
    {
        string str = "今日已购买体力[ff5400]" + model.buy_times + "[-]次，购买体力次数不足，提升VIP等级可获得更多次数。";
        AlertContainer.ShowVip(str,OpenVipPanel); 
    }

    private void OpenVipPanel()
    {
        GameUITools.ShowMsg("打开VIP面板");
    }

    private void ShowRechargePanel()
    {
        AlertContainer.ShowAlert("[ff5400]水晶不够了[-]，此时不充更待何时？", GotoRecharge);
    }
    private void GotoRecharge()
    {
        PlatformSdkManager.OpenPayView();
    }

    //请求体力信息
    private void RequestEnergyInfo(IEvent obj)
    {
        var msg = new pb.cs_10012();
        manager.socketManager.Send((int)Command.GET_ENERGY_INFO_10012, msg);
    }

    //购买体力
    private void BuyEnergy(IEvent obj)
    {
        var msg = new pb.cs_10013();
        manager.socketManager.Send((int)Command.BUY_ENERGY_10013, msg);
    }

    /// <summary>
    /// Fills the model's template maps from templateManager before any handler can read them, since
    /// OpenViewResult needs vipTemplateDic and vigourCostTemplateDic. It then wires the model and
    /// login events and registers this controller for both socket commands.
    /// </summary>
    public void InjectManager(Interface.Base.IManager managerI)
    {
        manager = managerI as Manager;
        model.vigourCostTemplateDic = manager.templateManager.GetTemplateMap<VigourCostTemplate>();
        model.vipTemplateDic = manager.templateManager.GetTemplateMap<VipTemplate>();
        model.teamTemplateDic = manager.templateManager.GetTemplateMap<TeamTemplate>();
        model.AddEventListener("eventOpenView", OpenView);
        model.AddEventListener(EnergyModel.REQUEST_ENERGY_INFO, RequestEnergyInfo);
        model.AddEventListener(EnergyModel.BUY_ENERGY, BuyEnergy);
        loginModel.AddEventListener(LoginModel.EVENT_ROLELOGIN_STATE, RequestEnergyInfo);
        model.AddEventListener(EnergyModel.BUY_STATE_RETURN, OnBuyStateReturn);
        manager.socketManager.RegisterListener((int)Command.GET_ENERGY_INFO_10012, this);
        manager.socketManager.RegisterListener((int)Command.BUY_ENERGY_10013, this);
    }

    /// <summary>
    /// Called by the socket manager for the commands registered in InjectManager. A 10013 reply is
    /// reduced to its result code before it is passed to the model.
    /// </summary>
    public void handleSocketMsg(int cmdCode, object proto)
    {
        switch (cmdCode)
        {
            case (int)Command.GET_ENERGY_INFO_10012://刷新体力信息
                model.UpdateEnergyInfo(proto as pb.sc_10012);
                break;
            case (int)Command.BUY_ENERGY_10013://请求购买体力结果返回10013
                var eventData = (proto as pb.sc_10013).result;
                model.BuyStateReturn(eventData);
                break;
        }
    }
}
