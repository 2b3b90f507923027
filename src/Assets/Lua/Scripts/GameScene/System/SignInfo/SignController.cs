/*
 * Runs the daily sign-in feature. After InjectManager it listens for SignModel events and three
 * socket replies. It turns those events into cs_12101 info requests or cs_12102 claim requests and
 * handles the replies in handleSocketMsg. SignView is loaded when first needed, and OpenViewResult
 * then shows the sub-panel named by model.viewInfo.viewType. The openReward flag splits SIGN_MAIN
 * replies: after OnRewardPanel a reply starts a claim if today is unsigned; otherwise it opens and
 * refreshes the main panel. InjectModel must run before InjectManager, which writes into the
 * model.
 */
using UnityEngine;
using Interface.Base;
using System.Collections.Generic;

public class SignController : System.IDisposable, IController, ISocketHandler, IModelInjection, IManagerInjection {
    private SignModel model;
    private Manager manager;
    private MainModel mainModel;
    private SystemModel systemModel;
    private SignView view;
    private BagModel bagModel;
    private HeroModel heroModel;
    /// <summary>
    /// Set to 1 while a SIGN_MAIN request belongs to the reward flow; handleSocketMsg reads it and
    /// clears it.
    /// </summary>
    private int openReward;
    private int openMain;
    private GoodsInfo goodsInfo;
    /// <summary>
    /// Set to 1 after a hero claim request; RewardPanel reads it to skip the reward popup once,
    /// then resets it.
    /// </summary>
    private int is_hero1;
    

    private void Awake() {
        goodsInfo = new GoodsInfo();
        openReward = 0;
    }

    public int ModelId {
        get { return (int)EnumModel.Id.sign; }
    }

    public void InjectModel(IModel modelI) {
        model = modelI as SignModel;
    }

    /// <summary>
    /// Positions follow OtherModelId: main, bag, system, hero.
    /// </summary>
    public void InjectOtherModels(List<IModel> modelsI) {
        mainModel = modelsI[0] as MainModel;
        bagModel = modelsI[1] as BagModel;
        systemModel = modelsI[2] as SystemModel;
        heroModel = modelsI[3] as HeroModel;
    }
    /// <summary>
    /// The event names here must match the ones used in InjectManager exactly, or the handler stays
    /// subscribed.
    /// </summary>
    public void Dispose() {
        model.RemoveEventListener("requireSignInfo", OnRequireSign);
        model.RemoveEventListener("requireAddGoods", OnRequireAdd);
        model.RemoveEventListener("eventSecondSign", OnSecondSign);
        model.RemoveEventListener("openGoodsInfo", OpenGoodsInfo);
        model.RemoveEventListener("eventOpenSignMain", OpenSignMain);
        model.RemoveEventListener("closeGoodsInfo", CloseGoodsInfo);
        model.RemoveEventListener("requierAddHero", OnRequireAddHero);
        model.RemoveEventListener("closeInfoPanel", OnCloseInfoPanel);
        model.RemoveEventListener("openHeroInfo", OpenHeroInfo);
        model.RemoveEventListener("eventUpdateItemCount", OnUpdateItemCount);
    }
    public void InjectManager(IManager managerI) {
        manager = managerI as Manager;
        // Relies on the model having been injected first.
        model.templateManager = manager.templateManager;
        model.AddEventListener("eventOpenView", OpenView);
        model.signItemTemplateDic = manager.templateManager.GetTemplateMap<SignItemTemplate>();
        model.AddEventListener("requireSignInfo", OnRequireSign);
        model.AddEventListener("requireAddGoods", OnRequireAdd);
        model.AddEventListener("eventSecondSign", OnSecondSign);
        model.AddEventListener("openGoodsInfo", OpenGoodsInfo);
        model.AddEventListener("eventOpenSignMain", OpenSignMain);
        model.AddEventListener("closeGoodsInfo", CloseGoodsInfo);
        model.AddEventListener("requierAddHero", OnRequireAddHero);
        model.AddEventListener("closeInfoPanel", OnCloseInfoPanel);
        model.AddEventListener("openHeroInfo", OpenHeroInfo);
        model.AddEventListener("eventUpdateItemCount", OnUpdateItemCount);
        // These registrations route the three sign-in commands to handleSocketMsg.
        manager.socketManager.RegisterListener(SocketConst.SIGN_MAIN, this);
        manager.socketManager.RegisterListener(SocketConst.SIGN_ADD, this);
        manager.socketManager.RegisterListener(SocketConst.SIGN_UPDATE, this);
    }
    public int[] OtherModelId {
        get { return new int[] { (int)EnumModel.Id.main, (int)EnumModel.Id.bag, (int)EnumModel.Id.system, (int)EnumModel.Id.hero }; }
    }

