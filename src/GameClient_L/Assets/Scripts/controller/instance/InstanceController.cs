/*
 * Runs the instance screens and their server traffic. At role login it asks the server for the
 * cleared normal and elite instance lists. It copies each entry's evaluate, challenge and reset
 * counts into InstanceModel, and then advances progress for each type through CheckProgress. Model
 * events load the view, and the view's panel events are routed to handlers that send enter, sweep,
 * reset and troop requests, while server replies update the models. The view and panel references
 * exist only while the view is loaded, and DisposeAndRecycle unhooks and drops them. InjectManager
 * writes to model and runs CheckProgress, which also reads myUserInfo, so both injections must
 * come first.
 */
using Interface.Base;
using System;
using System.Collections.Generic;
using UnityEngine;
using pb;
using Net;
using Utils;

public class InstanceController : System.IDisposable, Interface.Base.IController, Interface.Base.ISocketHandler, Interface.Base.IModelInjection, Interface.Base.IManagerInjection
{
    /// <summary>
    /// Filled by InjectModel. Every handler reads or writes progress, instance info and panel
    /// selection through it.
    /// </summary>
    private InstanceModel model;
	private MainViewModel mainViewModel;
	private LoginModel loginModel;
	private Manager manager;
    private InstanceView view;
    private ChapterPanel chapterPanel;
    private BlockPanel blockPanel;
    private InstancePanel instancePanel;
    private HeroTroopPanel heroTroopPanel;
    private SwapPanel swapPanel;
	private HeroModel heroModel;
    private PirateBattleModel pirateBattleModel;
    private MercenaryModel mercenaryModel;
    private TheWellOfEtemityModel tWoEModel;
    private RankMatchModel rankMatchModel;
    private BattleModel battleModel;
    private MyUserInfo myUserInfo;
    private BagModel bagModel;
    private EnergyModel energyModel;
    private SceneModel sceneModel;
    /// <summary>
    /// Scene object found by name on first use and cached by SetIsLandActive.
    /// </summary>
    private GameObject mIsland;    
    /// <summary>
    /// Instance id of the latest sweep attempt. The 11013 reply reads it to fill the exp and gold
    /// earned per run.
    /// </summary>
    private int swapId;
	
	public InstanceController()
	{
	}
	
	public void InjectModel(Interface.Base.IModel modelI)
	{
        // The injected model must be an InstanceModel, because a failed cast gives null and the
        // next call would throw.
        model = modelI as InstanceModel;
	    model.AddEventListener("openView", OnOpenView);
        model.AddEventListener("closeView", CloseView);
        model.AddEventListener("event_swap", OnSwap);
        model.AddEventListener("eventRequireEnterInstance", RequestEnterInstance);
	}

	public void InjectOtherModels(List<Interface.Base.IModel> modelsI)
    {
		// The list is positional and must follow the order of OtherModelId. For example, index 8
		// is the UserModel, and only its myUserInfo is kept.
		mainViewModel = modelsI[0] as MainViewModel;
		loginModel = modelsI[1] as LoginModel;
        heroModel = modelsI[2] as HeroModel;
        pirateBattleModel = modelsI[3] as PirateBattleModel;
        mercenaryModel = modelsI[4] as MercenaryModel;
        rankMatchModel = modelsI[5] as RankMatchModel;
        tWoEModel = modelsI[6] as TheWellOfEtemityModel;
        battleModel = modelsI[7] as BattleModel;
        myUserInfo = (modelsI[8] as UserModel).myUserInfo;
        bagModel = modelsI[9] as BagModel;
        sceneModel = modelsI[10] as SceneModel;
        energyModel = modelsI[11] as EnergyModel;

        loginModel.AddEventListener(LoginModel.EVENT_ROLELOGIN_STATE, OnRoleLogin);
	    // Scene readiness both drains the queued callbacks and unloads the view while inside an
	    // instance.
	    sceneModel.AddEventListener("eventSceneReadyChange", OnSceneReady);
        myUserInfo.AddEventListener("eventUserInfoUpdate", OnLevelUpdate);
        // Closing the battle summary and exiting battle both run the same reset.
        battleModel.AddEventListener("EVENT_CLOSE_BATTLE_SUMUP", OnToExitBattle);
        battleModel.AddEventListener("EVENT_TO_EXIT_BATTLE", OnToExitBattle);
    }

