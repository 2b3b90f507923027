/*
 * Connects the battle model to the BattleMain runtime and two battle views. InjectModel subscribes
 * to battle model events, InjectOtherModels takes the instance, scene and sound models by list
 * position, and InjectManager pushes templates into battleModel, so InjectModel must run before
 * InjectManager. On each scene-ready event it either tears down battle resources in a peace scene
 * or fills the HUD pools once, then builds BattleMain the first time. State, radio and speed
 * events then drive BattleMain's ticking, play/pause and speed, while view events load each view
 * prefab on first use and show panels from battleModel.viewInfo.
 */
using System;
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;
using Utils;
using Battle;

public partial class BattleController : IDisposable, IController, IModelInjection, IManagerInjection
{
	Manager manager;

	BattleModel battleModel;
	InstanceModel instanceModel;
	/// <summary>
	/// Built lazily in OnSceneReady; StateChangeHandler and RadioStateChangeHandler use it without
	/// a null check, so the battle state should only change to IN after a ready scene has arrived.
	/// </summary>
	BattleMain battleMain;
	BattleView battleMainView;    // 上面那份view
	BattleView battleView;   // 下面那份view
	SceneModel sceneModel;
	SoundModel soundModel;
	/// <summary>
	/// Keeps the HUD preload to once per stretch of battle scenes; a peace scene resets it after
	/// destroying those resources.
	/// </summary>
	bool isPreload = false;

	public BattleController ()
	{
	}

	void AddSelfModelEvent ()
	{
		battleModel.AddEventListener("state_change", StateChangeHandler);
		battleModel.AddEventListener(BattleModel.EVENT_OPEN_BATTLEMAIN_VIEW, OpenMainView);
		battleModel.AddEventListener("eventOpenView", OpenView);
		battleModel.AddEventListener("force_end_battle", ForceEndBattleHandler);
		battleModel.AddEventListener("radio_state_change", RadioStateChangeHandler);
		battleModel.AddEventListener("speed_change", SpeedChangeHandler);
	}

	void DelSelfModelEvent ()
	{
		battleModel.RemoveEventListener("state_change", StateChangeHandler);
		battleModel.RemoveEventListener("force_end_battle", ForceEndBattleHandler);
		battleModel.RemoveEventListener("radio_state_change", RadioStateChangeHandler);
		battleModel.RemoveEventListener("speed_change", SpeedChangeHandler);
	}

	void AddOtherModelsEvent ()
	{
		instanceModel.AddEventListener("eventInstanceResult", InstanceResultHandler);
		sceneModel.AddEventListener("eventSceneReadyChange", OnSceneReady);
	}

	/// <summary>
	/// Does nothing while sceneReady is false.
	/// </summary>
	void OnSceneReady (IEvent obj)
	{
		if (sceneModel.sceneReady) {
			// The fonts, atlases and views destroyed here are the ones loaded by the preload below
			// and by OpenView/OpenMainView, so these name lists must stay in step with those
			// loads.
			if (InPeaceScene()) {
				// 战斗相关的必需立刻销毁
				BattlePool.inst.ClearHUDSpriteEntry();
				BattlePool.inst.ClearHUDTextEntry();
				// Nulling the references makes the next OpenView/OpenMainView load the prefab
				// again.
				if (battleView != null) {
					battleView.Show(false);
					battleView = null;
				}
				if (battleMainView != null) {
					battleMainView.Show(false);
					battleMainView = null;
				}
				manager.resourceManager.DestoryFont("gray_num|green_num|orange_num|purple_num|yellow_num");
				manager.resourceManager.DestroyUIAtlas("BattleDamageAtlas|BattleStopViewAtlas|BattleViewAtlas0|BattleViewAtlas1|BattleViewAtlas2");
				manager.resourceManager.DestroyUIView("BattleMainView", "BattleMainViewAtlas");
				manager.resourceManager.DestroyUIView("BattleView");
				manager.resourceManager.DestroySounds(new List<int>(){72001,
																	  73009,
																	  73012,
																	  73002,
																	  73017});
				isPreload = false;
			}else if (!isPreload) {// 战斗特效资源预载入
				isPreload = true;
				// Nine sprite names with five entries each give 45 pooled sprite entries; the five
				// fonts below get ten text entries each, 50 in all.
				string[] hudSpriteNames = new string[]{ "panel_baojdb", "word_baoj", 	"word_jisjl", 		"word_jnsh", 
														"word_miss", 	"word_mofmy", 	"word_nuq", 	"word_weimz", 	"word_wulmy"
													  };
			
				string[] fnames = new string[]{ "gray_num", "green_num", "orange_num", "purple_num", "yellow_num"};
				ViewUtils.LoadAtlas("BattleDamageAtlas", (atlas)=>{
					foreach (var spriteName in hudSpriteNames) {
						for (int i = 0; i < 5; i++) {
							BattlePool.inst.ReturnHUDSpriteEntry(HUDSpriteEntry.Create(atlas, spriteName));
						}
					}
					foreach (var fname in fnames) {
						// Fonts are loaded only inside the atlas callback, because each font is
						// pointed at the damage atlas before its text entries are pooled.
						ViewUtils.LoadFont(fname,(UIFont font)=>{
							font.atlas = atlas;
							for (int i = 0; i < 10; i++) {
								BattlePool.inst.ReturnHUDTextEntry(HUDTextEntry.Create(font));
							}
						});
					}
				});
			}

			// A peace scene does not clear battleMain, so it and the PerfomanceCheck run happen
			// once per controller.
			if (battleMain == null) {
				battleMain = new BattleMain();
				battleMain.ConfigManager(manager);
				battleMain.ConfigModel(battleModel, soundModel);
				PerfomanceCheck();
			}
		}
	}

