/*
 * Drives the pirate-battle feature by linking its model, its UI view and the server socket. UI
 * code raises model events: open view, or request land, element or hero info, open a box, or
 * refresh. Each request event becomes an outgoing socket message, and handleSocketMsg receives the
 * registered server replies and writes them into the model or shows a message. InjectModel must
 * run before InjectManager, because InjectManager writes template maps into the model and
 * subscribes to its events. The view is loaded on first open and unloaded when a scene other than
 * 45004 becomes ready.
 */
using System;
using System.Collections.Generic;
using Battle;
using Interface;
using Interface.Base;
using pb;
using UnityEngine;
using Utils;

public class PirateBattleController : IDisposable, IController, ISocketHandler, IModelInjection, IManagerInjection
{
    private PirateBattleModel model;
    private InstanceModel instanceModel;
    private SceneModel sceneModel;
    private UserModel userModel;
    private LoginModel loginModel;
    private BattleModel battleModel;
    private CastleModel castleModel;
    private MainViewModel mainViewModel;

    //管理器
    private Manager manager;
    /// <summary>
    /// Null until the view prefab is first loaded, and reset to null in OnSceneReady so the next
    /// OpenView loads it again.
    /// </summary>
    private PirateBattleView pirateBattleView;
    
    public int ModelId
    {
        get { return (int)EnumModel.Id.pirateBattle; }
    }

    public void InjectModel(IModel modelI)
    {
        this.model = modelI as PirateBattleModel;
    }

    public int[] OtherModelId
    {
        get
        {
            return new[]
            {
                (int)EnumModel.Id.instance,
                (int)EnumModel.Id.scene,
                (int)EnumModel.Id.user,
                (int)EnumModel.Id.login,
                (int)EnumModel.Id.battle,
                (int)EnumModel.Id.castle,
                (int)EnumModel.Id.mainview,
            };
        }
    }

    /// <summary>
    /// Slots are read by position, so the list must follow the order in OtherModelId: instance,
    /// scene, user, login, battle, castle, mainview. A role login triggers a land gold request, and
    /// scene readiness may unload the view.
    /// </summary>
    public void InjectOtherModels(List<IModel> modelsI)
    {
        this.instanceModel = modelsI[0] as InstanceModel;
        this.sceneModel = modelsI[1] as SceneModel;
        this.userModel = modelsI[2] as UserModel;
        this.loginModel = modelsI[3] as LoginModel;
        this.battleModel = modelsI[4] as BattleModel;
        this.castleModel = modelsI[5] as CastleModel;
        this.mainViewModel = modelsI[6] as MainViewModel;

        this.loginModel.AddEventListener(LoginModel.EVENT_ROLELOGIN_STATE, OnRoleLogin);
        this.sceneModel.AddEventListener(SceneModel.EVENT_SCENE_READY_CHANGE, OnSceneReady);
    }

    void OnRoleLogin(IEvent obj)
    {
        RequiredLandGold(null);
    }

    void OnSceneReady(IEvent e)
    {
        //若切换地图时不是副本地  destroy
        if (sceneModel.sceneReady && sceneModel.sceneId != 45004)
        {
            // Releases both the atlas and the view; clearing the reference afterwards makes the
            // next OpenView take the load path again.
            manager.resourceManager.DestroyUIAtlas(ViewNameStr.PirateBattleViewAtlas);
            manager.resourceManager.DestroyUIView(ViewNameStr.PirateBattleView);
            pirateBattleView = null;
            
        }
    }

    public void Dispose()
    {
        
    }

    /// <summary>
    /// Handles OPEN_VIEW. On first use ViewUtils.LoadView loads the prefab and atlas and hands the
    /// GameObject to OpenViewResult. Once the view exists, OpenViewResult is called directly with
    /// null, because obj is only read when no view exists yet.
    /// </summary>
    private void OpenView(IEvent obj)
    {
        if (!pirateBattleView)
        {
            ViewUtils.LoadView(ViewNameStr.PirateBattleView, ViewNameStr.PirateBattleViewAtlas,
               OpenViewResult);
        }
		else
		{
			OpenViewResult(null);
		}
    }

