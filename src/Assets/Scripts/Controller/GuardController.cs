/*
 * Runs the guard feature's client side: it takes injected models and the manager, turns model
 * events into server requests, and routes the eight matching server replies into model state, the
 * rank list, castle NPC visibility and scene loading. InjectModel must run before
 * InjectOtherModels and InjectManager, since both write to or subscribe on the guard model. A
 * successful start-battle reply builds enemy HeroInfos, sets battleState to start and switches
 * scenes. guardView and viewInfo hold the open window and the panel it should show.
 */
using System;
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;
using pb;
using Utils;

	/// <summary>
	/// 神龙守卫
	/// </summary>
public class GuardController : IDisposable, IController, ISocketHandler, IModelInjection, IManagerInjection
{
	private GuardModel model;
	private UserModel userModel;
	private SceneModel sceneModel;
	private InstanceModel instanceModel;
	private HeroModel heroModel;
	private BagModel bagModel;
	private BattleModel battleModel;
	private SystemModel systemModel;
	private RankMatchModel rankMatchModel;
	private CastleModel castleModel;

	private MyUserInfo myUserInfo;
	private Manager manager;

	private GuardView guardView;
	
	private ViewInfo viewInfo;
	
	private GameObject config;
	private BetterList<GameObject> players = new BetterList<GameObject>();
	private BetterList<GameObject> enemys = new BetterList<GameObject>();
	
	private readonly Vector3[] followOffset =
	{
		new Vector3(0f, 0f, 0f),
		new Vector3(1f, 0f, -1.5f),
		new Vector3(-1f, 0f, -1.5f),
		new Vector3(-1.5f, 0f, -3f),
		new Vector3(1.5f, 0f, -3f)
	};
	
	/// <summary>
	/// Identifies which model InjectModel receives; the as cast there leaves model null if another
	/// type arrives.
	/// </summary>
	public int ModelId {
		get{ return (int)EnumModel.Id.guard; }
	}
	
	public void InjectModel(IModel modelI)
	{
		model = modelI as GuardModel;
	}
	
	private void OnSendStartBattle(IEvent obj)
	{
		SendStartBattle();
	}
	
	private void OnSendBuyChallengeTime(IEvent obj)
	{
		SendBuyChallengeTime();
	}
	
	private void OnSendMatchBattle(IEvent obj)
	{
		SendMatchBattle();
	}
	
	private void OnQueryGuardRank(IEvent obj)
	{
		QueryGuardRank();
	}
	
	private void OnQueryBlessInfo(IEvent obj)
	{
		QueryBlessInfo();
	}
	
	private void OnQueryGuardInfo(IEvent obj)
	{
		QueryGuardInfo();
	}
	
	/// <summary>
	/// InjectOtherModels reads its list by position in this same order, so reordering one without
	/// the other sends models to the wrong fields, where the as casts yield null.
	/// </summary>
	public int[] OtherModelId {
		get{ return new int[]{(int)EnumModel.Id.user, (int)EnumModel.Id.scene, (int)EnumModel.Id.bag, (int)EnumModel.Id.hero, (int)EnumModel.Id.instance, (int)EnumModel.Id.system, (int)EnumModel.Id.battle, (int)EnumModel.Id.rankMatch, (int)EnumModel.Id.castle}; }
	}
	
	/// <summary>
	/// myUserInfo is read once here and later used by CheckTeamLevel; AddGlobalEventListener
	/// subscribes on model, so InjectModel must already have run.
	/// </summary>
	public void InjectOtherModels(List<IModel> modelsI)
	{
		userModel = modelsI[0] as UserModel;
		sceneModel = modelsI[1] as SceneModel;
		bagModel = modelsI[2] as BagModel;
		heroModel = modelsI[3] as HeroModel;
		instanceModel = modelsI[4] as InstanceModel;
		systemModel = modelsI[5] as SystemModel;
		battleModel = modelsI[6] as BattleModel;
		rankMatchModel = modelsI[7] as RankMatchModel;
		castleModel = modelsI[8] as CastleModel;
		
		myUserInfo = userModel.myUserInfo;
		
		AddGlobalEventListener();
	}
	