    public void OpenSignMain(IEvent obj) {
        openMain = 1;
        pb.cs_12101 proto = new pb.cs_12101();
        manager.socketManager.Send(SocketConst.SIGN_MAIN, proto);
    }

    public void handleSocketMsg(int cmdCode, object proto) {
        switch (cmdCode) {
            case SocketConst.SIGN_MAIN:
                pb.sc_12101 info = proto as pb.sc_12101;
                if (openReward == 1) {
                    openReward = 0;
                    // Only an unsigned day leads to a claim; when today is already signed the
                    // reply is dropped.
                    if (info.is_today_sign == 0) {
                        model.updateInfo(info.signed_times, info.is_today_sign);
                        model.RequireGoodsAdd();
                        openReward = 0;
                    }
                } else {
                    // Normal open: the view is opened first, then the counts are stored, and
                    // updateMainPanel tells listeners to redraw from the new values.
                    model.viewInfo.viewType = "SignMain";
                    model.DispatchEvent(new CustomEvent("eventOpenView", null));
                    model.updateInfo(info.signed_times, info.is_today_sign);
                    model.DispatchEvent(new CustomEvent("updateMainPanel", null));
                }
                break;
            case SocketConst.SIGN_ADD:    //   领取奖励
                pb.sc_12102 reward = proto as pb.sc_12102;
                 // Set before the result code is checked, so it is updated on every reply.
                 model. awardIsHero = reward.is_hero == 1;
                // Codes 1 and 2 only show a message. Codes 3, 4 and 5 set the double and VIP flags
                // differently and then go to RewardPanel; code 3 also stops the sign ring on the
                // icons.
                if (reward.@return == 1) {
                    GameUITools.ShowMsg("今天已经签到！");
                } else if (reward.@return == 2) {
                    GameUITools.ShowMsg("未达到开放等级");
                } else if (reward.@return == 3) {
                    model.item_double = false;
                    model.item_vip_get = false;
                    model.DispatchEvent(new CustomEvent("eventCloseRing", null));
                    RewardPanel();
                } else if (reward.@return == 4) {
                    model.item_double = true;
                    model.item_vip_get = false;
                    RewardPanel();
                } else if (reward.@return == 5) {
                    model.item_vip_get = true;
                    RewardPanel();
                }
                break;
            case SocketConst.SIGN_UPDATE:  //   更新
                pb.sc_12103 update = proto as pb.sc_12103;
                model.updateInfo(update.signed_times, update.is_today_sign);
                // SignGoodsIcon instances listen for this event and redraw their checkmark and
                // ring.
                model.DispatchEvent(new CustomEvent(SignModel.UPDATE_SIGN_GOODS_ICON, null));
                break;
        }
    }

    private void OpenView(IEvent e) {
        // The prefab is loaded only the first time; later opens reuse the view and go straight to
        // OpenViewResult.
        if (view == null) {
            ViewUtils.LoadView("SignView", "SignAtlas", OpenViewResult, false, true);
        } else {
            OpenViewResult(null);
        }
    }