    private void OnSceneReady(Interface.Base.IEvent e)
    {
        // Only a change to ready does anything. The queued callbacks run once in order and are
        // then cleared, so a later ready event does not repeat them.
        if (sceneModel.sceneReady)
        {
            // A value other than -1 means an instance was entered. The instance UI is then
            // unloaded before the callbacks run.
            if (model.currentInstanceId != -1)//进入副本后
            {
                DisposeAndRecycle();
            }
            List<Action> callbacks = model.sceneReadyCallBacks;
            foreach (Action action in callbacks)
            {
                action();
            }
            callbacks.Clear();
        }
    }

    private void OnToExitBattle(Interface.Base.IEvent obj)
    {
        // modelType 1 is the value set when instance entry succeeds. For these three battle types,
        // clearing the id to -1 marks the player as outside any instance.
        if (battleModel.modelType == 1 
            || battleModel.modelType == 2
            || battleModel.modelType == 5)
        {
            model.currentInstanceId = -1;   
        }
    }

    public int ModelId { get { return (int)EnumModel.Id.instance; } }

	public int[] OtherModelId
    {
        // The order of these ids fixes the indexes used in InjectOtherModels, so both must change
        // together.
        get
        {
            return new int[] { (int)EnumModel.Id.mainview, (int)EnumModel.Id.login, (int)EnumModel.Id.hero, (int)EnumModel.Id.pirateBattle, (int)EnumModel.Id.mercenary, (int)EnumModel.Id.rankMatch, (int)EnumModel.Id.the_well_of_etemity, (int)EnumModel.Id.battle, (int)EnumModel.Id.user, (int)EnumModel.Id.bag, (int)EnumModel.Id.scene, (int)EnumModel.Id.energy };
        }
    }

    /// <summary>
    /// Removes every listener added in OpenViewResult, so destroyed panels can no longer call back.
    /// It also nulls the references, so the next OnOpenView loads the view again.
    /// </summary>
    private void DisposeAndRecycle()
    {
        // Does nothing when the view was never loaded or is already released.
        if (view != null)
        {
            chapterPanel.RemoveEventListener("chapterPanelClose", OnChapterPanelClose);
            blockPanel.RemoveEventListener("eventClose", OnBlockPanelClose);
            instancePanel.RemoveEventListener("eventRequestReset", OnRequestReset);
            heroTroopPanel.RemoveEventListener("startFight", RequestEnterInstance);
            heroTroopPanel.RemoveEventListener("START_PIRATE_BATTLE", RequestEnterPirateBattle);
            heroTroopPanel.RemoveEventListener("robMercenary", RequestMercenaryRob);
            heroTroopPanel.RemoveEventListener("startMercenary", OnMercenaryStart);
            heroTroopPanel.RemoveEventListener("the_well_of_etemity", OnTheWellOfEtemity);
            heroTroopPanel.RemoveEventListener("rankMatchAttack", OnRankMatchAttack);
            heroTroopPanel.RemoveEventListener("rankMatchDefend", OnRankMatchDefend);
            view.Show(false);
            view = null;
            chapterPanel = null;
            blockPanel = null;
            instancePanel = null;
            heroTroopPanel = null;
            manager.resourceManager.DestroyUIView("InstanceView", "InstanceViewAtlas");
        }
    }

	public void Dispose()
	{

	}
	
	public void InjectManager(Interface.Base.IManager managerI)
	{
        manager = managerI as Manager;
		// The template manager is handed to the model before CheckProgress(0) looks up the next
		// normal instance.
		model.templateManager = manager.templateManager;
        CheckProgress(0);
        // Each code registered here is handled by a case in handleSocketMsg.
        manager.socketManager.RegisterListener(11001, this);
        manager.socketManager.RegisterListener(11003, this);
        manager.socketManager.RegisterListener(11004, this);
        manager.socketManager.RegisterListener(11006, this);
        manager.socketManager.RegisterListener(11013, this);
    }

