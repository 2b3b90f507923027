/*
 * Connects the well feature's UI and model events to the server. The constructor registers reply
 * handlers by message id. Model events trigger request sends, and the replies are written into the
 * model, which then dispatches "on_sync". The client holds battle type and level zero-based and
 * the server one-based, so sends add 1 and replies subtract 1. The view is loaded lazily on first
 * open and dropped again when it closes.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Interface.Base;
using Utils;
using pb;
using Battle;
public class TheWellOfEtemityController : BaseSocketHandler, IDisposable, IController, IModelInjection, IManagerInjection 
{

	private TheWellOfEtemityModel model;
	private TheWellOfEtemityView view;
	private HeroModel heroModel;//动态数据model
	private SceneModel sceneModel;
	private InstanceModel instanceModel;
	private BattleModel battleModel;
    private MainViewModel mainViewModel;
    private UserModel userModel;
    private EnergyModel energyModel;

	public TheWellOfEtemityController()
	{
		// Each reply id matches the request id of the same number sent below.
		RegistSocketHandler(11201, OnSync);
		RegistSocketHandler(11202, OnBegin);
		RegistSocketHandler(11204, OnFightResult);
		RegistSocketHandler(11205, OnSyncAll);
	}

	/// <summary>
	/// Each entry's type - 1 indexes three parallel model arrays. Those arrays must cover the
	/// largest type the server sends.
	/// </summary>
	private void OnSyncAll(object proto)
	{
		var respond = proto as sc_11205;
		if (respond == null)
		{
			DebugUtil.LogError("[Well] Get Sync Error!");
			return;
		}
		if (respond.info_list == null)
		{
			DebugUtil.LogError("[Well] Get Sync Error!");
			return;
		}
		foreach (var i in respond.info_list)
		{
			model.isOpenList[i.type - 1] = i.is_open;
			model.nextTime[i.type - 1] = i.next_battle_time;
			model.leftTimes[i.type - 1] = i.times;
		}
		model.DispatchEvent(new CustomEvent("on_sync", null));
	}

	private void OnFightResult (object proto)
	{
		var respond = proto as sc_11204;
		if (respond == null) { return; }
		DebugUtil.Log("respond.result   " + respond.result);
		DebugUtil.Log("respond.type     " + respond.type);
		DebugUtil.Log("respond.level    " + respond.level);
		DebugUtil.Log("respond.evaluate " + respond.evaluate);
		battleModel.battleEvaluate = respond.evaluate;
		// instanceResult is 1 only for result 1. Every other code maps to 0, and the codes listed
		// below also show a message.
		instanceModel.instanceResult = respond.result == 1 ? 1 : 0;
		switch (respond.result)
		{
		case 0:
			GameUITools.ShowMsg("副本校验结果：战斗失败");
			break;
		case 2:
			GameUITools.ShowMsg("副本校验结果：战斗超时");
			break;
		case 3:
			GameUITools.ShowMsg("副本校验结果：战斗对象不存在");
			break;
		case 4:
			GameUITools.ShowMsg("副本校验结果：技能不存在");
			break;
		case 5:
			GameUITools.ShowMsg("副本校验结果：技能伤害错误");
			break;
		case 6:
			GameUITools.ShowMsg("副本校验结果：技能CD错误");
			break;
		case 7:
			GameUITools.ShowMsg("副本校验结果：技能目标错误");
			break;
		case 8:
			GameUITools.ShowMsg("副本校验结果：数据包错误过多");
			break;
		}
	}

	private void OnBegin (object proto)
	{
		var respond = proto as sc_11202;
		if (respond == null) { return; }
		// Indexed by the return code. Code 1 means entry is allowed and is the only code that
		// continues.
		var returnList = new string[]
		{
			"失败", "可以进入", "等级不足", "阵容不合法", "体力不足", "每日次数达上限", "时间CD", "今天没有开启"
		};

		if (respond.@return != 1)
		{
			// Codes past the table show a generic message that includes the raw code.
			if (respond.@return >= returnList.Length)
			{
				GameUITools.ShowMsg(string.Format("未知的错误信息：[ff0000]{0}[-]", respond.@return));
				return;
			}
			GameUITools.ShowMsg(returnList[(int)respond.@return]);
			// Code 4, the table's insufficient-stamina entry, also opens the energy purchase
			// panel.
			if (respond.@return == 4)
			{
				energyModel.OpenBuyPanel();
			}
			return;
		}
			
		// On success, closes the selection UI, stores drop awards and the server's one-based type
		// and level, then loads the matching template's monster groups and map.
		view.Close();
        mainViewModel.isOpen = false;
		battleModel.modelType = 5;
		instanceModel.commonAward = respond.common_award;
		instanceModel.bossAward = respond.boss_award;
		instanceModel.DispatchEvent(new CustomEvent("updateDropAward", null));
		model.nowBattleType = respond.type;
		model.nowBattleLevel = respond.level;

		// The key is "type_level" built from the server values. For example, type 2 and level 3
		// give "2_3".
		TheWellTemplate target = model.TemplateMap[model.nowBattleType + "_" + model.nowBattleLevel] as TheWellTemplate;
		instanceModel.monster_group_list = target.monster_group_list;
		instanceModel.currentInstanceId = target.map_id;

		DebugUtil.Log("Enter TheWell : " + model.nowBattleType + "_" + model.nowBattleLevel);
	}

	private void OnSync(object proto)
	{
		var respond = proto as sc_11201;
		if (respond == null) {return;}
		model.nextTime [respond.type - 1] = respond.next_battle_time;
		model.leftTimes [respond.type - 1] = respond.times;
		model.DispatchEvent (new CustomEvent ("on_sync", null));
	}

	public void RequstSync (Interface.Base.IEvent obj)
	{
		// eventData must be a boxed zero-based type index.
		var type = (int)obj.eventData;
		var r = new cs_11201 ()
		{
			type = type + 1
		};
		manager.socketManager.Send (11201, r);
	}

	public void RequestBegin (Interface.Base.IEvent obj)
	{
		// The chosen type and level are zero-based in the model and sent one-based. The hero list
		// holds the template ids of the current battle heroes.
		var r = new cs_11202 ()
		{
			type = model.chooseType + 1,
			level = model.chooseLevel + 1,
		};
		var heros = heroModel.GetBattleHeroInfoList();
		foreach (var h in heros)
		{
			r.hero_list.Add(h.heroTemplate.template_id);
		}

		manager.socketManager.Send (11202, r);

	}

	public void RequestReportFight(Interface.Base.IEvent obj)
	{
		// The fight report arrives already built in the event data, and this method only forwards
		// it.
		var report = obj.eventData as cs_11204;

		if (report == null)
		{
			DebugUtil.LogWarning("[ TWOE ] RequestReportFight Failed");
			return;
		}

		manager.socketManager.Send(11204, report);
	}

	private void RequestSyncAll(IEvent obj)
	{
		manager.socketManager.Send(11205, new cs_11205());
	}

	public override void Dispose()
	{
		// Removes the six listeners added in InjectModel, using the same event names.
		model.RemoveEventListener("request_sync_all", RequestSyncAll);
		model.RemoveEventListener ("open_enter",OpenEnter);
		model.RemoveEventListener("eventOpenView", OpenView);
		model.RemoveEventListener ("request_begin", RequestBegin);
		model.RemoveEventListener ("request_sync", RequstSync);
		model.RemoveEventListener ("close_view", CloseView);
	}

	public override void OnInjectManager()
	{
		InitSettings();
	}


	/// <summary>
	/// Subscribes the request and view handlers to model events. model is used from here on, so
	/// this must run before those events fire.
	/// </summary>
	public void InjectModel(Interface.Base.IModel modelI)
	{
		model = modelI as TheWellOfEtemityModel;
		model.AddEventListener("request_sync", RequstSync);
		model.AddEventListener("request_begin", RequestBegin);
		model.AddEventListener("close_view", CloseView);
        model.AddEventListener("eventOpenView", OpenView);
		model.AddEventListener("open_enter", OpenEnter);
		model.AddEventListener("request_sync_all", RequestSyncAll);
	}

	private void OpenEnter(IEvent obj)
	{
		var index = (int)obj.eventData;
		if (view != null)
		{
			view.OpenEnter(index); 
		}
	}

	private void InitSettings()
	{
		// Exposes every well template and the template manager through the model, keyed as the
		// lookup in OnBegin expects.
		Dictionary<string, object> temMap = manager.templateManager.GetTemplateMap<TheWellTemplate>();

        model.TemplateMap = temMap;

		model.templateManager = manager.templateManager;
	}

    private void OpenView(IEvent obj)
	{
        // Opening is refused below the team level set in TheWellOfEtemityConst.
        if (userModel.myUserInfo.teamLevel < TheWellOfEtemityConst.OPEN_LEVEL)
        {
            GameUITools.ShowMsg("你的等级不足，无法进入");
            return;
        }

        if (view == null)
		{
			// The first open sends a full sync through the model event that RequestSyncAll
			// handles, then loads the view asynchronously with SetView as the callback.
			model.DispatchEvent (new CustomEvent ("request_sync_all", null));
			ViewUtils.LoadView("TheWellOfEtemityView", "TheWellOfEtemityViewAtlas", SetView, false, true);
		} else
		{
			view.Show (true);
		}
	}

	private void CloseView(IEvent obj)
	{
		if (view != null)
		{
			view.Close (); 
		}
	}

	/// <summary>
	/// A null load result leaves view unset, so the next OpenView tries the load again.
	/// </summary>
	private void SetView(GameObject obj)
	{
		if (obj == null)
		{
			DebugUtil.LogError("Open TheWellOfEtemityView Failed");
			return;
		}
		view = obj.AddComponent<TheWellOfEtemityView>();
		view.AddEventListener("eventClose", OnViewClose);
		view.Show(true);
    }

    /// <summary>
    /// Clearing view makes the next OpenView reload it and sync again.
    /// </summary>
    private void OnViewClose(IEvent e)
	{
		view.RemoveEventListener("eventClose", OnViewClose);
		view = null;
		manager.resourceManager.DestroyUIView("TheWellOfEtemityView", "TheWellOfEtemityAtlas");
	}

    /// <summary>
    /// Positions must follow the order returned by OtherModelId: scene, hero, instance, battle,
    /// mainview, user, energy.
    /// </summary>
    public void InjectOtherModels(List<IModel> modelsI)
    {
        sceneModel = modelsI[0] as SceneModel;
        heroModel = modelsI[1] as HeroModel;
		instanceModel = modelsI [2] as InstanceModel;
		battleModel = modelsI [3] as BattleModel;
        mainViewModel = modelsI[4] as MainViewModel;
        userModel = modelsI[5] as UserModel;
        energyModel = modelsI[6] as EnergyModel;
    }

    public int ModelId
    {
        get
        {
			return (int)EnumModel.Id.the_well_of_etemity;
        }
    }

	public int[] OtherModelId
	{
		get
		{
			return new int[]
			{
				(int)EnumModel.Id.scene,
				(int)EnumModel.Id.hero,
				(int)EnumModel.Id.instance,
				(int)EnumModel.Id.battle,
                (int)EnumModel.Id.mainview,
                (int)EnumModel.Id.user,
                (int)EnumModel.Id.energy, //EnergyModel
			};
		}
	}
}
