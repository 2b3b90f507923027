/*
 * Runs the convoy mode: it sends and answers socket messages, keeps MercenaryModel and
 * MercenaryView in step, and moves convoy characters in scene 45003 on each tick. Entering the
 * mode switches scenes, then OnSceneReady requests 16201 and 16206, whose replies load the view
 * and spawn one pooled character per convoy entry. Convoy objects are named with their numeric id,
 * and that name is parsed back to find their MercenaryInfo. A robbery follows 16203, 16204 and
 * 11007: defender HeroInfos are built, resources are batch-loaded, both sides are spawned and the
 * battle is entered, and the result goes back through 11008. InjectModel must run before
 * InjectManager, which writes into the model.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using pbm = pb.MessageDef;

using Interface.Base;
using Interface;
using Battle;

/// <summary>
/// Once InjectManager registers it with the tick manager, Update is called every frame, but it does
/// nothing until isPlaying is set.
/// </summary>
public class MercenaryController : IDisposable, IController, ISocketHandler, IModelInjection, IManagerInjection, ITick
{
	MercenaryModel model;
	SceneModel sceneModel;
	GuideModel guideModel;
	MainViewModel mainViewModel;
	SystemModel systemModel;
	InstanceModel instanceModel;
	HeroModel heroModel;
	BattleModel battleModel;
	EnergyModel energyModel;
	MyUserInfo myUserInfo;
	Manager manager;
	
	/// <summary>
	/// Gates Update. Set when a 16201 reply shows the main panel, and cleared when the play state
	/// turns off.
	/// </summary>
	bool isPlaying;
	/// <summary>
	/// Day of month of the server time at the last 16201 reply. Update resends 16201 when the day
	/// changes.
	/// </summary>
	int day;
	
	/// <summary>
	/// This and the other float timers are RealTime.time deadlines: a block runs once the deadline
	/// has passed, then pushes it forward.
	/// </summary>
	float nextZoreRefresh;
	/// <summary>
	/// Server time in seconds at which a free manual refresh becomes available. It drives the
	/// countdown and model.freeRefresh.
	/// </summary>
	int sysRefreshTime;
	float nextCount;
	float nextProgress;
	
	bool cameraMoving;
	
	/// <summary>
	/// Id of the convoy chosen for robbing. Set before the 16204 lock request and reused for the
	/// troop panel and the 11008 result report.
	/// </summary>
	long robId;
	
	Vector3 cameraMoveTarget;
	
	MercenaryView view;
	
	/// <summary>
	/// Spawned convoy characters. Each GameObject's name is its convoy id as text.
	/// </summary>
	BetterList<GameObject> mercenarys = new BetterList<GameObject>();
	BetterList<GameObject> players = new BetterList<GameObject>();
	BetterList<GameObject> monsters = new BetterList<GameObject>();
	
	/// <summary>
	/// Lane indices already taken in view part 1 and part 2, filled by RandomIndex and emptied by
	/// ClearMercenarys.
	/// </summary>
	BetterList<int> usingIndex1 = new BetterList<int>();
	BetterList<int> usingIndex2 = new BetterList<int>();
	
	// 记录当前视野玩家是否在战斗中，不在玩法中
	bool mIsInBattle = false; 
	
	#region "持续移动相关数据"
	float nextMove;
	#endregion

	#region "镖车说话相关数据"
	float nextTalk;
	#endregion
	
	// 打劫请求时间控制
	float nextRequest;
	#region "镖车参战相关数据"
	/// <summary>
	/// Per-slot offsets from a spawn point. They are rotated by the spawn rotation and indexed by a
	/// hero's place in its sorted list, so there is room for five members.
	/// </summary>
	readonly Vector3[] followOffset = { 
		new Vector3(0, 0, 0), 
		new Vector3(1, 0, -1.5f), 
		new Vector3(-1, 0, -1.5f), 
		new Vector3(-1.5f, 0, -3), 
		new Vector3(1.5f, 0, -3)
	};

	/// <summary>
	/// Defender heroes built from the locked convoy's defend_info on 11007. ClearBattleMember uses
	/// them to return models to the pool, then empties the list.
	/// </summary>
	List<HeroInfo> monsterInfos = new List<HeroInfo>();
	#endregion

	public MercenaryController()
	{
	}
	
	/// <summary>
	/// Called by the socket manager for each code registered in InjectManager. proto is cast to the
	/// reply type that matches cmdCode.
	/// </summary>
	public void handleSocketMsg(int cmdCode, object proto)
	{
		switch (cmdCode) 
		{
		// 刷新镖车
		case pbm.SC_16201: 
			pb.sc_16201 pb16201 = (pb.sc_16201)proto;
			// 拉镖剩余次数
			model.tranTimes = 2 - pb16201.transport_cnt;
			// 打劫剩余次数
			VipTemplate vipTemplate = manager.templateManager.GetTemplate<VipTemplate>(myUserInfo.vipLevel + "");
			// The VIP template is keyed by the VIP level as a string. Example: car_rob_cnt 5 and
			// rob_cnt 2 leave 3 robberies.
			model.robTimes = vipTemplate.car_rob_cnt - pb16201.rob_cnt;
			model.maxRobTimes = vipTemplate.car_rob_cnt;
			// The refresh time is capped at 10 seconds ahead. With serverTime 1000,
			// next_refresh_time 1100 stores 1010, while 1005 stores 1005.
			sysRefreshTime = pb16201.next_refresh_time - systemModel.serverTime > 10 ? systemModel.serverTime + 10 : pb16201.next_refresh_time;
			// Stored so Update's 10-second check can tell when the server day has rolled over.
			day = TimeUtils.GetTime(systemModel.serverTime).Day;
			// 镖车信息
			pb.warlord_info wInfo = pb16201.owner_car;
			if(wInfo != null){
				model.tranType = wInfo.type;
				model.tranEndTime = wInfo.end_time;
				model.tranFlag = true;
				DebugUtil.Log("押镖信息：类型=" + wInfo.type + "，剩余时间=" + (wInfo.end_time - systemModel.serverTime));
			}
			else
				model.tranFlag = false;
			
			// The view is loaded on the first 16201 reply. Its callback wires the panel events and
			// sets isPlaying to start Update. Later replies only reshow the main panel, and not
			// during a battle.
			if (view == null) {
				ViewUtils.LoadView("MercenaryView", "MercenaryViewAtlas|HeroCommonViewAtlas2", delegate(GameObject obj) {
					view = obj.AddComponent<MercenaryView>();
					view.Install();
					
					view.mainPanel.AddEventListener("eventRobPanelClose", OnRobPanelClose);
					view.mainPanel.AddEventListener("eventOpenTranPanel", OpenTranPanel);
					view.mainPanel.AddEventListener("eventRequestRefresh", OnRequestRefresh);
					view.robPanel.AddEventListener("eventRequestLock", OnRequestLock);
					
					view.tranPanel.AddEventListener("eventMercenaryPanelClose", OnMercenaryPanelClose);
					view.tranPanel.AddEventListener("eventRequestStartTran", OnStartTran);
					
					view.Show(true);
					view.mainPanel.Show(true);
					//主界面状态等氛围初始化完毕后应该还原
					mainViewModel.btnPanelState = true;

					isPlaying = true;
				}, false, true);
			}
			else if (!mIsInBattle) {
				view.mainPanel.Show(true);
				//主界面状态等氛围初始化完毕后应该还原
				mainViewModel.btnPanelState = true;
				isPlaying = true;
			}
			break;
		//  押运
		case pbm.SC_16202: 
			pb.sc_16202 pb16202 = (pb.sc_16202)proto;
			DebugUtil.Log("16052返回码：" + pb16202.@return);
			ShowMsg(pb16202.@return);
			break;
		// 镖车信息
		case pbm.SC_16203: 
			pb.sc_16203 pb16203 = (pb.sc_16203)proto;
			DebugUtil.Log("16203返回码：" + pb16203.@return);
			if (pb16203.@return == 1)
			{
				 // The convoy must already be in the model from a 16206 list. The rob panel is
				 // drawn one depth below the main panel.
				 MercenaryInfo mInfo = model.GetMercenaryInfo(pb16203.user_id);
				 if (mInfo != null) {
				 	view.robPanel.ShowRobInfo(mInfo,pb16203);
					view.robPanel.GetComponent<UIPanel>().depth = view.mainPanel.GetComponent<UIPanel>().depth - 1;
				 }
				 else
					DebugUtil.Log("镖车" +pb16203.user_id + "不存在");
			}else{
				ShowMsg(pb16203.@return);
			}
			break;
		// 锁定镖车
		case pbm.SC_16204:
			pb.sc_16204 pb16204 = (pb.sc_16204)proto;
			DebugUtil.Log("16204返回码：" +pb16204.@return);
			if(pb16204.@return == 1){
				// After a successful lock, every hero is marked alive and the troop panel opens
				// for robId.
				heroModel.SetAllHeroAlive();
				instanceModel.OpenHeroTroopPanel(3, 60, robId);
			}else{
				ShowMsg(pb16204.@return);
			}
			break;
		// 手动刷新镖车
		case pbm.SC_16205:
			pb.sc_16205 pb16205 = (pb.sc_16205)proto;
			DebugUtil.Log("16205返回码：" +pb16205.@return);
			sysRefreshTime = pb16205.next_refresh_time - systemModel.serverTime > 10 ? systemModel.serverTime + 10 : pb16205.next_refresh_time;
			break;
		// 镖车列表
		case pbm.SC_16206:
			// 16206 replaces the whole list: old objects, lanes and model entries are dropped
			// before rebuilding.
			RemoveAll();
			pb.sc_16206 pb16206 = (pb.sc_16206)proto;
			foreach(pb.warlord_info info in pb16206.car_list) {
				MercenaryTemplate template = model.GetMercenaryTemplate(info.type);
				MercenaryInfo mInfo = new MercenaryInfo();
				mInfo.id = info.user_id;
				mInfo.speed = CalcSpeed(template.cost_time);
				mInfo.modelId = template.model_id;
				mInfo.costTime = template.cost_time;
				mInfo.endServerTime = info.end_time;
				mInfo.type = info.type;
				mInfo.name = info.nick_name;
				mInfo.teamLv = info.level;
				mInfo.headId = info.head_id;
				
				mInfo.defendInfos = info.defend_info;
				
				// 初始化指定路线
				mInfo.index = RandomIndex(mInfo.endServerTime - systemModel.serverTime > template.cost_time / 2 ? MercenaryConst.ViewPart.part1 : MercenaryConst.ViewPart.part2);
				model.AddMercenaryInfo(mInfo);
				
				DebugUtil.Log("镖车列表信息：id：" +mInfo.id + "类型：" + mInfo.type + "，剩余时间：" + (mInfo.endServerTime - systemModel.serverTime));
			}
			
			// Spawning runs after the loop so that every entry is in the model before the
			// asynchronous loads begin.
			CreateMercenarys();
			break;
		// 战斗匹配
		case pbm.SC_11007:
			pb.sc_11007 pb11007 = (pb.sc_11007)proto;
			DebugUtil.Log("11007返回码：" + pb11007.@return);
			if(pb11007.@return == 1){
				MercenaryInfo mInfo = model.GetMercenaryInfo(pb11007.user_id);
				// If the convoy has no defenders, a successful 11007 does nothing.
				if (mInfo != null && mInfo.defendInfos != null && mInfo.defendInfos.Count > 0) {
					//清理镖车队伍
					ClearMercenarys();
					
					for (int i = 0; i < mInfo.defendInfos.Count; i ++) {
						pb.battle_element bElement = mInfo.defendInfos[i];
						HeroTemplate mTemplate = heroModel.GetHeroTemplate(bElement.hero_tmplID,bElement.star_lv);
						HeroInfo mHeroInfo = new HeroInfo(bElement.hero_id,mTemplate,0);
						mHeroInfo.level = bElement.hero_lv;
						mHeroInfo.qualityLv = bElement.quality_lv;
						mHeroInfo.starLv = bElement.star_lv;
						
						foreach (pb.skill_infos info in bElement.skill_list) {
							// SkillDescript and SkillTemplate are keyed by the skill id, and
							// SkillData by "id_level". Skill 101 at level 3 gives "101_3".
							SkillDescript mdescript = manager.templateManager.GetTemplate<SkillDescript>(info.skill_id + "");
							SkillTemplate mtemplate = manager.templateManager.GetTemplate<SkillTemplate>(info.skill_id + "");
							SkillData mdata = manager.templateManager.GetTemplate<SkillData>(info.skill_id + "" + "_" + info.lv);
							mHeroInfo.AddSkillInfo(mdescript, mdata, mtemplate);
						}
						
						mHeroInfo.battleAttribute.Set(bElement.attr);
						mHeroInfo.SetupDynamicAttribute();
						monsterInfos.Add(mHeroInfo);
					}
					
					// Sorting by template position makes list index match followOffset slots and
					// the order handed to the battle.
					monsterInfos.Sort(SortByPosition);
					
					LoadingView.ShowLoadingOpenViewPanel(true, "加载中");	
					
					// Loads own heroes, defenders and battle UI together. ReadyBattle runs once
					// the whole batch is loaded.
					List<LoadInfo> loadInfos = battleModel.GetBattleHeroLoadInfo(heroModel.GetBattleHeroInfoList());
					loadInfos.AddRange(battleModel.GetBattleHeroLoadInfo(monsterInfos));
					loadInfos.AddRange(battleModel.GetBattleUILoadInfo());					
					
					manager.resourceManager.BatchLoadSources(loadInfos,ReadyBattle);
				}
			}else{
				ShowMsg(pb11007.@return);
			}
			break;
		// 战斗结算
		case pbm.SC_11008:
			pb.sc_11008 pb11008 = (pb.sc_11008)proto;
			DebugUtil.Log("11008校验结果：" + pb11008.result);
			model.robGold = pb11008.award_copper;
			model.honorMedal = pb11008.honor_medal;
			battleModel.modelType = 3;
			// Result 0 plays the win animation on the defenders and 1 on the player's heroes. Any
			// other value changes neither the animations nor instanceResult.
			switch (pb11008.result) {
			case 0:
				LoopWinAction(monsters);
				instanceModel.instanceResult = 0;
				break;
			case 1:
				LoopWinAction(players);
				instanceModel.instanceResult = 1;
				break;
			default:
				//do nothing
                break;
			}
			break;
		case pbm.SC_16207:
			pb.sc_16207 pb16207 = (pb.sc_16207)proto;
			DebugUtil.Log("16207结果：" + pb16207.@return);
			if (pb16207.@return == 1)
			{
				model.canTrans = true;
			}
			else
			{
				model.canTrans = false;
			}
			// The event fires after either reply, so listeners always see the refreshed canTrans.
			mainViewModel.DispatchEvent(new CustomEvent("eventNpcChange", "Mercenary"));
			break;
		case pbm.SC_16208:
			pb.sc_16208 pb16208 = (pb.sc_16208)proto;
			DebugUtil.Log("16208结果：" + pb16208.daily_copper);
			view.mainPanel.UpdateTopPanel(pb16208.week_copper,pb16208.daily_copper);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Turns server return codes 2 to 17 into messages. Code 1 and unknown codes show nothing.
	/// </summary>
	void ShowMsg(int code) {
		switch (code) {
		case 2:
			GameUITools.ShowMsg("镖车锁定，不能锁定和攻击");
			break;
		case 3:
			GameUITools.ShowMsg("镖车正在被攻击，不能锁定和攻击");
			break;
		case 4:
			GameUITools.ShowMsg("镖车存在，不能再次发镖");
			break;
		case 5:
			GameUITools.ShowMsg("拉镖次数超上限");
			break;
		case 6:
			GameUITools.ShowMsg("体力不足");
			break;
		case 7:
			GameUITools.ShowMsg("镖车不存在");
			break;
		case 8:
			GameUITools.ShowMsg("镖车进入保护时间，不能夺镖");
			break;
		case 9:
			GameUITools.ShowMsg("非法阵容");
			break;
		case 10:
			GameUITools.ShowMsg("本日剩余掠夺次数0次");
			break;
		case 11:
			GameUITools.ShowMsg("[ff5400]水晶不够了[-]，此时不充更待何时？");
			break;
		case 12:
			GameUITools.ShowMsg("等级不足");
			break;
		case 13:
			GameUITools.ShowMsg("刷新时间未到");
			break;
		case 14:
            GameUITools.ShowMsg("未锁定不能攻击");
			break;
		case 15:
			GameUITools.ShowMsg("无战斗信息");
			break;
		case 16:
			GameUITools.ShowMsg("此玩家已被洗劫一空，换个人试试吧！");
			break;	
		case 17:
			GameUITools.ShowMsg("不在活动开启时间内");
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Leaving the main panel clears model.playState, which is the flag OnPlayStateChange reads to
	/// pick teardown.
	/// </summary>
	void OnRobPanelClose(IEvent e)
	{
		model.playState = false;
		view.mainPanel.Show(false);
	}
	
	/// <summary>
	/// Requires a remaining run and at least 6 energy before opening the start panel. Low energy
	/// opens the energy purchase panel instead.
	/// </summary>
	void OpenTranPanel(IEvent e)
	{
		if (model.tranTimes < 1)
		{
			GameUITools.ShowMsg("押镖次数不足");
			return;
		}
		if (myUserInfo.energy < 6)
		{
			energyModel.OpenBuyPanel();
			return;
		}
		
		view.mainPanel.Show(false);
		
		mainViewModel.btnPanelState = false;
		
		view.tranPanel.Show(true);
	}
	
	void OnMercenaryPanelClose(IEvent e)
	{
		view.mainPanel.Show(true);
		mainViewModel.btnPanelState = true;
	}
	
	/// <summary>
	/// Called when the battle summary closes, or straight away on a forced quit. Combatants go back
	/// to the pool, convoys are respawned from the model entries that ClearMercenarys left in
	/// place, and the camera part is reset.
	/// </summary>
	void OnBattleSumupClose(IEvent e = null)
	{
		mIsInBattle = false;
		ClearBattleMember();
		CreateMercenarys();
		model.curPart = MercenaryConst.ViewPart.part1;
		
		view.mainPanel.Show(true);
		mainViewModel.btnPanelState = true;
	}
	
	/// <summary>
	/// model.freeRefresh is set each second by Update from sysRefreshTime.
	/// </summary>
	void OnRequestRefresh(IEvent e)
	{
		if (model.freeRefresh) {
			pb.cs_16205 pb16205 = new pb.cs_16205();
			pb16205.type = 1;
			manager.socketManager.Send(pbm.CS_16205,pb16205);
		} else {
			GameUITools.ShowMsg("刷新CD中");
		}
	}

	/// <summary>
	/// Checks energy first, then robberies left. The convoy id from the event is stored in robId
	/// before the lock request, because the 16204 and 11008 handling reads it later.
	/// </summary>
	void OnRequestLock(IEvent e)
	{
		if (myUserInfo.energy < 6)
		{
			energyModel.OpenBuyPanel();
			return;
		}
		
		if (model.robTimes < 1)
		{
			GameUITools.ShowMsg("本日剩余掠夺次数0次");
			return;
		}
		robId = (long)e.eventData;
		pb.cs_16204 pb16204 = new pb.cs_16204();
		pb16204.user_id = robId;
		manager.socketManager.Send(pbm.CS_16204,pb16204);
	}
	
	/// <summary>
	/// Checks in this order: team level against open_lv, runs left, energy against the template's
	/// vigour, and at least one hero in the lineup. The request is sent only after the player
	/// confirms.
	/// </summary>
	void OnStartTran(IEvent e)
	{
		int type = (int)e.eventData;
		MercenaryTemplate template = model.GetMercenaryTemplate(type);
		if (myUserInfo.teamLevel < template.open_lv)
		{
			GameUITools.ShowMsg("战队等级达到" + template.open_lv + "开启");
			return;
		}
		if (model.tranTimes < 1)
		{
			GameUITools.ShowMsg("押镖次数不足");
			return;
		}
		if (myUserInfo.energy < template.vigour)
		{
			GameUITools.ShowMsg("体力不足");
			return;
		}
		List<HeroInfo> heroInfos = heroModel.GetBattleHeroInfoList();
		if (heroInfos.Count < 1)
		{
			GameUITools.ShowMsg("请选择上阵英雄");
			return;
		}
		
		// Minutes come from integer division, so cost_time 1830 shows 30.
		AlertContainer.ShowAlert("是否开始押运\"" + template.name + "\"，押运时间" + (template.cost_time / 60) + "分钟？",
			delegate(){
				view.tranPanel.Show(false);
				
				pb.cs_16202 pb16202 = new pb.cs_16202();
				pb16202.type = type;
				foreach (HeroInfo info in heroInfos)
				{
					pb16202.hero_list.Add(info.heroTemplate.template_id);
				}
				manager.socketManager.Send(pbm.CS_16202,pb16202);
				guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "MercenaryMainPanel"));
			});
		
	}
	
	public void Dispose()
	{
		
	}
	
	/// <summary>
	/// The model must be a MercenaryModel, since its listeners are added right away.
	/// </summary>
	public void InjectModel(IModel modelI)
	{
		model = modelI as MercenaryModel;
		model.AddEventListener("playStateChange",OnPlayStateChange);
		model.AddEventListener("eventHeroTroopFinish", OnHeroTroopFinish);
		model.AddEventListener("eventUpdateState", OnUpdateState);
		model.AddEventListener(" eventRequireWeekState",OnRequireWeekState);
	}
	
	/// <summary>
	/// The list order must match OtherModelId: index 6 is the UserModel, cast directly to read
	/// myUserInfo.
	/// </summary>
	public void InjectOtherModels(List<IModel> modelsI)
	{
		sceneModel = modelsI[0] as SceneModel;
		mainViewModel = modelsI[1] as MainViewModel;
		systemModel = modelsI[2] as SystemModel;
		instanceModel = modelsI[3] as InstanceModel;
		heroModel = modelsI[4] as HeroModel;
		battleModel = modelsI[5] as BattleModel;
		myUserInfo = ((UserModel)modelsI[6]).myUserInfo;
		energyModel = modelsI[7] as EnergyModel;
		guideModel = modelsI[8] as GuideModel;
		// 监听场景变化
		sceneModel.AddEventListener("eventSceneReadyChange", OnSceneReady);
	}
	
	public int ModelId
	{
		get
		{
			return (int)EnumModel.Id.mercenary;
		}
	}
	
	/// <summary>
	/// This order sets the indices that InjectOtherModels reads.
	/// </summary>
	public int[] OtherModelId
	{
		get
		{
			return new int[] { (int)EnumModel.Id.scene, (int)EnumModel.Id.mainview, (int)EnumModel.Id.system, (int)EnumModel.Id.instance, (int)EnumModel.Id.hero, (int)EnumModel.Id.battle, (int)EnumModel.Id.user, (int)EnumModel.Id.energy, (int)EnumModel.Id.guide };
		}
	}
	
	/// <summary>
	/// It reads the model field, so InjectModel must already have run. Every socket code that
	/// handleSocketMsg handles is registered here.
	/// </summary>
	public void InjectManager(IManager managerI)
	{
		manager = managerI as Manager;
		// 监听帧刷
		manager.tickManager.AddTick(this);
		
		manager.socketManager.RegisterListener(pbm.SC_16201,this);
		manager.socketManager.RegisterListener(pbm.SC_16202,this);
		manager.socketManager.RegisterListener(pbm.SC_16203,this);
		manager.socketManager.RegisterListener(pbm.SC_16204,this);
		manager.socketManager.RegisterListener(pbm.SC_16205,this);
		manager.socketManager.RegisterListener(pbm.SC_16206,this);
		manager.socketManager.RegisterListener(pbm.SC_11007,this);
		manager.socketManager.RegisterListener(pbm.SC_11008,this);
		manager.socketManager.RegisterListener(pbm.SC_16207,this);
		manager.socketManager.RegisterListener(pbm.SC_16208, this);
		model.templateManager = manager.templateManager;
	}
	
	public void Update (int count, float deltaTime)
	{
		if (!isPlaying)
			return;
		
		// Every 10 seconds, checks whether the server day changed and, if so, asks for 16201 again
		// to reload counts.
		if (nextZoreRefresh < RealTime.time) {
			nextZoreRefresh = RealTime.time + 10;
			int temp = TimeUtils.GetTime(systemModel.serverTime).Day;
			if (day != temp) {
				day = temp;
				pb.cs_16201 pb16201 = new pb.cs_16201();
				manager.socketManager.Send(pbm.CS_16201,pb16201);
			}
		}
		
		// Once a second, updates the refresh countdown. freeRefresh turns true once serverTime
		// passes sysRefreshTime.
		if (nextCount < RealTime.time)
		{
			nextCount = RealTime.time + 1;
			if (sysRefreshTime < systemModel.serverTime) {
				view.mainPanel.Countdown(0);
				model.freeRefresh = true;
			} else {
				view.mainPanel.Countdown(sysRefreshTime - systemModel.serverTime);
				model.freeRefresh = false;
			}
		}
		
		// 刷新镖车押镖进度
		if(model.tranFlag && nextProgress < RealTime.time){
			if(model.tranEndTime > systemModel.serverTime){
				MercenaryTemplate mTemplate = model.GetMercenaryTemplate(model.tranType);
				int leftTimes = model.tranEndTime - systemModel.serverTime;
				float curTimes = mTemplate.cost_time - leftTimes;
				float progress = curTimes / mTemplate.cost_time;
				
				view.mainPanel.RefreshProgress(progress,leftTimes);
				
				nextProgress = RealTime.time + 0.5f;
			}else{
				model.tranFlag = false;
			}
		}
		
		// 镜头移动
		if (cameraMoving)
		{
			// Moves the camera 20 units a second toward the target and snaps to it once the
			// remaining distance is within one frame's step.
			Vector3 temp = cameraMoveTarget - Camera.main.transform.position;
			float dis = deltaTime * 20;
			if (dis < Vector3.Magnitude(temp))
			{
				CameraHelper.inst.SetFixed(Camera.main.transform.position + temp.normalized * dis,MercenaryConst.cameraRot);
			}
			else
			{
				CameraHelper.inst.SetFixed (cameraMoveTarget,MercenaryConst.cameraRot);
				cameraMoving = false;
			}
		}
		
		// 刷新镖车位置
		if (nextMove < RealTime.time) {
			nextMove = RealTime.time + 0.5f;
			for (int i = mercenarys.size - 1; i >= 0; i--) {
				GameObject tempGo = mercenarys[i];
				if (tempGo == null)
					continue;
				long tempGoId = long.Parse(tempGo.name);
				MercenaryInfo mInfo = model.GetMercenaryInfo(tempGoId);
				if (mInfo.endServerTime > systemModel.serverTime) {
					// The object is released before its model entry is removed, because
					// RemoveMercenary looks up modelId from the model.
					tempGo.transform.position += tempGo.transform.forward * mInfo.speed * 0.5f;
				} else {
					//保险镖队销毁镖车
					RemoveMercenary(tempGo);
					//清除队列相关信息
					model.RemoveMercenaryInfo(tempGoId);
					mercenarys.RemoveAt(i);
				}
			}
		}
		
		// 镖车说话(镖车属于当前地图可见状态)
		if (nextTalk < RealTime.time) {
			nextTalk = RealTime.time + 3;
			BetterList<MercenaryInfo> lists = model.GetMercenaryInfos();
			BetterList<MercenaryInfo> tempList = new BetterList<MercenaryInfo>();
			foreach (MercenaryInfo info in lists) {
				if(info == null)
					continue;
				if (CheckPart(info) == model.curPart)
					tempList.Add(info);
			}
			if (tempList.size > 0) {
				// The integer Random.Range excludes its upper bound, so index is always a valid
				// position.
				int index = UnityEngine.Random.Range(0,tempList.size);
				if (index < tempList.size) {
					long randomId = tempList[index].id;
					foreach (GameObject tempGo in mercenarys) {
					    if (tempGo != null && long.Parse(tempGo.name) == randomId) {
							Transform talkPanel = tempGo.transform.FindChild("M_TalkPanel");
							if(talkPanel != null) {
								talkPanel.FindChild("Label").GetComponent<UILabel>().text = MercenaryConst.TALK_CONTENT[UnityEngine.Random.Range(0,3)];
								GameObject panelGo = talkPanel.gameObject;
								panelGo.SetActive(true);
								panelGo.GetComponent<UIPanel>().StartCoroutine(HideTalk(panelGo));
							}
							break;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Turning on requires the team level and the activity window. Outside the window, a message
	/// shows the zero-padded start and end times.
	/// </summary>
	void OnPlayStateChange(IEvent e)
	{
        if (myUserInfo.teamLevel < MercenaryConst.OPEN_LV)
        {
            GameUITools.ShowMsg("此玩法未开放");
            return;
        }
		if (!isInActivityTime())
		{
			DateTime time = TimeUtils.GetTime(systemModel.serverTime);
			DateTime startTime = model.GetActivityStartTime(time);
			string timeStr = "道路维护修理中，每日" + TimeUtils.Zeroize(startTime.Hour) + "：" + TimeUtils.Zeroize(startTime.Minute) + "——";
			startTime = model.GetActivityEndTime(time);
			timeStr += TimeUtils.Zeroize(startTime.Hour) + "：" + TimeUtils.Zeroize(startTime.Minute) + "可押运镖车！";
			GameUITools.ShowMsg(timeStr);
			return;
		}
		
		// Turning on clears instance data, switches to scene 45003 and adds the part and battle
		// listeners. Turning off tears everything down, returns to scene 45001 and removes those
		// listeners.
		if (model.playState)
		{
			//清理副本数据
			instanceModel.ClearSceneCastle();
			
			//初始战斗类型
			battleModel.modelType = 3;
			
			//跳转场景
			sceneModel.sceneId = 45003;
			
			//重置镜头
			model.curPart = MercenaryConst.ViewPart.part1;
			
			model.AddEventListener("eventPartChange", OnPartChange);
			battleModel.AddEventListener("state_change", OnBattleStateChange);
			battleModel.AddEventListener("EVENT_CLOSE_BATTLE_SUMUP", OnBattleSumupClose);
		}
		else 
		{
			isPlaying = false;
			mIsInBattle = false;
			//清理镖车
			RemoveAll();
			
			instanceModel.ClearSceneInstance();
			
			//跳转场景
			sceneModel.sceneId = 45001;

			mainViewModel.isOpen = true;
			
			model.RemoveEventListener("eventPartChange", OnPartChange);
			battleModel.RemoveEventListener("state_change", OnBattleStateChange);
			battleModel.RemoveEventListener("EVENT_CLOSE_BATTLE_SUMUP", OnBattleSumupClose);
			
			if (view != null && view.robPanel.isShowing) {
				view.robPanel.Show(false);
			}
		}
	}
	
	/// <summary>
	/// Scene 45003 gets a world-space UICamera that only hits layer 11, the layer convoy characters
	/// are put on. Then the camera is fixed and the state and list are requested. Any other ready
	/// scene destroys the view, so the next 16201 reloads it.
	/// </summary>
	void OnSceneReady(IEvent e)
	{
		if (model.playState && sceneModel.sceneReady && sceneModel.sceneId == 45003)
		{
			mainViewModel.isOpen = false;
					
			//添加镜头的点击交互
			UICamera ui = NGUITools.AddMissingComponent<UICamera>(Camera.main.gameObject);
			ui.eventType = UICamera.EventType.World_3D;
			ui.eventReceiverMask = 1 << 11;
			CameraHelper.inst.SetFixed(MercenaryConst.cameraPos1,MercenaryConst.cameraRot);
			
			pb.cs_16201 pb16201 = new pb.cs_16201();
			manager.socketManager.Send(pbm.CS_16201,pb16201);
			
			pb.cs_16206 pb16206 = new pb.cs_16206();
			manager.socketManager.Send(pbm.CS_16206,pb16206);
		}
		if (sceneModel.sceneReady && sceneModel.sceneId != 45003)
		{
			manager.resourceManager.DestroyUIView("MercenaryView","MercenaryViewAtlas|HeroCommonViewAtlas2");
			view = null;
		}
	}
	
	/// <summary>
	/// Only sets the target. Update moves the camera there over the following frames.
	/// </summary>
	void OnPartChange(IEvent e)
	{
		cameraMoving = true;
		if(model.curPart == MercenaryConst.ViewPart.part1) {
			cameraMoveTarget = MercenaryConst.cameraPos1;
		}else if(model.curPart == MercenaryConst.ViewPart.part2) {
			cameraMoveTarget = MercenaryConst.cameraPos2;
		}
		
		view.mainPanel.ShowArrow();
	}
	
	void OnHeroTroopFinish(IEvent e)
	{
		view.tranPanel.ShowHero();
	}
	
	/// <summary>
	/// Spawns one character for each non-null model entry.
	/// </summary>
	void CreateMercenarys() {
		BetterList<MercenaryInfo> lists = model.GetMercenaryInfos();
		foreach(MercenaryInfo info in lists) {
			if(info == null)
				continue;
			CreateMercenary(info);
		}
	}
	
	/// <summary>
	/// The callback runs when the pooled character is ready. It faces +X, x comes from CalcXPos,
	/// and z is -186 plus the lane index.
	/// </summary>
	void CreateMercenary(MercenaryInfo info) {
		manager.resourceManager.GetCharactor(info.modelId, delegate(GameObject obj){
			DestroyHelper.Destroy(obj.GetComponent<NpcActionController>());
			obj.SetActive(true);
			obj.name = info.id + "";
			obj.transform.rotation = Quaternion.LookRotation(Vector3.right);
			obj.transform.position = new Vector3(CalcXPos(info.endServerTime,info.costTime), 6f, -186f + info.index);
			obj.GetComponent <Animator>().CrossFade("CommonState.walk", 0f);
			
			PlayerNameController nameController = NGUITools.AddMissingComponent<PlayerNameController>(obj);
			nameController.UpdateData(2,info.name,string.Empty);
			
			AddTalkPanel(obj);
			
			UIEventListener.Get(obj).onClick = OnMercenaryClick;
			
			// Every child is put on layer 11 so the world UICamera set up in OnSceneReady can
			// click it.
			foreach (Transform trans in obj.GetComponentsInChildren<Transform>(true)) {
				trans.gameObject.layer = 11;
			}
			
			// Convoys ignore collisions with each other so they can pass through one another on
			// parallel lanes.
			foreach (GameObject go in mercenarys) {
				Physics.IgnoreCollision(obj.GetComponent<Collider>() ,go.GetComponent<Collider>());
			}
			mercenarys.Add(obj);
		});
    }
	
	/// <summary>
	/// Returns early if a talk panel already exists, so a reused pooled character does not get a
	/// second one.
	/// </summary>
	void AddTalkPanel(GameObject target)
	{
		if (target.transform.FindChild("M_TalkPanel") != null)
		{
			return;
		}
		ViewUtils.LoadView("MercenaryTalkPanel", string.Empty, delegate (GameObject o) { 
			GameObject go = UnityEngine.Object.Instantiate(o) as GameObject;
			go.name = "M_TalkPanel";
			go.transform.parent = target.transform;
			go.transform.localPosition = new Vector3(0,3,-2);
			go.transform.rotation = CameraHelper.inst.cameraTrans.rotation;
		},false,true);
	}

	/// <summary>
	/// Runs after the batch load, then spawns own heroes at spawn point "1" and defenders at "2".
	/// </summary>
	void ReadyBattle() {
		battleModel.OpenBattleMainPanel(Battle.BattleType.PVP, 3, heroModel.GetBattleHeroInfoList());
		
		CreateMember(heroModel.GetBattleHeroInfoList(), players, GetSpawnPoint("1"),true);
		CreateMember(monsterInfos, monsters, GetSpawnPoint("2"),false);		
		
		LoadingView.ShowLoadingOpenViewPanel(false, "加载中");
	}

	//根据产卵点名称查找产卵点
	Transform GetSpawnPoint(string name)
	{
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("SpawnPoint").Where(go => go.name == name))
		{
			Collider collider = go.GetComponent<Collider>();
			if (collider != null)
				collider.enabled = false;
			return go.transform;
		}
		return null;
	}
	
	/// <summary>
	/// Loads each member asynchronously. handle(i) copies the index into each callback, so every
	/// callback positions its own member whatever order the loads finish in.
	/// </summary>
	void CreateMember(List<HeroInfo> infos, BetterList<GameObject> cache, Transform spawn,bool isMine)
	{
		Func<int,Utils.GameObjectLoadHandler> handle = (idx) =>{
			return (go) => 
			{
				infos[idx].SetupDynamicAttribute();
				go.name = infos[idx].id + "";

				// 激活
				go.SetActive(true);

				// 让模型出生在出生点，方向也为出生点方向
				go.transform.position = spawn.rotation * followOffset[idx] + spawn.position;
				go.transform.rotation = spawn.rotation;
				
				AttachShadow(go, isMine ? 11018 : 11019);
				
				foreach (GameObject other in cache)
				{
					var collider = go.GetComponent<Collider>();
					Physics.IgnoreCollision(collider, other.GetComponent<Collider>());
				}

				cache.Add(go);
				
				// The battle is entered when the callback for the last defender index runs, with
				// both sides in position order.
				if (!isMine && idx == infos.Count - 1) {
					List<HeroInfo> heroInfos = heroModel.GetBattleHeroInfoList();
					heroInfos.Sort(SortByPosition);
					Battle.BattleInfo battleInfo = new BattleInfo(BattleType.PVP, heroInfos.ToArray(), monsterInfos.ToArray());
					battleModel.EnterBattle(battleInfo);
				}
				//镜头跟随
				if (isMine && idx == 0) {
					CameraHelper.inst.SetupMove(go.transform);
				}
			};
		};
		for (int i = 0; i < infos.Count; i++)
		{
			manager.resourceManager.GetCharactor(infos[i].heroTemplate.model, handle(i));
		}
	}
	
	void AttachShadow(GameObject gameObject, int effectId)
	{
		CharacterContainer container = gameObject.GetComponent<CharacterContainer>();
		EffectItem shadowItem = new EffectItem();
		shadowItem.effectId = effectId;
		shadowItem.projection = true;
		container.Add(shadowItem);
	}

	/// <summary>
	/// Orders heroes by ascending template position. Equal positions give -1 unless both are the
	/// same object.
	/// </summary>
	int SortByPosition(HeroInfo h1, HeroInfo h2)
	{
		if (h1 == h2)
			return 0;
		else if (h1.heroTemplate.position > h2.heroTemplate.position)
			return 1;
		else
			return -1;
	}
	
	void LoopWinAction(BetterList<GameObject> gos)
	{
		foreach (GameObject go in gos)
		{
			go.GetComponent<Animator>().CrossFade("CommonState.win", 0f);
		}
	}
	
	/// <summary>
	/// IN hides the mode UI and sets mIsInBattle so 16201 replies won't reshow it. OUT either
	/// closes straight away on a forced quit or reports the result with 11008, whose reply is
	/// handled above.
	/// </summary>
	void OnBattleStateChange(IEvent e) {
		switch (battleModel.battleState) {
		case BattleState.IN:
			view.mainPanel.Show(false);
			mainViewModel.btnPanelState = false;
			mIsInBattle = true;
			break;
		case BattleState.OUT:
			if(battleModel.lastBattleLoseType == BattleLoseType.FORCE_QUIT) {
				OnBattleSumupClose(null);
				mIsInBattle = false;
			}else{
				pb.cs_11008 pb11008 = new pb.cs_11008();
				pb11008.user_id = robId;
				pb11008.result = battleModel.lastBattleResult;
				pb11008.battle_field_data = new pb.battle_data();
				pb11008.battle_field_data.battle_info_list.AddRange(battleModel.lastResultPackage.battle_data);
				pb11008.battle_field_data.info_list.AddRange(battleModel.lastResultPackage.info_list);
				manager.socketManager.Send(pbm.CS_11008,pb11008);
			}
			break;
		default:
			break;
		}
		
	}
	
	/// <summary>
	/// Throttled to one 16203 request per second. The clicked object's name is the convoy id.
	/// </summary>
	void OnMercenaryClick(GameObject target) {
		float realTime = RealTime.time;
		if (nextRequest < realTime) {
			// 打开选择战斗位置时关闭指引
			guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE, null));
			long value = long.Parse(target.name);
			
			pb.cs_16203 pb16203 = new pb.cs_16203();
			pb16203.user_id = value;
			manager.socketManager.Send(pbm.CS_16203,pb16203);
			
			nextRequest = realTime + 1f;
		}
	}
	
	IEnumerator HideTalk(GameObject panel) {
		yield return new WaitForSeconds(2);
		panel.SetActive(false);
	}
	
	/// <summary>
	/// Uses the same half-of-cost_time rule as the lane choice in the 16206 handler.
	/// </summary>
	MercenaryConst.ViewPart CheckPart(MercenaryInfo info) {
		MercenaryTemplate mTemplate = model.GetMercenaryTemplate(info.type);
		
		return info.endServerTime - systemModel.serverTime > mTemplate.cost_time / 2 ? MercenaryConst.ViewPart.part1 : MercenaryConst.ViewPart.part2;
	}
	
	/// <summary>
	/// Speed in units per second such that a convoy covers 32 units in costTime seconds. Example:
	/// 600 seconds gives about 0.053.
	/// </summary>
	float CalcSpeed(int costTime) {
		return 32.0f / costTime;
	}
	
	/// <summary>
	/// Example: costTime 600 with 300 seconds left gives 540 - 16 = 524. A new convoy starts at
	/// 508, and a finished one sits at 540.
	/// </summary>
	float CalcXPos(long endTime,int costTime) {
		if (systemModel.serverTime < endTime) {
			return 540 - 32.0f * (((float)(endTime - systemModel.serverTime)) / costTime);
		} else {
			return 540;
		}
	}
	
	/// <summary>
	/// Picks a random free lane 0 to 5 in the part's used list and marks it used. Example: with {0,
	/// 2} used, it picks from {1, 3, 4, 5}. With all six used, it returns 6.
	/// </summary>
	int RandomIndex(MercenaryConst.ViewPart part) {
		BetterList<int> tempList1 = new BetterList<int>();
		BetterList<int> tempList2 = (part == MercenaryConst.ViewPart.part1)? usingIndex1 : usingIndex2;
		for (int i = 0; i < 6; i++) {
			if (!tempList2.Contains(i))
				tempList1.Add(i);
		}
		int temp = UnityEngine.Random.Range(0, tempList1.size);
		int resId = temp < tempList1.size ? tempList1[temp] : 6;

		if (!tempList2.Contains(resId))
			tempList2.Add(resId);
		
		return resId;
	}
	
	/// <summary>
	/// Releases the spawned objects and lane reservations but keeps the model entries, which
	/// OnBattleSumupClose uses to respawn.
	/// </summary>
	void ClearMercenarys() {
		while (mercenarys.size > 0){
			GameObject go = mercenarys.Pop();
			if (go != null) {
			 	RemoveMercenary(go);
			}
		}
		
		usingIndex1.Clear();
		usingIndex2.Clear();
	}
	
	/// <summary>
	/// The character is returned to the pool only while its MercenaryInfo is still in the model,
	/// since that supplies modelId.
	/// </summary>
	void RemoveMercenary(GameObject go) {
		PlayerNameController controller = go.GetComponent<PlayerNameController>();
		if (controller != null) {
			controller.Clear();
			DestroyHelper.Destroy(controller);
		}
		
		Transform talkPanel = go.transform.FindChild("M_TalkPanel");
		if (talkPanel != null) {
			talkPanel.gameObject.SetActive(false);
		}
		
		long goId = long.Parse(go.name);
		
		MercenaryInfo info = model.GetMercenaryInfo(goId);
		if (info != null)
			manager.resourceManager.ReturnCharactor(info.modelId,go);
	}
	
	/// <summary>
	/// Objects first, because RemoveMercenary still needs the model entries.
	/// </summary>
	void RemoveAll() {
		ClearMercenarys();
		model.RemoveAll();
	}
	
	/// <summary>
	/// Own heroes are looked up in heroModel and defenders in monsterInfos. monsterInfos is cleared
	/// only after the lookup loop.
	/// </summary>
	void ClearBattleMember()
	{
		while (players.size > 0){
			GameObject go = players.Pop();
			if (go != null) {
				long goId = long.Parse(go.name);
				HeroInfo info = heroModel.GetHeroInfo(goId);
				if (info != null)
					manager.resourceManager.ReturnCharactor(info.modelId, go);
			}
		}
		
		while (monsters.size > 0){
			GameObject go = monsters.Pop();
			if (go != null) {
				long goId = long.Parse(go.name);
				HeroInfo info = monsterInfos.Find(item => item.id == goId);
				if (info != null)
					manager.resourceManager.ReturnCharactor(info.modelId, go);
			}
		}
		monsterInfos.Clear();
	}
	
		
	/// <summary>
	/// The 16207 reply sets model.canTrans and raises eventNpcChange.
	/// </summary>
	private void OnUpdateState(IEvent e)
	{
		pb.cs_16207 pb16207 = new pb.cs_16207();
		manager.socketManager.Send(pbm.CS_16207,pb16207);
	}
	
	/// <summary>
	/// The window is inclusive: times equal to the start or end count as inside.
	/// </summary>
	bool isInActivityTime()
	{
		DateTime nTime = TimeUtils.GetTime(systemModel.serverTime);
		if (nTime < model.GetActivityStartTime(nTime) || nTime > model.GetActivityEndTime(nTime)){
			return false;
		}
		return true;
	}
	
	//请求周重伤数据
	void OnRequireWeekState(IEvent e = null) { 
			pb.cs_16208 pb16208 = new pb.cs_16208();
			manager.socketManager.Send(pbm.CS_16208,pb16208);
	}
}