	public void handleSocketMsg(int cmdCode, object proto)
	{
		// Each case casts proto to the sc_ type that matches its code.
		switch(cmdCode)
		{
            case 11001://请求副本列表返回
                {
                    sc_11001 message = (sc_11001)proto;
                    // Entries whose template is unknown are skipped. Known entries are created
                    // when missing, marked as passed and given the server's counts.
                    for (int i = 0; i < message.instance_list.Count; i++)
                    {
                        instance_info info = message.instance_list[i];
                        DebugUtil.Log("通关副本:" + message.instance_list[i].instance_id + "，评价：" + message.instance_list[i].evaluate + "，次数：" + message.instance_list[i].challenge_time);
                        InstanceTemplate template = model.GetInstanceTemplate(info.instance_id);

                        if (template == null)
                        {
                            continue;
                        }
                        
                        InstanceInfo instance = model.GetInstanceInfo(info.instance_id);
                        if (instance == null)
                        {
                            instance = new InstanceInfo(info.instance_id, template);
                            model.AddInstanceInfo(instance);
                        }
                        instance.evaluate = info.evaluate;
                        instance.challengeTimes = info.challenge_time;
                        instance.resetTimes = info.reset_times;
                        instance.isPassed = true;

                        // Each type's progress only rises to the highest process seen. For
                        // example, normal entries with process 3, 5 and 4 leave normalProgress at
                        // 5.
                        if (template.instance_type == 0 && template.process > model.normalProgress)
                        {
                            model.normalProgress = template.process;
                            model.normalProgressId = template.instance_id;
                            model.normalChapter = template.charter;
                        }
                        else if (template.instance_type == 1 && template.process > model.alitistProgress)
                        {
                            model.alitistProgress = template.process;
                            model.alitistProgressId = template.instance_id;
                            model.alitistChapter = template.charter;
                        }
                    }

                    // With the cleared list applied, each type may unlock the one instance that
                    // follows its highest process.
                    CheckProgress(0);
                    CheckProgress(1);
                    break;
                }

            case 11003://请求进入副本返回
                {
                    sc_11003 message = (sc_11003)proto;
                    // Only return value 1 enters the instance. Codes other than 0 to 7 show no
                    // message.
                    if (message.@return == 1)
                    {
                        // All instance panels are hidden before eventEnterInstance is raised, and
                        // battleModel.modelType is set to 1.
                        if (chapterPanel != null)
                            chapterPanel.Show(false);
                        if (blockPanel != null && blockPanel.isShowing)
                            blockPanel.Show(false);
                        if (instancePanel != null && instancePanel.isShowing)
                            instancePanel.Show(false);

                        mainViewModel.isOpen = false;
                        battleModel.modelType = 1;
                        model.currentInstanceId = message.instance_id;
                        model.instanceAward = message; //保存掉落物品和需计算的经验
                        model.DispatchEvent(new CustomEvent("eventEnterInstance", null));
                    }
                    else
                    {
                        switch (message.@return)
                        {
                            case 0:
                                GameUITools.ShowMsg("进入副本失败");
                                break;
                            case 2:
                                GameUITools.ShowMsg("次数不足");
                                break;
                            case 3:
                                GameUITools.ShowMsg("英雄列表为空");
                                break;
                            case 4:
                                GameUITools.ShowMsg("存在不可上阵英雄");
                                break;
                            case 5:
                                GameUITools.ShowMsg("体力不足");
                                break;
                            case 6:
                                GameUITools.ShowMsg("副本未开启");
                                break;
                            case 7:
                                GameUITools.ShowMsg("等级不足");
                                break;
                        }
                    }
                    break;
                }

            case 11004://战斗返回
                {
                    sc_11004 message = (sc_11004)proto;
                    DebugUtil.Log("11004返回结果：" + message.result);
                    battleModel.battleEvaluate = message.evaluate;
                    // A result of 1 is kept as 1, and every other result is stored as 0.
                    model.instanceResult = (message.result == 1) ? 1 : 0;
                    break;
                }
            case 11006://领取副本奖励返回
                {
                    sc_11006 message = (sc_11006)proto;
                    // The reward reply's result is stored as received, without the mapping used
                    // for 11004.
                    model.instanceResult = message.result;
                    break;
                }
            case 11013://扫荡副本返回
                {
                    sc_11013 message = (sc_11013)proto;
                    switch (message.ret)
                    {
                        // Builds one SingleSwapInfo per sweep run. Its times field is the run
                        // number counted from 1, so three drops give runs 1, 2 and 3.
                        case 1://成功
                            {
                                SwapInfo info = new SwapInfo();
                                info.items = new List<SingleSwapInfo>();

                                for (int i = 0, cnt = message.item_get.Count; i < cnt; i++)
                                {
                                    SingleSwapInfo singleSwap = new SingleSwapInfo();
                                    singleSwap.times = i + 1;
                                    singleSwap.goods = new BetterList<SimpleGoodsInfo>();

                                    drop singleDrop = message.item_get[i];
                                    for (int j = 0; j < singleDrop.item_get.Count; j++)
                                    {
                                        SimpleGoodsInfo goods = new SimpleGoodsInfo();
                                        singleSwap.goods.Add(goods);

                                        drop_info item = singleDrop.item_get[j];
                                        // Each dropped template id must have an item template, or
                                        // reading temp throws.
                                        ItemTemplate temp = BagModel.GetItemTemplate(item.template_id);
                                        goods.icon = temp.icon;
                                        goods.quality = temp.quality;
                                        goods.amount = item.num;
                                        goods.type = temp.category;
                                        goods.tId = temp.template_id;
                                    }

                                    info.items.Add(singleSwap);
                                }

                                info.awardExt = new BetterList<SimpleGoodsInfo>();

                                // Items in exp_item go into awardExt, separate from the drops of
                                // each run.
                                for (int k = 0, cntt = message.exp_item.Count; k < cntt; k++)
                                {
                                    SimpleGoodsInfo goods = new SimpleGoodsInfo();
                                    info.awardExt.Add(goods);

                                    drop_info item = message.exp_item[k];
                                    ItemTemplate temp = BagModel.GetItemTemplate(item.template_id);
                                    goods.icon = temp.icon;
                                    goods.quality = temp.quality;
                                    goods.amount = item.num;
                                    goods.type = temp.category;
                                    goods.tId = temp.template_id;
                                }

                                // Exp and gold per run come from the instance that OnSwap stored
                                // in swapId. The model then opens the swap panel, which shows this
                                // info.
                                info.awardExpSingle = model.GetInstanceTeamExp(swapId);
                                info.awardGoldSingle = model.GetInstanceDropGold(swapId);
                                model.swapInfo = info;
                                model.OpenSwapPanel();
                                break;
                            }
                        case 2://扫荡券不够
                            GameUITools.ShowMsg("扫荡券不够");
                            break;
                        case 3://副本次数不够
                            GameUITools.ShowMsg("副本次数不够");
                            break;
                        case 4://没有完成三星评价
                            GameUITools.ShowMsg("没有完成三星评价");
                            break;
                    }
                    break;
                }
		}
	}