    /// <summary>
    /// Attaches PirateBattleView only on first open, then acts on model.viewInfo.viewType.
    /// mainPanel and tagLand both need the team level to reach PirateBattleModel.openLevel, and
    /// below it only a message appears. mainPanel shows the main panel without land and honours
    /// viewInfo.isShow, while tagLand always shows it with land. logPanel has no level check, and
    /// any other viewType does nothing beyond creating the view.
    /// </summary>
    private void OpenViewResult(GameObject obj = null)
    {
        if (!pirateBattleView)
        {
            pirateBattleView = obj.AddComponent<PirateBattleView>();
            pirateBattleView.Show(true);
        }
        var viewInfo = model.viewInfo;
        switch (viewInfo.viewType)
        {
            case "mainPanel":
                if (userModel.myUserInfo.teamLevel < PirateBattleModel.openLevel)
                {
                    GameUITools.ShowMsg("战队等级达到" + PirateBattleModel.openLevel + "级开启");
                }
                else
                {
                    pirateBattleView.pirateBattleMainPanel.isShowLand = false;
                    pirateBattleView.pirateBattleMainPanel.Show(viewInfo.isShow);
                }
                break;
            case "logPanel":
                pirateBattleView.pirateBattleLogPanel.Show();
                break;
            case "tagLand":
                if (userModel.myUserInfo.teamLevel < PirateBattleModel.openLevel)
                {
                    GameUITools.ShowMsg("战队等级达到" + PirateBattleModel.openLevel + "级开启");
                }
                else
                {
                    pirateBattleView.pirateBattleMainPanel.isShowLand = true;
                    pirateBattleView.pirateBattleMainPanel.Show(true);
                }
                break;
        }
    }

    #region net

    /// <summary>
    /// Dereferences model, so InjectModel must have run first. Fills the model's template
    /// dictionaries, subscribes to the view's request events, and registers this controller for
    /// each server command handled in handleSocketMsg.
    /// </summary>
    public void InjectManager(IManager managerI)
    {
        manager = managerI as Manager;

        model.boatTreasureTemplateDic = manager.templateManager.GetTemplateMap<BoatTreasureTemplate>();
        model.vipTemplateDic = manager.templateManager.GetTemplateMap<VipTemplate>();
        model.boatTalkTemplateDic = manager.templateManager.GetTemplateMap<BoatTalkTemplate>();
        model.heroTemplateDic = manager.templateManager.GetTemplateMap<HeroTemplate>();

        //view 事件
        model.AddEventListener(PirateBattleModel.OPEN_VIEW, OpenView);
        model.AddEventListener(PirateBattleModel.REQUIRED_LAND_INFO, RequiredLandInfo);
        model.AddEventListener(PirateBattleModel.REQUIRED_ELEMENT_INFO, RequiredElementInfo);
        model.AddEventListener(PirateBattleModel.REQUIRED_HERO_INFO, RequiredHeroInfo);
        model.AddEventListener(PirateBattleModel.REQUIRED_OPEN_BOX, RequiredOpenBox);
        model.AddEventListener(PirateBattleModel.REQUIRED_REFRESH, RequiredRefresh); 

        //network
        manager.socketManager.RegisterListener((int)Command.tm_boat_outer_info_sc, this);
        manager.socketManager.RegisterListener((int)Command.tm_boat_battle_info_sc, this);
        manager.socketManager.RegisterListener((int)Command.auto_fight_sc, this);
        manager.socketManager.RegisterListener((int)Command.tm_boat_open_box_sc, this);
        manager.socketManager.RegisterListener((int)Command.boat_refresh_info_sc, this);
        manager.socketManager.RegisterListener((int)Command.battle_boat_info, this);
        manager.socketManager.RegisterListener((int)Command.boat_can_battle_info, this);
    }

    /// <summary>
    /// Turns the castle notification for the pirate battle NPC on or off, following
    /// model.isCanBattle.
    /// </summary>
    void ShowNpcTips(bool isShowNpcTip)
    {
        castleModel.UpdateNpcNotifyState(NPCIdConst.PIRATE_BATTLE, isShowNpcTip);
    }
    /// <summary>
    /// Sends a freshly constructed request with no fields set.
    /// </summary>
    void RequiredLandInfo(IEvent obj)
    {
        cs_16100 cs = new cs_16100();
        manager.socketManager.Send((int)Command.tm_boat_outer_info_cs, cs);
    }

    /// <summary>
    /// 获得地块金币
    /// </summary>
    /// <param name="obj"></param>
    void RequiredLandGold(IEvent obj)
    {
        cs_16101 cs = new cs_16101();
        manager.socketManager.Send((int)Command.tm_boat_takegold_cs, cs);
    }

    /// <summary>
    /// The request message arrives ready-built as the event data and is forwarded unchanged.
    /// </summary>
    void RequiredElementInfo(IEvent obj)
    {
        cs_16102 cs = obj.eventData as cs_16102;
        manager.socketManager.Send((int)Command.tm_boat_battle_info_cs, cs);
    }