	/// <summary>
	/// Template maps are stored on the guard model for its lookups, and each registered code sends
	/// its reply to handleSocketMsg.
	/// </summary>
	public void InjectManager(IManager managerI)
	{
		manager = managerI as Manager;
		
		model.dragonCallBattleTemplate = manager.templateManager.GetTemplateMap<DragonCallBattleTemplate>();
		model.dragonCallNpcTemplate = manager.templateManager.GetTemplateMap<DragonCallNpcTemplate>();
		model.dragonCallAwardTemplate = manager.templateManager.GetTemplateMap<DragonCallAwardTemplate>();
		model.npcTemplateDict = manager.templateManager.GetTemplateMap<NpcTemplate>();
		model.dragonCallChapterTemplate = manager.templateManager.GetTemplateMap<DragonCallChapterTemplate>();
		
		manager.socketManager.RegisterListener(cmd.sc_16401, this);//野战广场:服务器推送野战广场事件
		manager.socketManager.RegisterListener(cmd.sc_16402, this);//野战广场:查询野战广场信息
		manager.socketManager.RegisterListener(cmd.sc_16403, this);//野战广场:请求挑战npc
		manager.socketManager.RegisterListener(cmd.sc_16404, this);//野战广场:获得祝福信息
		manager.socketManager.RegisterListener(cmd.sc_16405, this);//野战广场:购买挑战次数
		manager.socketManager.RegisterListener(cmd.sc_16406, this);//野战广场:进入副本
		manager.socketManager.RegisterListener(cmd.sc_16407, this);//野战广场:匹配到的敌人角色
		manager.socketManager.RegisterListener(cmd.sc_16408, this);//野战广场:查询排行榜信息
	}
	
	public void AddGlobalEventListener()
	{
		model.AddEventListener(GuardModel.EVENT_OPEN_GUARD_VIEW, OpenGuardView);
		model.AddEventListener(GuardModel.EVENT_QUERY_GUARD_INFO, OnQueryGuardInfo);
		model.AddEventListener(GuardModel.EVENT_QUERY_BLESS_INFO, OnQueryBlessInfo);
		model.AddEventListener(GuardModel.EVENT_QUERY_GUARD_RANK, OnQueryGuardRank);
		model.AddEventListener(GuardModel.EVENT_SEND_MATCH_BATTLE, OnSendMatchBattle);
		model.AddEventListener(GuardModel.EVENT_SEND_BUY_CHALLENGE_TIME, OnSendBuyChallengeTime);
		model.AddEventListener(GuardModel.EVENT_SEND_START_BATTLE, OnSendStartBattle);
		model.AddEventListener(GuardModel.EVENT_QUERY_GUARD_NPC, OnQueryGuardNpc);
		sceneModel.AddEventListener("eventSceneIdChange", OnSceneIdChange);
	}

	/// <summary>
	/// Each handler here must be the same one passed in AddGlobalEventListener, or the listener
	/// stays attached.
	/// </summary>
	private void RemoveGlobalEventListener()
	{
		model.RemoveEventListener(GuardModel.EVENT_OPEN_GUARD_VIEW, OpenGuardView);
		model.RemoveEventListener(GuardModel.EVENT_QUERY_GUARD_INFO, OnQueryGuardInfo);
		model.RemoveEventListener(GuardModel.EVENT_QUERY_BLESS_INFO, OnQueryBlessInfo);
		model.RemoveEventListener(GuardModel.EVENT_QUERY_GUARD_RANK, OnQueryGuardRank);
		model.RemoveEventListener(GuardModel.EVENT_SEND_MATCH_BATTLE, OnSendMatchBattle);
		model.RemoveEventListener(GuardModel.EVENT_SEND_BUY_CHALLENGE_TIME, OnSendBuyChallengeTime);
		model.RemoveEventListener(GuardModel.EVENT_SEND_START_BATTLE, OnSendStartBattle);
		model.RemoveEventListener(GuardModel.EVENT_QUERY_GUARD_NPC, OnQueryGuardNpc);
		sceneModel.RemoveEventListener("eventSceneIdChange", OnSceneIdChange);
	}


	
	/// <summary>
	/// 如果玩家离开对战场景则
	/// </summary>
	private void OnSceneIdChange(IEvent obj)
	{
		// guardView is null after the window has been closed, so the check avoids touching a
		// released view.
		if(isGuarding && guardView != null)
		{
			guardView.Show(false);
		}
	}