    private void OnLevelUpdate(Interface.Base.IEvent e)
    {
        // A new team level can meet a template's open_lv, so both types are checked again.
        CheckProgress(0);
        CheckProgress(1);
    }

    /// <summary>
    /// Unlocks at most one instance per call: the one whose process is one above the current
    /// progress. For example, normalProgress 4 looks up the type 0 template with process 5.
    /// </summary>
    private void CheckProgress(int type)//0普通，1精英
    {
        int nextInstanceProgress = (type == 0) ? model.normalProgress + 1 : model.alitistProgress + 1;
        InstanceTemplate template = model.GetInstanceTemplate(type, nextInstanceProgress);
        if (template == null)
        {
            return;
        }
        // The template unlocks only when all its requirements are met, it is not yet passed, and
        // the team level is at least open_lv.
        if (CheckRequire(template.require_process) && model.CheckPass(template.instance_id) == false 
            && myUserInfo.teamLevel >= template.open_lv)//满足前置副本条件 && 未通关 && 等级符合要求
        {
            InstanceInfo instance = new InstanceInfo(template.instance_id, template);
            model.AddInstanceInfo(instance);

            if (type == 0)
            {
                model.normalProgress = nextInstanceProgress;
                model.normalProgressId = template.instance_id;
                // lastChapter changes only when the unlocked instance starts a higher chapter than
                // the current one.
                if (template.charter > model.normalChapter)
                {
                    model.lastChapter = template.charter;
                }
                model.normalChapter = template.charter;
            }
            else if (type == 1)
            {
                model.alitistProgress = nextInstanceProgress;
                model.alitistProgressId = template.instance_id;
                if (template.charter > model.alitistChapter)
                {
                    model.lastChapter = template.charter;
                }
                model.alitistChapter = template.charter;

                // Elite progress reaches 1 only when the first elite instance unlocks, so
                // alitistOpen is raised once at that moment.
                if (model.alitistProgress == 1)//精英副本开启
                {
                    DebugUtil.Log("精英副本开启！");
                    model.DispatchEvent(new CustomEvent("alitistOpen", null));
                }
            }
        }
    }

