/*
 * Connects the shop model to the server and to the shop view. Model request events become socket
 * sends of the matching cs_150xx messages, and the server replies for codes 15001 to 15005 come
 * back through handleSocketMsg to update the model or show messages. A per-frame tick compares
 * server time with the trader's away time and the scheduled refresh time, and requests new data
 * once either time has passed. ShopView is loaded once on "eventOpenView" and then routed by
 * viewInfo.viewType. InjectManager writes the template maps into the model, so it must run after
 * InjectModel.
 */
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;

public class ShopController : IController, ISocketHandler, IRenderTick
{
    private ShopModel model;
    private SystemModel systemModel;
    private ShakeModel shakeModel;
    private UserModel userModel;
    private LoginModel loginModel;
    private CastleModel castleModel;
    private BattleModel battleModel;
    private Manager manager;

    private ShopView shopView;

    /// <summary>
    /// Runs every frame after InjectManager registers this object as a render tick.
    /// </summary>
    public void Update(int count, float deltaTime)
    {
        if (model.traderShow)
        {
            // Once the server time reaches the trader's away time, the controller resyncs the
            // server time and asks for the trader state again; the 15004 reply updates traderShow.
            if (systemModel.serverTime >= model.traderAwayTime)
            {
                systemModel.RequestServerTime();
                model.RequiredTraderShow();
            }
        }

        if (model.isRefreshHs)
        {
            if (model.shopType != 0)
            {
                // A refresh time of zero is treated as no scheduled refresh.
                if (model.refreshTimeHs == 0)
                {
                    return;
                }
                if (systemModel.serverTime >= model.refreshTimeHs)
                {
                    // The flag is cleared before the request is sent, so this block does not fire
                    // again on later frames while the reply is still pending.
                    model.isRefreshHs = false;
                    systemModel.RequestServerTime();
                    model.RequiredShopInfo(model.shopType);
                    
                }
            }
        }
    }

    public int ModelId
    {
        get { return (int)EnumModel.Id.shop; }
    }

    public void InjectModel(IModel modelI)
    {
        model = modelI as ShopModel;
    }

    public int[] OtherModelId
    {
        get {
           return new int[] { (int)EnumModel.Id.system, (int)EnumModel.Id.shake, (int)EnumModel.Id.user, (int)EnumModel.Id.login, (int)EnumModel.Id.castle, (int)EnumModel.Id.battle };
        }
    }

    public void InjectOtherModels(List<IModel> modelsI)
    {
        // The list order matches OtherModelId: system, shake, user, login, castle, battle.
        systemModel = modelsI[0] as SystemModel;
        shakeModel = modelsI[1] as ShakeModel;
        userModel = modelsI[2] as UserModel;
        loginModel = modelsI[3] as LoginModel;
        castleModel = modelsI[4] as CastleModel;
        battleModel = modelsI[5] as BattleModel;
        loginModel.AddEventListener(LoginModel.EVENT_ROLELOGIN_STATE, OnRoleLogin);
    }

    void OnRoleLogin(IEvent obj)
    {
        model.RequiredTraderShow();
        // On role login the controller requests the trader state and the goods of shop type 1.
        model.RequiredShopInfo(1);
    }

    public void Dispose()
    {
       
    }

    void OpenView(IEvent obj)
    {
        // Unity's bool conversion treats a destroyed view as missing, so in that case the prefab
        // is loaded and OpenViewResult receives the new GameObject.
        if (!shopView)
        {
            ViewUtils.LoadView("ShopView", "ShopViewAtlas", OpenViewResult);
        }
        else
        {
            // When the view already exists, obj stays null; it is only used on the branch that
            // creates the view.
            OpenViewResult();
        }
    }

    void OpenViewResult(GameObject obj = null)
    {
        if (!shopView)
        {
            shopView = obj.AddComponent<ShopView>();
            shopView.Show();
        }
        ViewInfo viewInfo = model.viewInfo;
        if (viewInfo.viewType == "mainPanel")
        {
            ShopTemplate shopTemplate = model.GetShopTemplate(model.shopType);
            // Level gate for the main panel. Example: team level 10 against open_lv 15 shows the
            // "opens at level 15" message and returns without opening the panel.
            if (userModel.myUserInfo.teamLevel < shopTemplate.open_lv)
            {
                GameUITools.ShowMsg("玩家战队达到" + shopTemplate.open_lv + "级开放");
                return;
            }
            shopView.shopMainPanel.Show();
            // Opening the main panel clears the NPC tip for this shop type, dispatches the event
            // that OnTraderTipShow forwards to the castle, and then asks the server for the tip
            // state (15005).
            model.showNpcTipType = model.shopType;
            model.isShowNpcTip = false;
            model.DispatchEvent(new CustomEvent(ShopModel.UPDATE_TRADER_TIP_SHOW));
            model.RequiredHsTipState();
        }
        else if (viewInfo.viewType == "infoPanel")
        {
            shopView.shopInfoPanel.Show(viewInfo.isShow);;
        }
        else if (viewInfo.viewType == "findPanel")
        {
            shopView.shopFindPanel.Show(viewInfo.isShow);

        }
    }