    /// <summary>
    /// True only after a successful start-battle reply sets battleState; a null model reads as
    /// false.
    /// </summary>
    private bool isGuarding
	{
		get
		{
			return model != null && model.battleState == GuardConst.BATTLE_STATE_START;
		}
	}

    private void OnQueryGuardNpc(IEvent obj)
	{
		QueryGuardNpc();
	}
	
	public void Dispose()
	{
	}
	
	/// <summary>
	/// Casts each proto to the type matching its code; codes not listed are ignored.
	/// </summary>
	public void handleSocketMsg(int cmdCode, object proto)
	{
		switch(cmdCode)
		{
		case cmd.sc_16401 :
			ReceiveGuardEventStart((sc_16401)proto);
			break;
		case cmd.sc_16402 :
			ReceiveGuardInfo((sc_16402)proto);
			break;
		case cmd.sc_16403 :
			ReceiveMatchBattleRet((sc_16403)proto);
			break;
		case cmd.sc_16404 :
			ReceiveBlessInfo((sc_16404)proto);
			break;
		case cmd.sc_16405 :
			ReceiveBuyChallengeTimeRet((sc_16405)proto);
			break;
		case cmd.sc_16406 :
			ReceiveStartBattleRet((sc_16406)proto);
			break;
		case cmd.sc_16407 :
			ReceiveChallengeUserInfo((sc_16407)proto);
			break;
		case cmd.sc_16408 :
			ReceiveGuardRankInfo((sc_16408)proto);
			break;
		}
	}
	
	private void ReceiveGuardEventStart(sc_16401 sc)
	{
		model.npcId = sc.npc_id;
		model.npcLefTime = sc.left_time;
		
		UpdateGuardNpcVisible();
	}
	
	/// <summary>
	/// Shows only the castle NPC whose id matches validNpcId among ids 101 to 105; e.g. with 103,
	/// NPC 103 is shown and the other four hidden, and an id outside the range hides all five.
	/// </summary>
	public void UpdateGuardNpcVisible()
	{
		int npcId = model.validNpcId;
		for(int i = 101; i <= 105; i++)
		{
			castleModel.UpdateNpcVisible(i, i == npcId);
		}
	}
	
	/// <summary>
	/// Reuses the rank match model's list window, giving it this feature's title before opening it.
	/// </summary>
	private void ReceiveGuardRankInfo(sc_16408 sc)
	{
		rankMatchModel.rankTitle = "神龙守卫榜";
		rankMatchModel.rankList = sc.rank_list;
		rankMatchModel.OpenRankList();
	}
	
	private void ReceiveChallengeUserInfo(sc_16407 sc)
	{
		model.enemyInfo = sc;
	}
	