    /// <summary>
    /// Forwards the fight request carried in the event data.
    /// </summary>
    void RequiredHeroInfo(IEvent obj)
    {
        cs_11005 cs = obj.eventData as cs_11005;
        manager.socketManager.Send((int)Command.auto_fight_cs, cs);
    }

    private void RequiredOpenBox(IEvent obj)
    {
        cs_16103 cs = obj.eventData as cs_16103;
        manager.socketManager.Send((int)Command.boat_outer_open_box_cs, cs);
    }

    /// <summary>
    /// Sends a freshly constructed refresh request with no fields set.
    /// </summary>
    void RequiredRefresh(IEvent obj)
    {
        cs_16104 cs = new cs_16104();
        manager.socketManager.Send((int)Command.boat_refresh_info_cs, cs);
    }

    /// <summary>
    /// Each case casts proto to the sc message type that belongs to its command code.
    /// </summary>
    public void handleSocketMsg(int cmdCode, object proto)
    {
        switch (cmdCode)
        {
            //boat_outer_info
            case (int) Command.tm_boat_outer_info_sc:
                sc_16100 sc1 = proto as sc_16100;

                model.UpdateLandInfo(sc1);

                // Listeners on UPDATE_CAN_BATTLE_STATE run before isCanBattle is reassigned below,
                // so during the event they read the previous value.
                model.DispatchEvent(new CustomEvent(PirateBattleModel.UPDATE_CAN_BATTLE_STATE));
                
                //刷新次数大于0次时可以探险
                model.isCanBattle = sc1.fresh_times > 0;
                ShowNpcTips(model.isCanBattle);
                
                break;

            case (int) Command.tm_boat_battle_info_sc:
                sc_16102 sc2 = proto as sc_16102;
                model.UpdateElementInfo(sc2);
                break;

            case (int) Command.auto_fight_sc:
                sc_11005 sc3 = proto as sc_11005;
                // vaild 1 accepts the fight: the main panel closes, castle scene objects are
                // cleared, the battle model switches to pirate mode with instance 41003, and the
                // main view is marked closed.
                if (sc3.vaild == 1)
                {
                    model.OpenMainPanel(false);
                    instanceModel.ClearSceneCastle();
                    battleModel.modelType = BattleModel.TYPE_PIRATE; //设置副本模式
                    instanceModel.currentInstanceId = 41003; //设置当前副本

                    mainViewModel.isOpen = false;
                }
                string[] vaildStr = {"其他原因", "","上阵阵容不合法","等级不够，副本未开启"};
                // The code indexes vaildStr directly: 1 picks the empty entry, 0, 2 and 3 pick the
                // generic, lineup and level messages.
                GameUITools.ShowMsg(vaildStr[sc3.vaild]);
                break;

            //boat_open_box
            case (int) Command.tm_boat_open_box_sc:
                sc_16103 sc4 = proto as sc_16103;
                // On state 1 the award panel opens, and closing it runs OnBtnBack on the loaded
                // main panel.
                if (sc4.state == 1)
                {
                    AwardPanel.ShowAward("血帆奖励", sc4.itemget, new AwardPanel.AwardDelegate(() =>
                    {
                        pirateBattleView.pirateBattleMainPanel.OnBtnBack(null);
                    }));
                }
                // state 0 shows the cannot-claim text and state 1 an empty message.
                GameUITools.ShowMsg((new[] {"不可以领取", ""}[sc4.state]));
                break;

            //boat_refresh_info
            case (int) Command.boat_refresh_info_sc:
                sc_16104 sc5 = proto as sc_16104;
                // ret counts from 1: ret 1 shows the success text, and ret 2 shows the
                // no-refreshes-left text.
                GameUITools.ShowMsg(new[] {"刷新成功", "没有刷新次数"}[sc5.ret - 1]);
                break;

            case (int) Command.battle_boat_info:
                sc_16105 sc6 = proto as sc_16105;
                model.UpdateBattleInfo(sc6.hero_list);
                break;

            case (int) Command.boat_can_battle_info:
                sc_16106 sc7 = proto as sc_16106;
                // As in the land info case, the event fires before isCanBattle takes the new able
                // value.
                model.DispatchEvent(new CustomEvent(PirateBattleModel.UPDATE_CAN_BATTLE_STATE));
                model.isCanBattle = sc7.able;
                ShowNpcTips(model.isCanBattle);
                break;
        }
    }

    #endregion
}