	bool InPeaceScene()
	{
		// Only these two scene ids count as peace scenes; every other id is treated as a battle
		// scene.
		return sceneModel != null && (sceneModel.sceneId == 45001 || sceneModel.sceneId == 45004);
	}

	void DelOtherModelsEvent ()
	{

	}

	/// <summary>
	/// Result 1 opens the win panel, 0 or 2 hide the main panel and open the lose panel, and any
	/// other value does nothing.
	/// </summary>
	void InstanceResultHandler (IEvent obj)
	{
		if (instanceModel.instanceResult == 1) {
			battleModel.OpenWinPanel();
		}

		if (instanceModel.instanceResult == 0 ||
			instanceModel.instanceResult == 2) {
			battleModel.OpenMainPanel(false);
			battleModel.OpenLosePanel();
		}
	}

	void StateChangeHandler (IEvent e)
	{
		switch (battleModel.battleState)
		{
			// Setup comes before ticking is registered; speed is applied through
			// SpeedChangeHandler, which works here because the state is already IN.
			case BattleState.IN:
				battleMain.Setup();
				manager.tickManager.AddTick(battleMain);
				battleModel.battleRadioState = BattleRadioState.PLAY;
				SpeedChangeHandler(null);
				PreparePlay();
				break;
			case BattleState.OUT:
				// Stopping the tick freezes BattleMain; the camera offset is reset.
				manager.tickManager.RemoveTick(battleMain);
				CameraHelper.inst.offset = Vector3.zero;
				break;
		}
	}

	void PreparePlay()
	{
		var group1 = battleModel.battleInfo.GetTeamInfo(1);
		var group2 = battleModel.battleInfo.GetTeamInfo(2);
		CameraHelper.inst.DoBeginBattleAction(group1, group2, battleModel.battleInfo.battleCenter);
	}

	void RadioStateChangeHandler (IEvent e)
	{
		// Radio and speed changes outside the IN state are dropped; the speed is applied again
		// when the state next becomes IN.
		if (battleModel.battleState == BattleState.IN)
		{
			switch (battleModel.battleRadioState)
			{
				case BattleRadioState.PLAY:
				battleMain.Play();
				break;

				case BattleRadioState.PAUSE:
				battleMain.Pause();
				break;
			}
		}
	}

	void SpeedChangeHandler (IEvent e)
	{
		if (battleModel.battleState == BattleState.IN)
		{
			battleMain.speed = battleModel.battleSpeed;
		}
	}

	void ForceEndBattleHandler (IEvent e)
	{
		if (battleModel.battleState == BattleState.IN && battleMain != null)
		{
			battleMain.ForceQuit();
		}
	}

	// 右上角的战斗界面
	void OpenMainView (IEvent obj)
	{
		// Unity's bool test on a component is false for a null reference and for a destroyed
		// component, so either case loads the prefab again.
		if (!battleMainView) {
			ViewUtils.LoadView("BattleMainView", "BattleMainViewAtlas", OpenMainViewResult, false, false);
		} else {
			OpenMainViewResult();
		}
	}

	/// <summary>
	/// The GameObject is only needed on first load; when the view already exists the method is
	/// called without it.
	/// </summary>
	void OpenMainViewResult (GameObject obj = null)
	{
		if (!battleMainView) {
			battleMainView = obj.AddComponent<BattleView>();
			battleMainView.Show(true);
		}
		ViewInfo viewInfo = battleModel.viewInfo;
		// Only "mainPanel" is handled on this view; other view types are ignored here.
		switch (viewInfo.viewType)
		{
			case "mainPanel":
			battleMainView.battleMainPanel.Show(viewInfo.isShow);
			break;
		}
	}

	// 下面的主界面
	void OpenView (IEvent obj)
	{
		if (!battleView) {
			ViewUtils.LoadView("BattleView", "BattleViewAtlas0|BattleViewAtlas1|BattleViewAtlas2", OpenViewResult, false, true);
		} else {
			OpenViewResult();
		}
	}