    /// <summary>
    /// Parses the requirement into rows of instance id and a value. A row with value 0 counts as
    /// met, and any other row asks CheckPass(id, value). The result is true only when every row is
    /// met, so an empty table returns true. For example, rows (1001,3) and (1002,0) need only
    /// CheckPass(1001,3). A non-numeric cell makes int.Parse throw.
    /// </summary>
    private bool CheckRequire(string str)
    {
        string[,] require = TemplateUtil.ParseFieldTo2DArray(str);
        int require_count = 0;
        int instanceCount = require.GetLength(0);
        for (int i = 0; i < instanceCount; i++)
        {
            if (int.Parse(require[i, 1]) == 0)
            {
                require_count++;
            }
            else
            {
                int templateId = int.Parse(require[i, 0]);
                if (model.CheckPass(int.Parse(require[i, 0]), int.Parse(require[i, 1])))
                {
                    require_count++;
                }            
            }
        }
        if (require_count == instanceCount)
            return true;
        else
            return false;
    }

    private void OnRoleLogin(Interface.Base.IEvent e)
    {
        // Two list requests go out, first for type 0 and then for type 1. Each uses chater_id 0,
        // and both replies are handled by case 11001.
        cs_11001 message = new cs_11001();
        message.chater_id = 0;
        message.instance_type = 0;
        manager.socketManager.Send(11001, message);
        message = new cs_11001();
        message.chater_id = 0;
        message.instance_type = 1;
        manager.socketManager.Send(11001, message);
    }

    private void OnOpenView(Interface.Base.IEvent e)
    {
		// The hero view is closed before any instance panel opens.
		heroModel.CloseView();		
		
        if(view == null)
        {
            // On first open the view is loaded asynchronously, and OpenViewResult receives its
            // root object. Later opens reuse the loaded view directly.
            ViewUtils.LoadView("InstanceView", "InstanceViewAtlas|InstanceIcon", OpenViewResult, false, true);
        }
        else
        {
            OpenViewResult();
        }
    }