    private void OpenViewResult(GameObject obj = null) {
        // OpenView passes null only when view is already set, so the creation branch uses the
        // loaded object.
        if (!view) {
            view = obj.AddComponent<SignView>();
            view.Install();
            view.mainPanel.AddEventListener("eventClose", OnPanelClose);
            view.Show(true);
        }
        ViewInfo viewInfo = model.viewInfo;
        switch (viewInfo.viewType) {
            case "SignMain":
                // The month and its length come from server time, not the device clock; February
                // of a leap year gives 29.
                System.DateTime dateNow = TimeUtils.GetTime(systemModel.serverTime);
                model.Month = dateNow.Month;
                int Daycount = System.DateTime.DaysInMonth(dateNow.Year, dateNow.Month);
                model.DaysInMonth = Daycount;
                view.mainPanel.Show(true);
                break;
            case "SignHelpPanel":
                view.helpPanel.Show(true);
                break;
            case "SignRewardPanel":
                OnRewardPanel();
                break;
            case "SignTips":
                OnSignTips();
                break;
        }
    }

    private void OnPanelClose(IEvent e) {
        view.mainPanel.RemoveEventListener("eventClose", OnPanelClose);
        // Clearing view makes the next OpenView load the prefab again, since its resources are
        // destroyed here.
        view = null;
        manager.resourceManager.DestroyUIView("SignView", "SignAtlas");
    }

    private void OnRequireSign(IEvent obj) {
        //request sign information;
        pb.cs_12101 proto = new pb.cs_12101();
        manager.socketManager.Send(SocketConst.SIGN_MAIN, proto);
    }

    private void OnRewardPanel() {
        // Marks the next SIGN_MAIN reply as part of the reward flow, so handleSocketMsg claims
        // only if today is unsigned.
        openReward = 1;
        model.RequiredSignInfo();
    }

    private void OnRequireAdd(IEvent obj) {
        pb.cs_12102 proto = new pb.cs_12102();
        manager.socketManager.Send(SocketConst.SIGN_ADD, proto);
    }

    private void OnRequireAddHero(IEvent e) {
        // Marks this claim as a hero claim, so RewardPanel does not show the reward popup for it.
        is_hero1 = 1;
        pb.cs_12102 proto = new pb.cs_12102();
        manager.socketManager.Send(SocketConst.SIGN_ADD, proto);
    }

    private void OpenGoodsInfo(IEvent obj) {
        SignItem signItem = obj.eventData as SignItem;
        view.infoPanel.isGoods = true;
        view.infoPanel.signItem = signItem;
        view.infoPanel.Show(true);
    }
    private void OpenHeroInfo(IEvent obj) {
        SignItem signItem = obj.eventData as SignItem;
        view.infoPanel.signItem = signItem;
        view.infoPanel.isGoods = false;
        view.infoPanel.Show(true);
    }

    private void OnSignTips() {
        AlertContainer.ShowAlert("今日奖励已领取，VIP " + model.doubleLv + "级可领取双倍奖励，是否前往充值？",
            delegate () {
            PlatformSdkManager.OpenPayView(0);
        }, null, true);
    }

    private void CloseGoodsInfo(IEvent obj) {
        view.mainPanel.InVip = 1;
        view.infoPanel.Show(false);
    }


    private void RewardPanel() {
        // A hero claim skips the popup, and so does any claim while SignedTime is 0; the flag is
        // reset either way.
        if (is_hero1 == 0) {
            if (model.SignedTime != 0) {
                view.rewardPanel.Show(true);
            }
        }
        is_hero1 = 0;
        
    }

    private void OnCloseInfoPanel(IEvent e) {
        view.infoPanel.Show(false);
    }

    private void OnUpdateItemCount(IEvent e) {
        object itemId = e.eventData;
        // eventData carries a boxed int item id; null leaves item_count unchanged.
        if (itemId != null) {
            int id = (int)itemId;
            model.item_count = bagModel.GetGoodsNum(id);
        }
    }

    private void OnSecondSign(IEvent e) {
        object Data = e.eventData;
        // The item count is refreshed through the same event path before the claim request is
        // sent.
        model.DispatchEvent(new CustomEvent("eventUpdateItemCount", Data));
        OnRequestRewardPanel();
    }

    private void OnRequestRewardPanel() {
        pb.cs_12102 proto = new pb.cs_12102();
        manager.socketManager.Send(SocketConst.SIGN_ADD, proto); 
    }
}