	/// <summary>
	/// ret 0 is success; the enemy list is cleared before rebuilding so enemies from an earlier
	/// battle do not pile up.
	/// </summary>
	private void ReceiveStartBattleRet(sc_16406 sc)
	{
		switch(sc.ret)
		{
		case 0 :
			model.battleField = sc.battle_field;
			model.enemyInfos.Clear();
			DragonCallChapterTemplate ct = model.GetDragonCallChapterTemplate(sc.battle_field);
			// On a failed chapter lookup the method returns with battleField already updated but
			// battleState and scene unchanged.
			if(ct == null)
			{
				GameUITools.ShowMsg("null.battle_field=" + sc.battle_field);
				return;
			}
			
			int sceneId = 0;
			if(sc.guard_heros.Count > 0)
			{//加载生产的怪物
				for(int i = 0; i < sc.guard_heros.Count; ++i)
				{
					battle_element element = sc.guard_heros[i];
					HeroTemplate template = heroModel.GetHeroTemplate(element.hero_tmplID, element.star_lv);
					HeroInfo info = new HeroInfo(element.hero_id, template, 0L);
					info.level = element.hero_lv;
					info.qualityLv = element.quality_lv;
					info.starLv = element.star_lv;
					
					// Skill templates are keyed by id alone, skill data by id and level; e.g.
					// skill 2001 at level 3 looks up "2001" and "2001_3".
					foreach(skill_infos skill in element.skill_list)
					{
						SkillDescript descript = manager.templateManager.GetTemplate<SkillDescript>(skill.skill_id + string.Empty);
						SkillTemplate st = manager.templateManager.GetTemplate<SkillTemplate>(skill.skill_id + string.Empty);
						SkillData sd = manager.templateManager.GetTemplate<SkillData>(skill.skill_id + "_" + skill.lv);
						info.AddSkillInfo(descript, sd, st);
					}
					
					info.battleAttribute.Set(element.attr);
					// Runs after the server attributes are copied in, so it works from them.
					info.SetupDynamicAttribute();
					model.enemyInfos.Add(info);
				}
			}
			
			sceneId = ct.map_id;
			
			instanceModel.ClearSceneCastle();
			// battleState is set before sceneId is assigned, so scene-change handling reached from
			// that assignment already sees isGuarding as true.
			model.battleState = GuardConst.BATTLE_STATE_START;
			//进入场景
			List<LoadInfo> loadInf = new List<LoadInfo>();
			
			// Player battle heroes and enemies are preloaded together; preLoadInfos is set before
			// sceneId so the load list is in place when the scene changes.
			List<HeroInfo> heroInfos = heroModel.GetBattleHeroInfoList();
			heroInfos.AddRange(model.enemyInfos);
			
			loadInf.AddRange(battleModel.GetBattleHeroLoadInfo(heroInfos));
			loadInf.AddRange(battleModel.GetBattleUILoadInfo());
			sceneModel.preLoadInfos = loadInf;
			sceneModel.sceneId = sceneId;
			break;
		case 1 :
			GameUITools.ShowMsg("请求无效");
			break;
		default :
			GameUITools.ShowMsg("战斗请求失败，错误代码= " + sc.ret);
			break;
		}
	}
	
	/// <summary>
	/// On success the info is queried again, so the updated state arrives through the sc_16402
	/// reply.
	/// </summary>
	private void ReceiveBuyChallengeTimeRet(sc_16405 sc)
	{
		switch(sc.ret)
		{
		case 0 :
			GameUITools.ShowMsg("购买成功");
			QueryGuardInfo();
			break;
		case 1 :
			GameUITools.ShowMsg("购买失败，无效请求");
			break;
		default :
			GameUITools.ShowMsg("购买失败，错误代码:" + sc.ret);
			break;
		}
	}
	
	/// <summary>
	/// The bless data is stored even when no panel is open; the panel refresh happens only if the
	/// view and its main panel exist.
	/// </summary>
	private void ReceiveBlessInfo(sc_16404 sc)
	{
		if(sc.ret == 0)
		{
			GameUITools.ShowMsg("获取祝福成功!");
			model.blessInfo = sc.buff_info;
			if(guardView != null && guardView.guardMainPanel != null)
			{
				guardView.guardMainPanel.UpdateBless();
			}
		}
		else if(sc.ret == 1)
		{
			GameUITools.ShowMsg("龙鳞不够");
		}
		else
		{
			GameUITools.ShowMsg("请求无效");
		}
	}
	
	/// <summary>
	/// Types 0 and 5 and unknown values stop here with a message; types 1 to 4 go on to mark heroes
	/// alive and open the troop panel.
	/// </summary>
	private void ReceiveMatchBattleRet(sc_16403 sc)
	{
		int type = sc.battle_type;
		string msg = string.Empty;
		switch(type)
		{
		case 0 :
			GameUITools.ShowMsg("请求无效");
			return;
		case 1 :
			msg = "是否开始 巨龙守卫的试炼？";
			break;
		case 2 :
			msg = "是否开始 守卫的任务？";
			break;
		case 3 :
			msg = "是否开始 挑战巨龙守卫？";
			break;
		case 4 :
			msg = "是否开始 考验能力任务？";
			break;
		case 5 :
			GameUITools.ShowMsg("为剩余挑战次数不够");
			return;
		default :
			GameUITools.ShowMsg("请求失败, 错误代码: " + type);
			return;
		}
		//开启前先将服务器的活着的英雄加入模型
		heroModel.SetAllHeroAlive();
		// The troop panel opens only when a chapter template exists for the received type, and it
		// is passed model.battleType.
		DragonCallChapterTemplate ct = model.GetDragonCallChapterTemplate(type);
		if(ct != null)
		{
			instanceModel.OpenHeroTroopPanel(model.battleType, 0, null);
		}
	}
	