    /// <summary>
    /// obj is read only while view is null, and only then are the components added and the
    /// listeners wired. Every call then shows the panel chosen by model.openPanel.
    /// </summary>
    private void OpenViewResult(GameObject obj = null)
    {
        if (view == null)
        {
            view = obj.AddComponent<InstanceView>();
            view.Install();
            chapterPanel = view.chapterPanel.AddComponent<ChapterPanel>();
            blockPanel = view.blockPanel.AddComponent<BlockPanel>();
            instancePanel = view.instancePanel.AddComponent<InstancePanel>();
            // AddMissingComponent reuses a troop panel already on the object, while the other
            // panels are always added.
            heroTroopPanel = view.heroTroopPanel.AddMissingComponent<HeroTroopPanel>();
            swapPanel = view.swapPanel.AddComponent<SwapPanel>();
            chapterPanel.AddEventListener("chapterPanelClose", OnChapterPanelClose);
            blockPanel.AddEventListener("eventClose", OnBlockPanelClose);
            instancePanel.AddEventListener("eventRequestReset", OnRequestReset);
            heroTroopPanel.AddEventListener("startFight", RequestEnterInstance);
            heroTroopPanel.AddEventListener("START_PIRATE_BATTLE", RequestEnterPirateBattle);
            heroTroopPanel.AddEventListener("robMercenary", RequestMercenaryRob);
            heroTroopPanel.AddEventListener("startMercenary", OnMercenaryStart);
            heroTroopPanel.AddEventListener("the_well_of_etemity", OnTheWellOfEtemity);
            heroTroopPanel.AddEventListener("rankMatchAttack", OnRankMatchAttack);
            heroTroopPanel.AddEventListener("rankMatchDefend", OnRankMatchDefend);            
        }

        switch (model.openPanel)
        {
            case InstanceView.Panel.chapter:
                // Nothing happens while the chapter or block panel is already up, so opening twice
                // does not re-show them.
                if (!chapterPanel.isShowing && !blockPanel.isShowing)
                {
                    SetIsLandActive(true);
                    chapterPanel.Show();
                    mainViewModel.isOpen = false;
                    mainViewModel.btnPanelState = true;
                }
                break;
            case InstanceView.Panel.block:
                // The island is hidden while a block panel covers the chapter panel.
                if (chapterPanel.isShowing)
                {
                    SetIsLandActive(false);
                }
                blockPanel.Open(model.blockPanelChapter, model.blockPanelType);
                mainViewModel.btnPanelState = true;
                break;
            case InstanceView.Panel.instance:
                // The instance info for instancePanleId must exist. The block panel for its
                // chapter and type is opened underneath when it is not already showing.
                InstanceInfo info = model.GetInstanceInfo(model.instancePanleId);
                if (!blockPanel.isShowing)
                {
                    blockPanel.Open(info.instanceTemplate.charter, info.instanceTemplate.instance_type);
                }
                instancePanel.Open(info);
                break;
            case InstanceView.Panel.heroTroop:
                // The troop type is copied to heroModel before the panel opens with the model's
                // time limit and extra data.
                heroModel.troopType = model.troopType;
                heroTroopPanel.Open(model.troopType, model.troopTimeLimit, model.troopExtraData);
                break;
            case InstanceView.Panel.swap:
                swapPanel.Show();
                swapPanel.Show(model.swapInfo);
                break;
        }
    }

    private void CloseView(Interface.Base.IEvent e)
    {
        // Hides the panels from the innermost to the outermost but keeps the view loaded.
        if(swapPanel != null && swapPanel.isShowing)
        {
            swapPanel.Show(false);
        }
        if (instancePanel != null && instancePanel.isShowing)
        {
            instancePanel.Show(false);
        }
        if (blockPanel != null && blockPanel.isShowing)
        {
            blockPanel.Show(false);
        }
        if (chapterPanel != null && chapterPanel.isShowing)
        {
            chapterPanel.Show(false);
        }
    }