	void OpenViewResult (GameObject obj = null)
	{
		if (!battleView) {
			battleView = obj.AddComponent<BattleView>();
			battleView.Show(true);
		}
		ViewInfo viewInfo = battleModel.viewInfo;
		// Only the stop panel uses isShow; the boss, win and lose panels are always shown.
		switch (viewInfo.viewType)
		{
			case "stopPanel":
			battleView.battleStopPanel.Show(viewInfo.isShow);
			break;

			case "bossPanel":
			battleView.battleBossPanel.Show();
			break;

			case "winPanel":
			battleView.battleWinPanel.Show();
			break;

			case "losePanel":
			battleView.battleLosePanel.Show();
			break;
		}
	}

	/// <summary>
	/// A model that is not a BattleModel casts to null, and the listener registration then throws a
	/// NullReferenceException.
	/// </summary>
	public void InjectModel (IModel modelI)
	{
		battleModel = modelI as BattleModel;
		AddSelfModelEvent();
	}

	/// <summary>
	/// The list must be ordered as OtherModelId returns it: instance, scene, sound.
	/// </summary>
	public void InjectOtherModels (List<IModel> modelsI)
	{
		instanceModel = modelsI[0] as InstanceModel;
		sceneModel = modelsI[1] as SceneModel;
		soundModel = modelsI[2] as SoundModel;
		AddOtherModelsEvent();
	}

	public int ModelId
	{
		get
		{
			return (int)EnumModel.Id.battle;
		}
	}

	public int[] OtherModelId
	{
		get
		{
			// A new array is built on each read.
			return new int[]{(int)EnumModel.Id.instance, (int)EnumModel.Id.scene, (int)EnumModel.Id.sound};
		}
	}

	/// <summary>
	/// Only the battle model listeners are removed; battleMain, the views and the other model
	/// references stay set.
	/// </summary>
	public void Dispose ()
	{
		DelSelfModelEvent();
		DelOtherModelsEvent();
		battleModel = null;
		manager = null;
	}

	public void InjectManager (IManager managerI)
	{
		manager = managerI as Manager;
		// The pools are set up here, before OnSceneReady can fill them.
		BattlePool.inst.SetUp();
		TemplateProxy.Config(manager.templateManager);
		battleModel.templateManager = manager.templateManager;
		List<BattleDamageTemplate> templates = manager.templateManager.GetTemplateList<BattleDamageTemplate>();
		battleModel.ConfigDamageTemplates(templates);
		battleModel.monsterGroupTemplateDic = manager.templateManager.GetTemplateMap<MonsterGroupTemplate>();
		battleModel.monsterTemplateDic = manager.templateManager.GetTemplateMap<MonsterTemplate>();

		BattleMainPanel.resourceManager = manager.resourceManager;
	}

	/// <summary>
	/// Ten placeholder heroes, five per side in a PVP BattleInfo, are added to battleMain; it plays
	/// once, each member is removed, and it stops before the placeholder GameObjects are destroyed.
	/// </summary>
	void PerfomanceCheck()
	{
		List<HeroInfo> memberArray1 = new List<HeroInfo>();
		List<HeroInfo> memberArray2 = new List<HeroInfo>();
		List<GameObject> fakeModels = new List<GameObject>();
		// The value is larger than int.MaxValue, so it must be a long; the first hero gets
		// 7777777778 after the increment.
		long heroId = 7777777777;
		for (int i = 0; i < 10; i++) {
			heroId++;
			var fakeHeroTemplate = new HeroTemplate();
			fakeHeroTemplate.action_sequence = "[{1,1,0,2,3}]";
			var fakeHero = new HeroInfo(heroId, fakeHeroTemplate, 0L);
			fakeHero.id = heroId;
			fakeHero.battleAttribute = new BattleAttribute(fakeHero.category);
			var fakeModel = new GameObject();
			fakeModel.name = heroId.ToString();
			fakeModel.AddComponent<Animator>();
			fakeModel.AddComponent<Rigidbody>();
			fakeModel.AddComponent<CapsuleCollider>();
			fakeModels.Add(fakeModel);
			// Indices 0 to 4 go to team 1 and 5 to 9 go to team 2.
			if (i<5) {
				memberArray1.Add(fakeHero);
			} else {
				memberArray2.Add(fakeHero);
			}
		}
		var battleInfo = new BattleInfo(BattleType.PVP, memberArray1.ToArray(), memberArray2.ToArray());
		battleInfo.Setup();
		List<MemberInfo> memberList = battleInfo.ParseToList();
		foreach (var member in memberList) {
			battleMain.PupleAddMember(member);
		}
		battleMain.Play();
		foreach (var member in memberList) {
			battleMain.PupleDelMember(member);
		}
		battleMain.Stop();

		DestroyHelper.Destroy(fakeModels.ToArray());
	}
}