	/// <summary>
	/// Here ret 1 means success, unlike the other replies, where 0 does.
	/// </summary>
	private void ReceiveGuardInfo(sc_16402 sc)
	{
		if(sc.ret == 1)
		{
			model.npcLefTime = sc.left_time;
			model.guardInfo = sc.info;
			model.OpenMainPanel();
		}
		else
		{
			GameUITools.ShowMsg("查询信息失败，错误代码:" + sc.ret);
		}
	}
	
	/// <summary>
	/// viewInfo is stored before the load so the asynchronous callback can read which panel to
	/// open; the view is loaded only the first time.
	/// </summary>
	private void OpenGuardView(IEvent obj)
	{
		if(!CheckTeamLevel())
		{
			return;
		}
		viewInfo = (ViewInfo)obj.eventData;
		if(!guardView)
		{
			ViewUtils.LoadView("GuardView", "GuardViewAtlas", OpenGuardViewResult, false, true);
		}
		else
		{
			OpenGuardViewResult();
		}
	}
	
	private bool CheckTeamLevel()
	{
		if(myUserInfo.teamLevel < GuardConst.OPEN_LEVEL)
		{
			GameUITools.ShowMsg("战队" + GuardConst.OPEN_LEVEL + "级开启");
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// obj is used only when no view exists yet, which is the load-callback path; the direct call
	/// passes null only when guardView is already set.
	/// </summary>
	private void OpenGuardViewResult(GameObject obj = null)
	{
		if(!guardView)
		{
			guardView = obj.AddComponent<GuardView>();
			guardView.parent = GameUITools.ui.gameObject;
			guardView.AddEventListener("eventClose", OnViewClose);
		}
		guardView.Show(true);
		// viewType chooses the panel; any other value just shows the view.
		if(viewInfo.viewType == "guardMainPanel")
		{
			guardView.guardMainPanel.Open();
		}
		else if(viewInfo.viewType == "rankPanel")
		{
			guardView.rankListPanel.Show(true);
		}
	}

	/// <summary>
	/// Clearing guardView makes the next open reload the view after its resources are destroyed
	/// here.
	/// </summary>
	private void OnViewClose(IEvent e)
	{
		guardView.RemoveEventListener("eventClose", OnViewClose);
		guardView = null;
		manager.resourceManager.DestroyUIView("GuardView", "GuardViewAtlas");
	}
	
	#region 发协议
	/// <summary>
	/// Each request below is sent empty; its reply returns through handleSocketMsg under the
	/// matching sc code.
	/// </summary>
	public void QueryGuardNpc()
	{
		cs_16401 cs = new cs_16401();
		manager.socketManager.Send(cmd.cs_16401, cs);
	}
	
	public void QueryGuardInfo()
	{
		cs_16402 cs = new cs_16402();
		manager.socketManager.Send(cmd.cs_16402, cs);
	}
	
	public void QueryBlessInfo()
	{
		cs_16404 cs = new cs_16404();
		manager.socketManager.Send(cmd.cs_16404, cs);
	}
	
	public void QueryGuardRank()
	{
		cs_16408 cs = new cs_16408();
		manager.socketManager.Send(cmd.cs_16408, cs);
	}
	public void SendMatchBattle()
	{
		cs_16403 cs = new cs_16403();
		manager.socketManager.Send(cmd.cs_16403, cs);
	}
	public void SendBuyChallengeTime()
	{
		cs_16405 cs = new cs_16405();
		manager.socketManager.Send(cmd.cs_16405, cs);
	}
	/// <summary>
	/// Copies the hero ids currently selected in the hero model; an empty selection sends a request
	/// with no ids.
	/// </summary>
	public void SendStartBattle()
	{
		cs_16406 cs = new cs_16406();
		List<long> list = heroModel.selectedHeroIds;
		for(int i = 0; i < list.Count; ++i)
		{
			cs.hero_id.Add(list[i]);
		}
		manager.socketManager.Send(cmd.cs_16406, cs);
	}
	#endregion
}