    private void OnSwap(Interface.Base.IEvent e)
    {
        // eventData must be an int array holding the instance id and then the run count. swapId is
        // stored before any check, so a rejected attempt still replaces it.
        int[] evetData = (int[])e.eventData;
        swapId = evetData[0];
        int times = evetData[1];
        InstanceInfo info = model.GetInstanceInfo(swapId);
        // The checks run in order: passed, at least 3 stars, VIP level, goods count, then energy.
        // The first one that fails stops the request.
        if (info == null || info.isPassed == false)
        {
            GameUITools.ShowMsg("副本未通关！");
            return;
        }
        if (info.evaluate < 3)
        {
            GameUITools.ShowMsg("未达到3星评分不可扫荡！");
            return;
        }
        // Ten runs, or more than one run of an elite instance, need the VIP level from
        // GetSwap10Limit.
        if (times == 10 || (info.instanceTemplate.instance_type == 1 && times > 1))
        {
            int vipLimit = GetSwap10Limit();
            if (myUserInfo.vipLevel < vipLimit)
            {
                AlertContainer.ShowVip("VIP等级达到" + vipLimit + "级解锁该功能", null, null, true);
                return;
            }
        }
        // The count held of goods 55041 must be at least the number of runs.
        int goodsNum = bagModel.GetGoodsNum(55041);
        if (goodsNum < times)
        {
            GameUITools.ShowMsg("扫荡券数量不足！");
            return;
        }
        // Energy must cover win_vigour per run. For example, 6 per run over 10 runs needs 60. When
        // it falls short, the buy panel opens and nothing is sent.
        if (myUserInfo.energy < info.instanceTemplate.win_vigour * times)
        {
            energyModel.OpenBuyPanel();
            return;
        }
        cs_11013 message = new cs_11013();
        message.instance_id = swapId;
        message.times = times;
        manager.socketManager.Send(11013, message);
    }

    private void OnRequestReset(Interface.Base.IEvent e)
    {
        // eventData must be a boxed int instance id.
        int id = (int)e.eventData;
        InstanceInfo info = model.GetInstanceInfo(id);
        if (info == null)
        {
            GameUITools.ShowMsg("副本未通关！");
            return;
        }
        // A reset is offered only after every challenge allowed by the template has been used.
        if(info.challengeTimes < info.instanceTemplate.challenge_times)
        {
            GameUITools.ShowMsg("次数未用完！");
            return;
        }
        // The VIP template is keyed by the VIP level as a string, and its reset_sup_dups caps the
        // resets per day.
        VipTemplate vipTmp = manager.templateManager.GetTemplate<VipTemplate>(myUserInfo.vipLevel + "");
        if (info.resetTimes >= vipTmp.reset_sup_dups)
        {
            AlertContainer.ShowVip("今日重置精英关卡" + info.resetTimes + "/" + vipTmp.reset_sup_dups + "次，提升VIP等级可获得更多次数。", null, null, true);
            return;
        }
        int cost = CalcResetCost(info.resetTimes);
        AlertContainer.ShowAlert("今日已重置精英关卡" + info.resetTimes + "/" + vipTmp.reset_sup_dups + "次，是否消耗" + cost + "水晶重置当前关卡？ ", delegate() {
            // Crystal is checked only when the player confirms, against the cost shown in the
            // prompt.
            if (myUserInfo.crystal < cost)
            {
                AlertContainer.ShowAlert("[ff5400]水晶不够了[-]，此时不充更待何时？", delegate() {
                    PlatformSdkManager.OpenPayView(0);
                }, null, true);
                return;
            }
            cs_11012 message = new cs_11012();
            message.instance_id = id;
            manager.socketManager.Send(11012, message);
        }, null, true);
    }

    /// <summary>
    /// Cost per reset by the number already done: 0 costs 20, 1 or 2 cost 50, 3 costs 100, 4 to 7
    /// cost 200, and 8 or more cost 400. A negative count also costs 20.
    /// </summary>
    private int CalcResetCost(int times)
    {
        if (times < 1)
        {
            return 20;
        }
        if (times < 3)
        {
            return 50;
        }
        if (times < 4)
        {
            return 100;
        }
        if (times < 8)
        {
            return 200;
        }
        return 400;
    }

