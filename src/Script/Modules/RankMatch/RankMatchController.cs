/*
 * Runs the ranked-match screen: it turns model events and button events into socket requests, and
 * turns server replies into model state, view updates and a staged PvP battle. Injection runs in a
 * fixed order: InjectModel first, then InjectOtherModels and InjectManager, because InjectManager
 * writes into the already-injected model. Opening the screen loads the view and sends CS_16300,
 * and the reply fills the model and starts the rematch countdown driven by Update. A fight goes
 * out as a troop selection and CS_16304; the reply builds the enemy heroes, and ReadyBattle and
 * CreateMember spawn both sides and enter the battle once the enemies load. The battle outcome is
 * reported with CS_11009, and the SC_FIGHT_RESULT reply plays the win animation before
 * ClearBattleMember returns the characters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Battle;
using Interface.Base;
using pb;
using Utils;

/// <summary>
/// Subscribes to model events in InjectModel, to server codes in InjectManager, and to view, scene
/// and battle events only while the screen is open (OnPlayStateChange); Dispose releases nothing.
/// </summary>
public class RankMatchController : IDisposable, IController, ISocketHandler, IModelInjection, IManagerInjection, ITick
{
	/// <summary>
	/// Null until the view prefab is loaded, and reset to null when the screen closes; socket
	/// handlers and Update use it to find the panels.
	/// </summary>
	private RankMatchView view;
	private RankMatchModel model;
	private HeroModel heroModel;
	private SystemModel systemModel;
	private SceneModel sceneModel;
	private MainViewModel mainViewModel;
	private BattleModel battleModel;
	private InstanceModel instanceModel;
	private CastleModel castleModel;
	/// <summary>
	/// Taken from the UserModel passed at index 6 of InjectOtherModels; gives team level, VIP level
	/// and crystal count for the gating and buying checks.
	/// </summary>
	private MyUserInfo  myUserInfo;

	private Manager manager;
	/// <summary>
	/// Set by OpenView from the event data and read by OpenViewResult to decide which panel to
	/// show.
	/// </summary>
	private ViewInfo viewInfo;
	/// <summary>
	/// Scene object named "&lt;sceneId&gt;_config", looked up once and then reused; ReadyBattle
	/// keeps it active only while it spawns the characters.
	/// </summary>
	private GameObject config;

	/// <summary>
	/// While true, Update refreshes the rematch countdown once per real-time second; SC_16300 and a
	/// successful SC_16303 set it, and Update clears it when the cooldown ends.
	/// </summary>
	private bool isCount = false;
	private float nextCount = 0;
	/// <summary>
	/// Server time at which a free rematch becomes possible, copied from free_fresh_time;
	/// OnRequestMatch compares systemModel.serverTime against it.
	/// </summary>
	private int nextMatchTime = 0;
	
	/// <summary>
	/// Spawned characters for each side; each GameObject is named with its hero id so
	/// ClearBattleMember can map it back to a HeroInfo.
	/// </summary>
	private BetterList<GameObject> players = new BetterList<GameObject>();
	private BetterList<GameObject> enemys = new BetterList<GameObject>();
	/// <summary>
	/// Enemy heroes built from a successful SC_16304 reply and emptied only in ClearBattleMember.
	/// </summary>
	private List<HeroInfo> enemyInfos = new List<HeroInfo>();

	/// <summary>
	/// 每个坐标的偏移值
	/// </summary>
	private readonly Vector3[] followOffset = new Vector3[] {
        new Vector3(0, 0, 0 ),
        new Vector3(1, 0,-1.5f),
		new Vector3(-1, 0, -1.5f),
        new Vector3(-1.5f, 0, -3f),
        new Vector3(1.5f, 0,-3),

	};

	/// <summary>
	/// Does nothing; all setup happens in the injection methods.
	/// </summary>
	public RankMatchController()
	{
	}

	/// <summary>
	/// Must run before InjectManager, which assigns model.templateManager.
	/// </summary>
	public void InjectModel(IModel modelI)
	{
		model = modelI as RankMatchModel;

		model.AddEventListener("eventPlayStateChange", OnPlayStateChange);
		model.AddEventListener("eventOpenView", OpenView);
	}

	/// <summary>
	/// The indices must match the order of OtherModelId: hero, system, scene, mainview, battle,
	/// instance, user, castle.
	/// </summary>
	public void InjectOtherModels(List<IModel> modelsI)
	{
		heroModel = modelsI[0] as HeroModel;
		systemModel = modelsI[1] as SystemModel;
		sceneModel = modelsI[2] as SceneModel;
		mainViewModel = modelsI[3] as MainViewModel;
		battleModel = modelsI[4] as BattleModel;
		instanceModel = modelsI[5] as InstanceModel;
		myUserInfo = (modelsI[6] as UserModel).myUserInfo;
		castleModel = modelsI[7] as CastleModel;
	}

	public int ModelId
	{
		get { return (int)EnumModel.Id.rankMatch; }
	}

	/// <summary>
	/// Order is significant: InjectOtherModels reads the injected list by position.
	/// </summary>
	public int[] OtherModelId
	{
		get
		{
			return new int[]{
                (int)EnumModel.Id.hero,
                (int)EnumModel.Id.system,
                (int)EnumModel.Id.scene,
                (int)EnumModel.Id.mainview,
                (int)EnumModel.Id.battle,
                (int)EnumModel.Id.instance,
                (int)EnumModel.Id.user,
                (int)EnumModel.Id.castle,
            };
		}
	}

	public void Dispose()
	{
	}

	/// <summary>
	/// Registers this controller for each listed server code, so every one of those replies reaches
	/// handleSocketMsg.
	/// </summary>
	public void InjectManager(IManager managerI)
	{
		manager = managerI as Manager;
		model.templateManager = manager.templateManager;
		SocketManager socketManager = manager.socketManager;
		//监听匹配
		socketManager.RegisterListener((int)CsActionCode.SC_16300, this);	
		socketManager.RegisterListener((int)CsActionCode.SC_16301, this);
		socketManager.RegisterListener((int)CsActionCode.SC_16302, this);
		socketManager.RegisterListener((int)CsActionCode.SC_16303, this);
		socketManager.RegisterListener((int)CsActionCode.SC_16304, this);
		socketManager.RegisterListener((int)CsActionCode.SC_16305, this);
		socketManager.RegisterListener((int)CsActionCode.SC_16306, this);
		socketManager.RegisterListener((int)CsActionCode.SC_16308, this);
		socketManager.RegisterListener((int)CsActionCode.SC_FIGHT_RESULT, this);
	}

	/// <summary>
	/// Dispatches each server reply by action code; proto is cast to the matching message type, so
	/// a code and its payload type must agree.
	/// </summary>
	public void handleSocketMsg(int cmdCode, object proto)
	{
		CsActionCode actionCode = (CsActionCode)cmdCode;
		switch (actionCode)
		{
			
			//进入主界面时检查是否有匹配记录
			case CsActionCode.SC_16300:
				{
					// Full rank-match state: stage, points, attack counts, rematch count, VIP
					// buys, next free refresh time and the current opponent, if any.
					var message = (sc_16300)proto;
					DebugUtil.Log("当前阶位:" + message.stage + ",积分:" + message.point + ",总次数:" + message.atk_times_all + ",剩余次数:" + message.atk_times_left + "重新匹配次数:" + message.match_times_left);
					DebugUtil.Log("匹配玩家等级:" + message.level + ",头像:" + message.head_id + ",名字:" + message.user_name);

					model.phase = message.stage;
					model.score = message.point;
					model.challengeTimesSum = message.atk_times_all;
					model.challengeTimes = message.atk_times_left;
					model.matchTimes = message.match_times_left;
					model.buyChallengeTimes = message.vip_buys;

					nextMatchTime = (int)message.free_fresh_time;

					// Treats the opponent as present when any of head id, level or name is set;
					// otherwise matchInfo is cleared and the fight button will ask for a match
					// first.
					if (message.head_id > 0 || message.level > 0 || !string.IsNullOrEmpty(message.user_name))
					{
						MatchInfo info = new MatchInfo();
						info.headId = message.head_id;
						info.level = message.level;
						info.name = message.user_name;
						for (int ii = 0; ii < message.icon_list.Count; ii++)
						{
							DebugUtil.Log(message.icon_list[ii].tmp_id);
							BaseHeroInfo battleInfo = new BaseHeroInfo();
							battleInfo.tId = message.icon_list[ii].tmp_id;
							battleInfo.starLv = message.icon_list[ii].star;
							battleInfo.level = message.icon_list[ii].hero_lv;
							battleInfo.qualityLv = message.icon_list[ii].quality;
							// The hero template is looked up by template id and star level to get
							// the icon; the opponent's heroes exist here only as display data.
							HeroTemplate heroTemp = heroModel.GetHeroTemplate(battleInfo.tId, battleInfo.starLv);
							battleInfo.icon = heroTemp.icon;
							info.defendInfos.Add(battleInfo);
						}
						// Sorted by SortPosition, so heroes with a higher template position come
						// first.
						if (info.defendInfos.Count > 1) {                    
							info.defendInfos.Sort(SortPosition);
						}
						model.matchInfo = info;

						//引导
						if (view != null && model.challengeTimes > 0)
						{
							view.mainPanel.GuideFight();
						}
					}
					else
					{
						model.matchInfo = null;
					}

					// Restarts the countdown, since nextMatchTime was just refreshed.
					isCount = true;

					// def_heros holds the player's own hero ids; each one is resolved through
					// heroModel to build the stored defence lineup.
					List<BaseHeroInfo> defendInfos = new List<BaseHeroInfo>();
					for (int i = 0; i < message.def_heros.Count; i++)
					{
						HeroInfo battleInfo = heroModel.GetHeroInfo(message.def_heros[i]);
						defendInfos.Add(battleInfo);
					}
                    defendInfos.Sort(SortPosition);
					model.defendHeros = defendInfos;

                    // Clears the castle NPC 7 notification while the rematch cooldown is still
                    // running; SC_16308 sets it again.
                    if (systemModel.serverTime < nextMatchTime)
                    {
                        castleModel.UpdateNpcNotifyState(7, false);
                    }
				}
				break;
			
			//请求排名
			case CsActionCode.SC_16301:
				{
					var message = (sc_16301)proto;
					// The rank list is stored on the model before the panel is shown, so the panel
					// can read it; this needs the view to be loaded.
					model.rankList = message.rank_list;
					view.rankListPanel.Show();
				}
				break;
			
			//请求挑战对方数据
			case CsActionCode.SC_16302:
				{
					var message = (sc_16302)proto;
					// Details of one ranked player, requested by OnRequestRankInfo, are handed
					// straight to the rank-list panel.
					view.rankListPanel.ShowRankInfo(message);
				}
				break;

			//请求重新匹配
			case CsActionCode.SC_16303:
				{
					var message = (sc_16303)proto;
					DebugUtil.Log("16303返回:" + message.ret);
					// ret 1 is success, 2 cooldown, 3 not enough currency, 4 no rematches left;
					// any other value is ignored without a message.
					switch (message.ret)
					{
						
						//成功
						case 1:
							// Marks the main panel as rolling before the new opponent is stored in
							// the model.
							view.mainPanel.isRolling = true;
							nextMatchTime = (int)message.free_fresh_time;
							model.matchTimes = message.match_times_left;
							DebugUtil.Log("匹配玩家等级:" + message.level + ",头像:" + message.head_id + ",名字:" + message.user_name);

							MatchInfo info = new MatchInfo();
							info.headId = message.head_id;
							info.name = message.user_name;
							info.level = message.level;
							for (int ii = 0; ii < message.icon_list.Count; ii++)
							{
								DebugUtil.Log(message.icon_list[ii].tmp_id);
								BaseHeroInfo battleInfo = new BaseHeroInfo();
								battleInfo.tId = message.icon_list[ii].tmp_id;
								battleInfo.starLv = message.icon_list[ii].star;
								battleInfo.level = message.icon_list[ii].hero_lv;
								battleInfo.qualityLv = message.icon_list[ii].quality;
								HeroTemplate heroTemp = heroModel.GetHeroTemplate(battleInfo.tId, battleInfo.starLv);
								battleInfo.icon = heroTemp.icon;
								info.defendInfos.Add(battleInfo);
							}
							// Unlike SC_16300, this reply also fills the list of names from
							// name_list.
							info.names = new BetterList<string>();
							for (int ii = 0; ii < message.name_list.Count; ii++)
							{
								info.names.Add(message.name_list[ii]);
							}
                            if (info.defendInfos.Count > 1) {
                                info.defendInfos.Sort(SortPosition);
                            }
							model.matchInfo = info;

							//城邦按钮提示
                            if (systemModel.serverTime < nextMatchTime)
                            {
                                castleModel.UpdateNpcNotifyState(7, false);
                            }
							isCount = true;
							break;

						//CD时间没到
						case 2:
							GameUITools.ShowMsg("匹配CD中");
							break;

						//元宝不符合
						case 3:
							GameUITools.ShowMsg("金币不足");
							break;

						//匹配次数不足
						case 4:
							GameUITools.ShowMsg("匹配次数不足,请开始战斗");
							break;
					}
				}
				break;
			
			//请求战斗
			case CsActionCode.SC_16304:
				{
					var message = (sc_16304)proto;
					DebugUtil.Log("16304返回:" + message.ret);
					// ret 1 starts the battle; 2 to 4 only show a message; any other value is
					// ignored.
					switch (message.ret)
					{
						
						//成功
						case 1:
							//将世界场景内容置为不显示
							view.gameObject.SetActive(false);

							// Rebuilds each enemy hero from the server data: the template comes
							// from template id and star level, and each skill's data is keyed
							// "<skill_id>_<lv>", for example skill 1001 at level 3 becomes
							// "1001_3".
							for (int ii = 0; ii < message.hero_list.Count; ii++)
							{
								battle_element element = message.hero_list[ii];
								HeroTemplate theTemplate = heroModel.GetHeroTemplate(element.hero_tmplID, element.star_lv);
								HeroInfo theHero = new HeroInfo(element.hero_id, theTemplate, 0L);
								theHero.level = element.hero_lv;
								theHero.qualityLv = element.quality_lv;
								theHero.starLv = element.star_lv;

								foreach (skill_infos skill in element.skill_list)
								{
									SkillDescript descript =
										manager.templateManager.GetTemplate<SkillDescript>(skill.skill_id + string.Empty);
									SkillTemplate template =
										manager.templateManager.GetTemplate<SkillTemplate>(skill.skill_id + string.Empty);
									SkillData data = manager.templateManager.GetTemplate<SkillData>(skill.skill_id + "_" + skill.lv);
									theHero.AddSkillInfo(descript, data, template);
								}
								// Attributes are copied from the server before
								// SetupDynamicAttribute so the derived values use them.
								theHero.battleAttribute.Set(element.attr);
								theHero.SetupDynamicAttribute();
								enemyInfos.Add(theHero);
							}

							// Sorted ascending by template position, matching the player list
							// sorted in CreateMember.
							enemyInfos.Sort(SortByPosition);

							// If scene 41003 is already loaded, the resources are batch-loaded and
							// ReadyBattle runs as the callback; otherwise the scene is switched
							// and OnSceneReady calls ReadyBattle once the scene reports ready.
							if (sceneModel.sceneId == 41003)
							{
								//GetBattleHeroLoadInfo我方
								List<LoadInfo> loadInfos = battleModel.GetBattleHeroLoadInfo(heroModel.GetBattleHeroInfoList());
								loadInfos.AddRange(battleModel.GetBattleHeroLoadInfo(enemyInfos));
								loadInfos.AddRange(battleModel.GetBattleUILoadInfo());
								//并行加载
								manager.resourceManager.BatchLoadSources(loadInfos, ReadyBattle);
							}
							else
							{
								// Clears the castle scene before preLoadInfos and the scene id are
								// set, which starts the scene switch.
								instanceModel.ClearSceneCastle(); 
								//GetBattleHeroLoadInfo我方
								List<LoadInfo> loadInfos = battleModel.GetBattleHeroLoadInfo(heroModel.GetBattleHeroInfoList());
								loadInfos.AddRange(battleModel.GetBattleHeroLoadInfo(enemyInfos));
								loadInfos.AddRange(battleModel.GetBattleUILoadInfo());
								sceneModel.preLoadInfos = loadInfos;
								sceneModel.sceneId = 41003;
							}

						break;

						//次数不足
						case 2:
							GameUITools.ShowMsg("次数不足");
						break;

						//上阵的英雄不合法
						case 3:
							GameUITools.ShowMsg("上阵英雄不合法");
						break;

						//防守没有英雄
						case 4:
							GameUITools.ShowMsg("对方无防守英雄，直接胜利");
						break;
					}
				}
				break;
			
			//购买挑战次数
			case CsActionCode.SC_16305:
				{
					var message = (sc_16305)proto;
					DebugUtil.Log("16305返回：" + message.ret);
					switch (message.ret)
					{
						//成功
						case 1:
							GameUITools.ShowMsg("购买成功");
							model.challengeTimesSum = message.atk_times_all;
							// Buying is offered only when no challenges remain, so success sets
							// the remaining count to exactly one.
							model.challengeTimes = 1;
							model.buyChallengeTimes = message.vip_buys;
						break;

						//次数已满
						case 2:
							GameUITools.ShowMsg("购买次数已满");
						break;

						//钻石不足
						case 3:
							GameUITools.ShowMsg("[ff5400]水晶不够了[-]，此时不充更待何时？");
						break;
					}
				}
				break;



			//请求布阵
			case CsActionCode.SC_16306:
				{
					var message = (sc_16306)proto;
					DebugUtil.Log("16306返回：" + message.ret);
					// ret 1 confirms the defence lineup; 2 to 4 are rejections. The model was
					// already updated in OnTroopDefend.
					switch (message.ret)
					{
						//成功
						case 1:
							GameUITools.ShowMsg("上阵成功");
						break;
						
						//英雄为空
						case 2:
							GameUITools.ShowMsg("英雄不存在");
						break;
						
						//用户数据内没有英雄
						case 3:
							GameUITools.ShowMsg("没有上阵英雄");
						break;
						
						//用户数据内超过上阵数范围
						case 4:
							GameUITools.ShowMsg("英雄数量超过上阵上限");
						break;
					}
				}
				break;
			
			//获得战斗数据
			case CsActionCode.SC_FIGHT_RESULT:
				{
					// The result arrives as sc_11009, the reply to the CS_11009 sent from
					// OnBattleStateChange; battleModel.modelType is set to 4 for this battle.
					var message = (sc_11009)proto;
					model.battleResult = message;
					battleModel.modelType = 4;
					// On a win the player's characters play the win animation and instanceResult
					// becomes 1; every other result shows a message, lets the enemies play it, and
					// sets 0.
					if (message.result == ResultType.WIN)
					{
						LoopWinAction(players);
						instanceModel.instanceResult = 1;
					}
					else
					{
						switch (message.result)
						{
							//失败
							case ResultType.LOSE:
							GameUITools.ShowMsg("校验结果：战斗失败");
							break;
							
							//战斗超时
							case ResultType.TIME_OVER:
							GameUITools.ShowMsg("校验结果：战斗超时");
							break;
							
							//战斗对象不存在
							case ResultType.OBJECT_NOT_FOUND:
							GameUITools.ShowMsg("校验结果：战斗对象不存在");
							break;
							
							//技能不存在
							case ResultType.SKILL_NOT_FOUND:
							GameUITools.ShowMsg("校验结果：技能不存在");
							break;
							
							//技能伤害计算出错
							case ResultType.SKILL_ERROR:
							GameUITools.ShowMsg("校验结果：技能伤害错误");
							break;
							
							//技能CD出错
							case ResultType.SKILL_CD_ERROR:
							GameUITools.ShowMsg("校验结果：技能CD错误");
							break;
							
							//技能目标出错
							case ResultType.SKILL_TARGET_ERROR:
							GameUITools.ShowMsg("校验结果：技能目标错误");
							break;
							
							//出错包次数太多
							case ResultType.SKILL_DATA_OVERLOAD_ERROR:
							GameUITools.ShowMsg("校验结果：数据包错误过多");
							break;
						}
						LoopWinAction(enemys);
						instanceModel.instanceResult = 0;
					}
				}
				break;
			
			//城邦按钮提示
			case CsActionCode.SC_16308:
				{
					// Turns the castle NPC 7 notification back on.
					castleModel.UpdateNpcNotifyState(7, true);
				}
				break;
		}
	}

    /// <summary>
    /// 根据英雄站位排序
    /// </summary>
    private int SortPosition(BaseHeroInfo a, BaseHeroInfo b)
    {
        HeroTemplate h1 = heroModel.GetHeroTemplate(a.tId);
        HeroTemplate h2 = heroModel.GetHeroTemplate(b.tId);
        if (h1 != null && h2 != null) {
            if (h1.position > h2.position) {
                return -1;
            }
            if (h1.position < h2.position) {
                return 1;
            }
        }
        return 0;
    }

	/// <summary>
	/// （监听）开始游戏
	/// </summary>
	/// <param name="e"></param>
	private void OnPlayStateChange(Interface.Base.IEvent e)
	{
		// The open path first checks team level against RankMatchConst.OPEN_LEVEL, then loads or
		// reuses the view and subscribes; the close path undoes each subscription, destroys the
		// view and its atlases, and moves scene 41003 back to 45001.
		if (model.playState)
		{
			if (myUserInfo.teamLevel < RankMatchConst.OPEN_LEVEL)
			{
				GameUITools.ShowMsg("战队等级达到" + RankMatchConst.OPEN_LEVEL + "级开放");
				return;
			}
			if (view == null)
			{
				ViewUtils.LoadView("RankMatchView", "RankMatchViewAtlas", OnLoaded);
			}
			else
			{
				OnLoaded();
			}

			// Marks the main view as closed while this screen is open; the close path sets it back
			// to true.
			mainViewModel.isOpen = false;
			sceneModel.AddEventListener("eventSceneReadyChange", OnSceneReady);
			model.AddEventListener("eventTroopDefend", OnTroopDefend);
			model.AddEventListener("eventTroopAttack", OnTroopAttack);
			battleModel.AddEventListener("state_change", OnBattleStateChange);
			battleModel.AddEventListener("EVENT_CLOSE_BATTLE_SUMUP", OnBattleSumupClose);
			// Registers for Update ticks only while the screen is open.
			manager.tickManager.AddTick(this);
		}
		else
		{
			sceneModel.RemoveEventListener("eventSceneReadyChange", OnSceneReady);
			model.RemoveEventListener("eventTroopDefend", OnTroopDefend);
			model.RemoveEventListener("eventTroopAttack", OnTroopAttack);
			battleModel.RemoveEventListener("state_change", OnBattleStateChange);
			battleModel.RemoveEventListener("EVENT_CLOSE_BATTLE_SUMUP", OnBattleSumupClose);
			manager.tickManager.RemoveTick(this);
			// Closing uses the view directly, so it expects the screen to have been opened first.
			view.Show(false);
			view = null;
			manager.resourceManager.DestroyUIView("RankMatchView", "RankMatchViewAtlas" + "|" + "RankMatchViewAtlas2");
			mainViewModel.isOpen = true;
			if (sceneModel.sceneId == 41003)
			{
				instanceModel.ClearSceneInstance();
				sceneModel.sceneId = 45001;
			}
		}
	}

	/// <summary>
	/// 打开界面
	/// </summary>
	/// <param name="e"></param>
	private void OnLoaded(GameObject obj = null)
	{
		if (view == null)
		{
			view = obj.AddComponent<RankMatchView>();
			view.Install();
			view.mainPanel.AddEventListener("eventRequestMatch", OnRequestMatch);
			view.mainPanel.AddEventListener("eventRequestFight", OnRequestFight);
			view.mainPanel.AddEventListener("eventRequestAdjust", OnRequestAdjust);
			view.mainPanel.AddEventListener("eventOpenRankListPanel", OnOpenRankListPanel);
			view.rankListPanel.AddEventListener("eventRequestRankInfo", OnRequestRankInfo);
		}
		view.Show(true);
		view.mainPanel.Show(true);

		manager.socketManager.Send((int)CsActionCode.CS_16300, new cs_16300());
	}


	private void OpenView(IEvent obj)
	{
		// eventData must be a ViewInfo; it is kept so OpenViewResult can read it after the
		// asynchronous load.
		viewInfo = (ViewInfo)obj.eventData;
		if (!view)
		{
			// Loads the view with both atlases, the same pair that OnPlayStateChange destroys on
			// close.
			ViewUtils.LoadView("RankMatchView", "RankMatchViewAtlas" + "|" + "RankMatchViewAtlas2", OpenViewResult);
		}
		else
		{
			OpenViewResult();		
		}
	}

	private void OpenViewResult(GameObject obj = null)
	{
		if (!view)
		{
			view = obj.AddComponent<RankMatchView>();
			view.Install();
			view.mainPanel.AddEventListener("eventRequestMatch", OnRequestMatch);
			view.mainPanel.AddEventListener("eventRequestFight", OnRequestFight);
			view.mainPanel.AddEventListener("eventRequestAdjust", OnRequestAdjust);
			view.mainPanel.AddEventListener("eventOpenRankListPanel", OnOpenRankListPanel);
			view.rankListPanel.AddEventListener("eventRequestRankInfo", OnRequestRankInfo);
		}
		view.Show(true);
		// A "rankList" request hides the main panel and shows the rank list; any other view type
		// shows the view with its panels left as they were. This path sends no CS_16300.
		if (viewInfo.viewType == "rankList")
		{
			view.mainPanel.Show(false);
			view.rankListPanel.Show(true);
		}
	}


	/// <summary>
	/// 请求匹配
	/// </summary>
	/// <param name="e"></param>
	private void OnRequestMatch(Interface.Base.IEvent e)
	{
		if (systemModel.serverTime > nextMatchTime)
		{
			if (model.matchTimes > 0)
			{
				if (model.challengeTimes < 1)//小于1的情况 剩余次数为0 购买挑战次数
				{//判断挑战次数是否为0 为0进入以下条件
					//次数已经达到上限，未到top
					VipTemplate vipTemp = manager.templateManager.GetTemplate<VipTemplate>(myUserInfo.vipLevel + string.Empty);
					// The purchase cap is 50 plus the VIP template's pvp_times; with pvp_times 10
					// the cap is 60. Once the cap is reached, the VIP level 15 template decides
					// between a recharge prompt and a plain message.
					if (model.challengeTimesSum >= 50 + vipTemp.pvp_times)
					{
						vipTemp = manager.templateManager.GetTemplate<VipTemplate>(15 + string.Empty);
						if (model.challengeTimesSum < 50 + vipTemp.pvp_times)
						{
							AlertContainer.ShowAlert("VIP等级不足，是否充值？", null, null, true);
						}
						else
						{
							GameUITools.ShowMsg("挑战次数不足");
						}
					}
					else
					{
						// The cost depends on purchases already made; the crystal check runs
						// inside the confirm callback, so it uses the balance at the moment of
						// confirmation.
						int cost = CalcBuyChallengeCost(model.buyChallengeTimes);
						AlertContainer.ShowAlert("是否花费[ff5400]" + cost + "水晶[-]购买一次挑战次数？", () =>
						{
							if (myUserInfo.crystal < cost)
							{
								AlertContainer.ShowAlert("[ff5400]水晶不够了[-]，此时不充更待何时？", () =>
								{
									PlatformSdkManager.OpenPayView(0);
								}, null, true);
								return;
							}
							manager.socketManager.Send((int)CsActionCode.CS_16305, new cs_16305());
						}, null, true);
					}
					return;
				}
				manager.socketManager.Send((int)CsActionCode.CS_16303, new cs_16303());
			}
			else
			{
				GameUITools.ShowMsg("可重新匹配次数为0，请开始战斗");
			}
		}
		else
		{
			GameUITools.ShowMsg("匹配CD中，请稍候");
		}
	}

	/// <summary>
	/// 请求挑战战斗
	/// </summary>
	/// <param name="e"></param>
	private void OnRequestFight(Interface.Base.IEvent e)
	{
		// Uses the same purchase flow as OnRequestMatch when no challenges remain; otherwise an
		// opponent is required.
		if (model.challengeTimes < 1)
		{
			//次数已经达到上限，未到top
			VipTemplate vipTemp = manager.templateManager.GetTemplate<VipTemplate>(myUserInfo.vipLevel + string.Empty);
			if (model.challengeTimesSum >= 50 + vipTemp.pvp_times)
			{
				vipTemp = manager.templateManager.GetTemplate<VipTemplate>(15 + string.Empty);
				if (model.challengeTimesSum < 50 + vipTemp.pvp_times)
				{
					AlertContainer.ShowAlert("VIP等级不足，是否充值？", null, null, true);
				}
				else
				{
					GameUITools.ShowMsg("挑战次数不足");
				}
			}
			else
			{
				int cost = CalcBuyChallengeCost(model.buyChallengeTimes);
				AlertContainer.ShowAlert("是否花费[ff5400]" + cost + "水晶[-]购买一次挑战次数？", () =>
				{
					if (myUserInfo.crystal < cost)
					{
						AlertContainer.ShowAlert("[ff5400]水晶不够了[-]，此时不充更待何时？", () =>
						{
							PlatformSdkManager.OpenPayView(0);
						}, null, true);
						return;
					}
					manager.socketManager.Send((int)CsActionCode.CS_16305, new cs_16305());
				}, null, true);
			}
			return;
		}
			
		if (model.matchInfo == null)
		{
			GameUITools.ShowMsg("请先开始匹配对手！");
			return;
			
		}

		// An opponent with no defenders is fought at once with a single hero id, the first key the
		// heroInfoMap enumeration yields.
		if (model.matchInfo.defendInfos.Count < 1)
		{
			cs_16304 proto = new cs_16304();
			foreach (long key in heroModel.heroInfoMap.Keys)
			{
				proto.hero_id.Add(key);
				break;
			}
			manager.socketManager.Send((int)CsActionCode.CS_16304, proto);
		}
		else
		{
			// Opens the troop panel in mode 4; confirming it raises eventTroopAttack, which sends
			// CS_16304.
			heroModel.SetAllHeroAlive();
			instanceModel.OpenHeroTroopPanel(4);
		}
		
	}

	/// <summary>
	/// 计算购买挑战次数费用
	/// </summary>
	/// <returns>The buy challenge cost.</returns>
	/// <param name="times">Times.</param>
	private int CalcBuyChallengeCost(int times)
	{
		// Tiered price: 0 to 5 earlier purchases cost 10, 6 to 11 cost 20, 12 or more cost 40; for
		// example, 7 earlier purchases cost 20.
		if (times < 6)
		{
			return 10;
		} 
		if (times < 12) 
		{
			return 20;
		} 
		return 40;
	}

	/// <summary>
	/// 请求调整阵容
	/// </summary>
	/// <param name="e"></param>
	private void OnRequestAdjust(Interface.Base.IEvent e)
	{
		// Mode 5 of the troop panel; confirming it raises eventTroopDefend.
		heroModel.SetAllHeroAlive();
		instanceModel.OpenHeroTroopPanel(5);
	}



	/// <summary>
	/// 请求排名信息
	/// </summary>
	/// <param name="e"></param>
	private void OnOpenRankListPanel(Interface.Base.IEvent e)
	{
		manager.socketManager.Send((int)CsActionCode.CS_16301, new cs_16301());
	}

	/// <summary>
	/// 挑战玩家，查看挑战玩家信息
	/// </summary>
	/// <param name="e"></param>
	//查看挑战玩家信息是在rankListPanel界面时发送
	private void OnRequestRankInfo(Interface.Base.IEvent e)
	{
		cs_16302 proto = new cs_16302();
		// eventData must be a boxed long user id, or the unboxing cast throws.
		proto.user_id = (long)e.eventData;
		manager.socketManager.Send((int)CsActionCode.CS_16302, proto);
	}

	/// <summary>
	/// 开始战斗
	/// </summary>
	/// <param name="e"></param>
	private void OnSceneReady(Interface.Base.IEvent e)
	{
		// Fires on every scene-ready change; it acts only while the screen is open, the scene is
		// ready and the scene is 41003.
		if (model.playState && sceneModel.sceneReady && sceneModel.sceneId == 41003)
		{
			ReadyBattle();
		}
	}

	/// <summary>
	/// 防守
	/// </summary>
	/// <param name="e"></param>
	private void OnTroopDefend(Interface.Base.IEvent e)
	{
		cs_16306 proto = new cs_16306();
		List<HeroInfo> heroInfos = heroModel.GetBattleHeroInfoList();
		List<BaseHeroInfo> baseInfos = new List<BaseHeroInfo>();
		// Walks the battle list backwards and skips null slots, so both the stored lineup and the
		// sent ids are in reverse list order.
		for (int ii = heroInfos.Count - 1; ii >= 0; ii--)
		{
			HeroInfo i = heroInfos[ii];
			if (i != null)
			{
				baseInfos.Add(i);
				proto.hero_id.Add(i.id);
			}
		}
		// The model is updated before the server confirms; SC_16306 only shows a message.
		model.defendHeros = baseInfos;
		manager.socketManager.Send((int)CsActionCode.CS_16306, proto);
	}

	/// <summary>
	/// 攻击
	/// </summary>
	/// <param name="e"></param>
	private void OnTroopAttack(Interface.Base.IEvent e)
	{
		List<HeroInfo> heroInfos = heroModel.GetBattleHeroInfoList();
		cs_16304 proto = new cs_16304();
		// Sends every battle-list hero id in list order.
		for (int ii = 0; ii < heroInfos.Count; ii++)
		{
			proto.hero_id.Add(heroInfos[ii].id);
		}
		manager.socketManager.Send((int)CsActionCode.CS_16304, proto);
	}

	/// <summary>
	/// 战斗开始
	/// </summary>
	private void ReadyBattle()
	{
		// The config object is activated during spawning and deactivated at the end.
		if (config == null)
		{
			config = GameObject.Find(sceneModel.sceneId + "_config");
		}
		config.SetActive(true);

		battleModel.OpenBattleMainPanel(BattleType.PVP, 4, heroModel.GetBattleHeroInfoList());

		Transform spawn = null;
		// Uses the first Transport-tagged object named "in" as the player spawn; if there is none,
		// the method returns without spawning anyone.
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Transport").Where(go => go.name == "in"))
		{
			spawn = go.transform;
			break;
		}
		if (spawn == null)
		{
			return;
		}
		// The player spawn is moved to fixed coordinates, and the enemy spawn below to a point 14
		// units further along x.
		spawn.transform.position = new Vector3(529, 2.5f, -227);
		//生成我方英雄
		CreateMember(heroModel.GetBattleHeroInfoList(), players, spawn,false,true);

		//生成敌方英雄
		var spawns = new List<Transform>();
		// The null entry sorts first as long.MinValue, so spawns[1] is the SpawnPoint with the
		// lowest numeric name; for names "3", "1", "2" the list becomes [null, 1, 2, 3]. Names
		// must parse as int.
		spawns.Add(null);
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("SpawnPoint"))
		{
			spawns.Add(go.transform);
		}
		spawns.Sort((a, b) =>
		{
			long ax = a != null ? int.Parse(a.name) : long.MinValue;
			long bx = b != null ? int.Parse(b.name) : long.MinValue;
			return ax > bx ? 1 : ax == bx ? 0 : -1;
		});
		spawns[1].position = new Vector3(543, 2.5f, -227);
		// Enemies are spawned with isLast true, so their load callback is the one that starts the
		// battle.
		CreateMember(enemyInfos, enemys, spawns[1],true, false);
		config.SetActive(false);

	}

	/// <summary>
	/// 生成双方战斗人员
	/// </summary>
	private void CreateMember(List<HeroInfo> infos, BetterList<GameObject> cache, Transform spawn,bool isLast, bool isMine)
	{
		// The handler is built per index so each asynchronous load knows its slot. Hero idx is
		// placed at followOffset[idx] rotated by the spawn rotation, so a side can place at most
		// five heroes; with no rotation, idx 1 lands at the spawn plus (1, 0, -1.5).
		Func<int, Utils.GameObjectLoadHandler> loadHandler = (idx) => (go) =>
		{
			infos [idx].SetupDynamicAttribute ();
			go.name = infos[idx].id + string.Empty;
			go.SetActive (true);
			go.transform.position = spawn.rotation * followOffset[idx] + spawn.position;
			go.transform.rotation = spawn.rotation;
			// Shadow effect 11018 for the player's side and 11019 for the enemy's.
			AttachShadow (go, isMine ? 11018 : 11019);
			// Turns off collisions between the new character and every character of the same side
			// already loaded.
			foreach (var o in cache) {
				Collider c1 = go.GetComponent<Collider> ();
				Physics.IgnoreCollision (c1, o.GetComponent<Collider> ());
			}
			cache.Add (go);
			//最后一波
			if (isLast  && idx == infos.Count - 1) {
				List<HeroInfo> infoList = heroModel.GetBattleHeroInfoList (); 
				infoList.Sort (SortByPosition);
				BattleInfo theInfo = new BattleInfo (BattleType.PVP, infoList.ToArray (), enemyInfos.ToArray ());
				battleModel.EnterBattle (theInfo);
			}
			// The camera follows the player's first hero.
			if (!isLast && idx == 0) {
				Singleton<CameraHelper>.inst.SetupMove (go.transform);
			}
		};
		for (int ii = 0; ii < infos.Count; ii++) {
			manager.resourceManager.GetCharactor (infos [ii].heroTemplate.model, loadHandler (ii));
		}
	}
	
	/// <summary>
	/// Ascending by template position; distinct heroes with equal positions never compare as equal,
	/// and the result depends on argument order.
	/// </summary>
	private int SortByPosition(HeroInfo h1, HeroInfo h2)
	{
		if (h1 == h2)
		{
			return 0;
		}
		return h1.heroTemplate.position > h2.heroTemplate.position ? 1 : -1;
	}

	/// <summary>
	/// 添加光圈
	/// </summary>
	/// <param name="gameObject"></param>
	private void AttachShadow(GameObject gameObject, int effectId)
	{
		// Expects a CharacterContainer on the character; the effect is added with projection on.
		CharacterContainer container = gameObject.GetComponent<CharacterContainer>();
		EffectItem item = new EffectItem ();
		item.effectId = effectId;
		item.projection = true;
		container.Add (item);
	}


	/// <summary>
	/// 开打
	/// </summary>
	/// <param name="e"></param>
	private void OnBattleStateChange(Interface.Base.IEvent e)
	{
		// Acts only when the battle state becomes OUT. A forced quit cleans up locally without
		// reporting; any other end reports WIN or LOSE together with the recorded battle data, and
		// the server's verdict comes back as SC_FIGHT_RESULT.
		if (battleModel.battleState == BattleState.OUT)
		{
			if (battleModel.lastBattleLoseType == BattleLoseType.FORCE_QUIT)
			{
				OnBattleSumupClose();
			}
			else
			{

				cs_11009 proto = new cs_11009();
				proto.result = battleModel.lastBattleResult == (int)BattleStateType.BATTLE_STATE_WIN ? ResultType.WIN : ResultType.LOSE;
				proto.battle_data = new battle_data();
				proto.battle_data.battle_info_list.AddRange(battleModel.lastResultPackage.battle_data);
				proto.battle_data.info_list.AddRange(battleModel.lastResultPackage.info_list);
				manager.socketManager.Send((int)CsActionCode.CS_11009, proto);
			}
		}
	}

	/// <summary>
	/// 胜利跳舞
	/// </summary>
	/// <param name="gos"></param>
	private void LoopWinAction(BetterList<GameObject> gos)
	{
		// Cross-fades to "CommonState.win" on layer 0 with no transition time.
		foreach(GameObject go in gos)
		{
			go.GetComponent<Animator> ().CrossFade ("CommonState.win", 0f, 0, 0f);
		}
	}

	/// <summary>
	/// Default null lets OnBattleStateChange call it directly on a forced quit.
	/// </summary>
	private void OnBattleSumupClose(IEvent e = null)
	{
		ClearBattleMember();
		view.gameObject.SetActive(true);
	}

	/// <summary>
	/// Pops each character and parses its name back into the hero id set in CreateMember. Player
	/// ids are looked up in heroModel and enemy ids in enemyInfos; characters without a match are
	/// dropped from the list but not returned to the pool.
	/// </summary>
	private void ClearBattleMember()
	{
		while (players.size > 0)
		{
			GameObject gameObject = players.Pop();
			if (gameObject != null)
			{
				long id = long.Parse(gameObject.name);
				HeroInfo heroInfo = heroModel.GetHeroInfo(id);
				if (heroInfo != null)
				{
					manager.resourceManager.ReturnCharactor(heroInfo.modelId, gameObject);
				}
			}
		}

		while (enemys.size > 0)
		{
			GameObject gameObject = enemys.Pop();
			if (gameObject != null)
			{
				long id = long.Parse(gameObject.name);
				HeroInfo heroInfo = enemyInfos.Find(item => item.id == id);
				if (heroInfo != null)
				{
					manager.resourceManager.ReturnCharactor(heroInfo.modelId, gameObject);
				}
			}
		}
		// Cleared only after the enemy loop, which needs these infos to find each model id.
		enemyInfos.Clear();
	}

	public void Update(int count, float deltaTime)
	{
		// Runs at most once per real-time second while the countdown is active.
		if (isCount && nextCount < RealTime.time)
		{
			nextCount = RealTime.time + 1;
			if (view != null && view.mainPanel != null && view.mainPanel.isShowing)
			{
				// Shows whole seconds left: with nextMatchTime 1000 and serverTime 970 it shows
				// 30. It can go negative once the time has passed.
				view.mainPanel.CountDown((int)(nextMatchTime - systemModel.serverTime));
			}

			// When the cooldown ends, counting stops and the match guide is shown if challenges
			// remain and no opponent is stored.
			if (systemModel.serverTime > nextMatchTime)
			{
				isCount = false;
				if (view != null && model.challengeTimes > 0 && systemModel.serverTime > nextMatchTime && model.matchInfo == null )
				{
					view.mainPanel.GuideMatch();
				}
			}
		}
	}
}