    public void InjectManager(IManager managerI)
    {
        manager = managerI as Manager;
        // The template maps are written into the model here, so model lookups such as
        // GetShopTemplate work only after InjectManager has run.
        model.shopTemplateDic = manager.templateManager.GetTemplateMap<ShopTemplate>();
        model.shopItemTemplateDic = manager.templateManager.GetTemplateMap<ShopItemTemplate>();
        model.shopRefreshTemplateDic = manager.templateManager.GetTemplateMap<ShopRefreshTemplate>();

        manager.tickManager.AddRenderTick(this);

        model.AddEventListener("eventOpenView", OpenView);

        model.AddEventListener(ShopModel.REQUIRED_SHOP_STATE, OnRequiredShopState);
        model.AddEventListener(ShopModel.REQUIRED_SHOP_INFO, OnRequiredShopInfo);
        model.AddEventListener(ShopModel.REQUIRED_REFRESH, OnRequiredRefresh);
        model.AddEventListener(ShopModel.REQUIRED_BUY, OnRequiredBuy);
        model.AddEventListener(ShopModel.REQUIRED_TRADER_SHOW, OnRequiredTraderShow);
        model.AddEventListener(ShopModel.UPDATE_TRADER_SHOW, OnTraderShow);
        model.AddEventListener(ShopModel.UPDATE_TRADER_TIP_SHOW, OnTraderTipShow);

        // Registering these codes routes the server replies into handleSocketMsg.
        manager.socketManager.RegisterListener(15001, this);
        manager.socketManager.RegisterListener(15002, this);
        manager.socketManager.RegisterListener(15003, this);
        manager.socketManager.RegisterListener(15004, this);
        manager.socketManager.RegisterListener(15005, this); 
    }

    void OnTraderTipShow(IEvent obj)
    {
        // Tip type 2 updates castle NPC 2 and tip type 1 updates castle NPC 4; any other value
        // changes nothing.
        if (model.showNpcTipType == 2)
        {
            castleModel.UpdateNpcNotifyState(2, model.isShowNpcTip);
        }
        if (model.showNpcTipType == 1)
        {
            castleModel.UpdateNpcNotifyState(4, model.isShowNpcTip);
        }
    }

    void OnTraderShow(IEvent obj)
    {
        // The find panel opens, and battleModel.isHasDiJing is set, only when the model flags the
        // trader popup.
        if (model.isShowTraderPop)
        {
            model.OpenFindPanel(true);
            battleModel.isHasDiJing = true;
        }
    }

    void OnRequiredShopState(IEvent obj)
    {
        // Each request handler casts the event data to its request type and sends it under the
        // same code. The trader request in OnRequiredTraderShow is sent empty.
        pb.cs_15005 pb = obj.eventData as pb.cs_15005;
        manager.socketManager.Send(15005, pb);
    }

    void OnRequiredShopInfo(IEvent obj)
    {
        pb.cs_15001 pb = obj.eventData as pb.cs_15001;
        manager.socketManager.Send(15001, pb);
    }

    void OnRequiredRefresh(IEvent obj)
    {
        pb.cs_15002 pb = obj.eventData as pb.cs_15002;
        manager.socketManager.Send(15002, pb);
    }

    void OnRequiredBuy(IEvent obj)
    {
        pb.cs_15003 pb = obj.eventData as pb.cs_15003;
        manager.socketManager.Send(15003, pb);
    }

    void OnRequiredTraderShow(IEvent obj)
    {
        pb.cs_15004 pb = new pb.cs_15004();
        manager.socketManager.Send(15004, pb);
    }

    public void handleSocketMsg(int cmdCode, object proto)
    {
        switch (cmdCode)
        {
            case 15001:
                pb.sc_15001 pb1 = proto as pb.sc_15001;
                model.UpdateShopInfo(pb1);
                break;
            case 15002:
                pb.sc_15002 pb2 = proto as pb.sc_15002;
                // ret indexes the array of messages: 0 failure, 1 success, 2 an empty message, 3
                // refresh limit reached.
                GameUITools.ShowMsg(new string[] { "失败", "成功", string.Empty, "刷新次数达到上限" }[pb2.ret]);
                break;
            case 15003:
                pb.sc_15003 pb3 = proto as pb.sc_15003;
                // Index 3 means already bought and 4 means the black market has gone. The info
                // panel closes only when ret is 1.
                GameUITools.ShowMsg(new string[] { "失败", "成功", string.Empty, "已经购买过了", "黑市已经消失" }[pb3.ret]);
                if (pb3.ret == 1)
                {
                    model.OpenInfoPanel(false);
                }
                break;
            case 15004:
                pb.sc_15004 pb4 = proto as pb.sc_15004;
                // A nonzero is_goblin_shop marks the trader as shown, and the third argument is
                // true only when the value is exactly 1. For example, 2 gives shown but false.
                model.UpdateTraderShow(pb4.is_goblin_shop != 0, pb4.away_time, pb4.is_goblin_shop == 1);
                break;
            case 15005:
                pb.sc_15005 pb5 = proto as pb.sc_15005;
                // The 15005 reply always targets tip type 1. refresh_warning 1 turns the tip on
                // and any other value turns it off.
                model.showNpcTipType = 1;
                model.isShowNpcTip = pb5.refresh_warning == 1;
                model.DispatchEvent(new CustomEvent(ShopModel.UPDATE_TRADER_TIP_SHOW));
                break;
        }
    }
}