    /// <summary>
    /// Returns the lowest VIP level from 0 to 15 whose template has open_sup_wipeout equal to 1, or
    /// 0 when none has it. For example, if level 4 is the first such level, players below VIP 4 are
    /// blocked.
    /// </summary>
    private int GetSwap10Limit()
    {
        for (int i = 0; i <= 15; i++)
        {
            VipTemplate vipTmp = manager.templateManager.GetTemplate<VipTemplate>(i + "");
            if (vipTmp.open_sup_wipeout == 1)
            {
                return i;
            }
        }
        return 0;
    }

    private void OnTheWellOfEtemity(Interface.Base.IEvent obj)
    {
        tWoEModel.DispatchEvent(new CustomEvent("request_begin", null));
    }

    private void OnChapterPanelClose(Interface.Base.IEvent e)
    {
        // Closing the chapter panel gives control back to the main view, hides the island and the
        // inner panels, and then unloads the whole view.
        mainViewModel.isOpen = true;
        SetIsLandActive(false);
        if (blockPanel.isShowing)//关闭副本选择面板
        {
            blockPanel.Show(false);
        }
        if (instancePanel.isShowing)
        {
            instancePanel.Show(false);
        }
        DisposeAndRecycle();
    }

    private void OnBlockPanelClose(Interface.Base.IEvent e)
    {
        // The island comes back only if the chapter panel is under the closed block panel.
        // Otherwise the model is asked to open the view again.
        if (chapterPanel.isShowing)
        {
            SetIsLandActive(true);
        }
        else
        {
            model.OpenView();
        }
    }

    private void SetIsLandActive(bool isActive)
    {
        // A failed lookup leaves mIsland null, so the search runs again on the next call.
        if (mIsland == null)
        {
            mIsland = (GameObject)GameObject.Find("45002");
        }
        if (mIsland != null)
        {
            mIsland.SetActive(isActive);
        }
    }

    private void RequestEnterInstance(Interface.Base.IEvent e)
    {
        // eventData must be a boxed int instance id. The model's eventRequireEnterInstance also
        // arrives here. The request carries the ids of the current battle heroes.
        int instanceId = (int)e.eventData;
        cs_11003 message = new cs_11003();
        message.instance_id = instanceId;
        List<HeroInfo> heros = heroModel.GetBattleHeroInfoList();
        for (int i = 0; i < heros.Count; i++)
        {
            message.hero_list.Add(heros[i].id);
        }
        manager.socketManager.Send(11003, message);
    }

    private void RequestEnterPirateBattle(Interface.Base.IEvent obj)
    {
        // Pirate battle takes the hero ids from the battle list and hands them to
        // pirateBattleModel instead of sending a request here.
        List<long> hero = new List<long>();
        List<HeroInfo> heros = heroModel.GetBattleHeroInfoList();
        foreach (HeroInfo heroInfo in heros)
        {
            hero.Add(heroInfo.id);
        }
       pirateBattleModel.RequiredHeroInfo(hero);
    }

    private void RequestMercenaryRob(Interface.Base.IEvent e)
    {
        cs_11007 message = new cs_11007();
        List<HeroInfo> heroList = heroModel.GetBattleHeroInfoList();
        foreach (HeroInfo hero in heroList)
        {
            // The mercenary rob request sends hero template ids rather than hero ids.
            message.hero_list.Add(hero.heroTemplate.template_id);
        }
        // troopExtraData must hold a boxed long, or the unboxing cast throws.
        message.user_id = (long)model.troopExtraData;
        manager.socketManager.Send(11007, message);
    }

    private void OnMercenaryStart(Interface.Base.IEvent e)
    {
        mercenaryModel.NotifyHeroDefendRefresh();
    }

    private void OnRankMatchAttack(Interface.Base.IEvent e)
    {
        // Attack unloads the instance view before notifying the rank match model, while defend
        // leaves the view loaded.
        DisposeAndRecycle();
        rankMatchModel.DispatchEvent(new CustomEvent("eventTroopAttack", null));
    }

    private void OnRankMatchDefend(Interface.Base.IEvent e)
    {
        rankMatchModel.DispatchEvent(new CustomEvent("eventTroopDefend", null));
    }
}
