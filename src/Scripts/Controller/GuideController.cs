/*
 * Drives the tutorial guide flow: it listens to guide, scene, hero and battle events, decides
 * which guide template may show, and opens the matching panel of a lazily loaded GuideView. Guide
 * progress lives in the GuideManager singleton; it is fetched from the server with message 10016,
 * which sets queryFlag, and pushed back with 10017 whenever a guide group completes. Eligibility
 * runs through CheckStateAndCondition: the predecessor guide or group must be done, the state must
 * be valid or the guide repeatable, and every condition string on the template must hold. The
 * models must be injected before InjectManager, because it registers listeners that dereference
 * them.
 */
using System.Collections.Generic;
using Battle;
using Interface.Base;
using pb;
using UnityEngine;
public class GuideController : System.IDisposable, IController, ISocketHandler, IModelInjection, IManagerInjection
{
	/// <summary>
	/// Guide model injected through InjectModel; supplies templates, events and guide display
	/// calls.
	/// </summary>
	private GuideModel model;

	private UserModel userModel;

	private SceneModel sceneModel;

	private BattleModel battleModel;

	private HeroModel heroModel;

	private BagModel bagModel;

	private ChatModel chatModel;

	private InstanceModel instanceModel;

	private TaskModel taskModel;

	private BattleArmyModel battleArmyModel;

	private StoryModel storyModel;

	private MainViewModel mainViewModel;

	private Manager manager;

	private GuideView guideView;

	private CastleModel castleModel;

	/// <summary>
	/// Pending non-mask view request saved by OpenGuideView and consumed and cleared by
	/// OpenGuideViewResult.
	/// </summary>
	private ViewInfo viewInfo;

	/// <summary>
	/// Pending "guideMaskPanel" request, kept apart from viewInfo so one of each can be applied in
	/// a single OpenGuideViewResult pass.
	/// </summary>
	private ViewInfo maskViewInfo;

	/// <summary>
	/// Cache behind SKILL_GUIDE_IDS; null until first read.
	/// </summary>
	private List<int> _SKILL_GUIDE_IDS;

	private List<int> _DEMO_SKILL_GUIDE_IDS;

	/// <summary>
	/// False until the first group-state reply arrives; CheckGuideStateByPanel ignores requests
	/// until then, so guides are never judged against empty progress.
	/// </summary>
	private bool queryFlag;

	/// <summary>
	/// Records whether OnShowGuideView hid an active GuideView, so a later show request only
	/// reactivates a view that it hid itself.
	/// </summary>
	private bool guideViewShowing;

	public int ModelId
	{
		get
		{
			return (int)EnumModel.Id.guide;
		}
	}

	/// <summary>
	/// True only while the GuideView and its description panel both exist and both report showing;
	/// skill-ready handlers use it to avoid stacking a second guide.
	/// </summary>
	public bool isGuiding
	{
		get
		{
			return this.guideView != null && this.guideView.guideDescPanel != null && this.guideView.isShowing && this.guideView.guideDescPanel.isShowing;
		}
	}

	private int teamLevel
	{
		get
		{
			return (int)this.userModel.myUserInfo.teamLevel;
		}
	}

	public void InjectModel(IModel modelI)
	{
		this.model = (modelI as GuideModel);
	}

	/// <summary>
	/// Template ids for the "CastDemoSpell" panel, fetched from the model on first read and cached;
	/// if the model returns null, the lookup repeats on every read.
	/// </summary>
	private List<int> DEMO_SKILL_GUIDE_IDS
	{
		get
		{
			if (this._DEMO_SKILL_GUIDE_IDS == null)
			{
				this._DEMO_SKILL_GUIDE_IDS = this.model.GetTemplateIdListByPanel("CastDemoSpell");
			}
			return this._DEMO_SKILL_GUIDE_IDS;
		}
	}

	private List<int> SKILL_GUIDE_IDS
	{
		get
		{
			if (this._SKILL_GUIDE_IDS == null)
			{
				this._SKILL_GUIDE_IDS = this.model.GetTemplateIdListByPanel("CastSpell");
			}
			return this._SKILL_GUIDE_IDS;
		}
	}

	/// <summary>
	/// Called from InjectManager, so sceneModel, heroModel and battleModel must already be set or
	/// these calls throw.
	/// </summary>
	public void AddGlobalListener()
	{
		this.model.AddEventListener(GuideModel.EVENT_OPEN_GUIDE_VIEW, new System.Action<Interface.Base.IEvent>(this.OpenGuideView));
		this.model.AddEventListener(GuideModel.EVENT_SET_GUIDE_COMPLETE, new System.Action<Interface.Base.IEvent>(this.OnSetGuideComplete));
		this.model.AddEventListener(GuideModel.EVENT_QUERY_GROUP_STATE, new System.Action<Interface.Base.IEvent>(this.QueryGroupState));
		this.model.AddEventListener(GuideModel.EVENT_TOP_GUIDE, new System.Action<Interface.Base.IEvent>(this.OnTopGuide));
		this.model.AddEventListener(GuideModel.EVENT_GUIDE_STEP_COMPLETE, new System.Action<Interface.Base.IEvent>(this.OnGuideStepComplete));
		this.model.AddEventListener(GuideModel.EVENT_CHECK_CLOSE_GUIDE, new System.Action<Interface.Base.IEvent>(this.OnCheckCloseGuide));
		this.model.AddEventListener(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, new System.Action<Interface.Base.IEvent>(this.CheckGuideStateByPanel));
		this.model.AddEventListener(GuideModel.EVENT_CLOSE_COMPLETE_GUIDE, new System.Action<Interface.Base.IEvent>(this.CheckCloseCompleteGuide));
		this.model.AddEventListener(GuideModel.EVENT_TEST_CLEAR_GUIDE, new System.Action<Interface.Base.IEvent>(this.OnTestClearGuide));
		this.sceneModel.AddEventListener("eventSceneIdChange", new System.Action<Interface.Base.IEvent>(this.OnSceneIdChange));
		this.sceneModel.AddEventListener("eventSceneReadyChange", new System.Action<Interface.Base.IEvent>(this.OnSceneReady));
		this.heroModel.AddEventListener("eventSkillReady", new System.Action<Interface.Base.IEvent>(this.OnSkillReady));
		this.heroModel.AddEventListener("eventDemoSkillReady", new System.Action<Interface.Base.IEvent>(this.OnDemoSkillReady));
		this.battleModel.AddEventListener("state_change", new System.Action<Interface.Base.IEvent>(this.OnBattleStateChange));
		this.model.AddEventListener(GuideModel.EVENT_CLOSE_UI, new System.Action<Interface.Base.IEvent>(this.OnCloseUi));
		this.model.AddEventListener(GuideModel.EVENT_CLOSE_MASK, new System.Action<Interface.Base.IEvent>(this.OnCloseMask));
		this.model.AddEventListener(GuideModel.EVENT_SHOW_GUIDE_VIEW, new System.Action<Interface.Base.IEvent>(this.OnShowGuideView));
	}

	public void RemoveGlobalListener()
	{
		this.model.RemoveEventListener(GuideModel.EVENT_OPEN_GUIDE_VIEW, new System.Action<Interface.Base.IEvent>(this.OpenGuideView));
		this.model.RemoveEventListener(GuideModel.EVENT_SET_GUIDE_COMPLETE, new System.Action<Interface.Base.IEvent>(this.OnSetGuideComplete));
		this.model.RemoveEventListener(GuideModel.EVENT_QUERY_GROUP_STATE, new System.Action<Interface.Base.IEvent>(this.QueryGroupState));
		this.model.RemoveEventListener(GuideModel.EVENT_GUIDE_STEP_COMPLETE, new System.Action<Interface.Base.IEvent>(this.OnGuideStepComplete));
		this.model.RemoveEventListener(GuideModel.EVENT_CHECK_CLOSE_GUIDE, new System.Action<Interface.Base.IEvent>(this.OnCheckCloseGuide));
		this.model.RemoveEventListener(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, new System.Action<Interface.Base.IEvent>(this.CheckGuideStateByPanel));
		this.model.RemoveEventListener(GuideModel.EVENT_CLOSE_COMPLETE_GUIDE, new System.Action<Interface.Base.IEvent>(this.CheckCloseCompleteGuide));
		this.model.RemoveEventListener(GuideModel.EVENT_TEST_CLEAR_GUIDE, new System.Action<Interface.Base.IEvent>(this.OnTestClearGuide));
		this.sceneModel.RemoveEventListener("eventSceneIdChange", new System.Action<Interface.Base.IEvent>(this.OnSceneIdChange));
		this.sceneModel.RemoveEventListener("eventSceneReadyChange", new System.Action<Interface.Base.IEvent>(this.OnSceneReady));
		this.heroModel.RemoveEventListener("eventSkillReady", new System.Action<Interface.Base.IEvent>(this.OnSkillReady));
		this.heroModel.RemoveEventListener("eventDemoSkillReady", new System.Action<Interface.Base.IEvent>(this.OnDemoSkillReady));
		this.battleModel.RemoveEventListener("state_change", new System.Action<Interface.Base.IEvent>(this.OnBattleStateChange));
		this.model.RemoveEventListener(GuideModel.EVENT_CLOSE_UI, new System.Action<Interface.Base.IEvent>(this.OnCloseUi));
		this.model.RemoveEventListener(GuideModel.EVENT_CLOSE_MASK, new System.Action<Interface.Base.IEvent>(this.OnCloseMask));
		this.model.RemoveEventListener(GuideModel.EVENT_SHOW_GUIDE_VIEW, new System.Action<Interface.Base.IEvent>(this.OnShowGuideView));
	}

	/// <summary>
	/// The event data is a bool. False hides the view and remembers whether it was active. True
	/// reactivates it only if that earlier hide happened. For example, a view that was already
	/// inactive at hide time stays hidden after show.
	/// </summary>
	private void OnShowGuideView(Interface.Base.IEvent obj)
	{
		if (this.guideView == null)
		{
			return;
		}
		bool flag = (bool)obj.eventData;
		if (flag)
		{
			if (this.guideViewShowing)
			{
				this.guideView.gameObject.SetActive(true);
				this.guideViewShowing = false;
			}
		}
		else
		{
			// activeInHierarchy is read before deactivating, so the flag reflects the state before
			// this handler changed it.
			this.guideViewShowing = this.guideView.gameObject.activeInHierarchy;
			if (this.guideViewShowing)
			{
				this.guideView.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// The guide scene camera is turned off even when no mask panel is open.
	/// </summary>
	private void OnCloseMask(Interface.Base.IEvent obj)
	{
		this.model.EnableGuideSceneCamera(false);
		if (this.guideView != null && this.guideView.isShowing)
		{
			if (this.guideView.guideMaskPanel != null && this.guideView.guideMaskPanel.isShowing)
			{
				this.guideView.guideMaskPanel.CheckCloseGuide();
				this.maskViewInfo = null;
			}
		}
	}

	/// <summary>
	/// The cover panel is raised first and the description panel second, so the description ends up
	/// above its own cover.
	/// </summary>
	private void OnTopGuide(Interface.Base.IEvent obj)
	{
		if (this.guideView != null && this.guideView.guideDescPanel != null && this.guideView.isShowing && this.guideView.guideDescPanel.isShowing)
		{
			if (this.guideView.guideDescPanel.isShowCoverPanel)
			{
				GameUITools.ToTop(this.guideView.parent.gameObject, this.guideView.guideDescPanel.coverPanel.gameObject, false);
			}
			GameUITools.ToTop(this.guideView.parent.gameObject, this.guideView.guideDescPanel.gameObject, false);
		}
	}

	/// <summary>
	/// Runs only in scene 45001. It clears popups under both the ui and nobattle roots, then marks
	/// the main view as open.
	/// </summary>
	private void OnCloseUi(Interface.Base.IEvent obj)
	{
		if (this.sceneModel != null && this.sceneModel.sceneId == 45001)
		{
			this.CloseUi(GameUITools.ui.gameObject, true);
			this.CloseUi(GameUITools.nobattle.gameObject, true);
			this.mainViewModel.isOpen = true;
		}
	}

	/// <summary>
	/// Walks the active children of parentGo. A child with a showing PopContainer, not in the
	/// excluded name list and not the guide view, is handled in one of three ways: "InstanceView"
	/// closes through instanceModel, the top-level call recurses one level down with closeChildren
	/// false, and that nested call hides its own popups with Show(false). For example, CloseUi(ui,
	/// true) finding a showing child "BagView" calls CloseUi(BagView, false), which hides BagView's
	/// showing popup children.
	/// </summary>
	private void CloseUi(GameObject parentGo, bool closeChildren = true)
	{
		if (parentGo == null || !parentGo.activeInHierarchy)
		{
			return;
		}
		// childCount is read once; hiding a child with Show(false) does not remove it, so indexes
		// stay valid.
		int childCount = parentGo.transform.childCount;
		if (childCount > 0)
		{
			for (int i = 0; i < childCount; i++)
			{
				Transform child = parentGo.transform.GetChild(i);
				GameObject gameObject = child.gameObject;
				if (gameObject.activeInHierarchy && !(gameObject.name == "MainView") && !(gameObject.name == "GuideView") && !(gameObject.name == "HeroNew") && !(gameObject.name == "LoadingView") && !(gameObject.name == "CommonView") && !(gameObject.name == "BattleMainView"))
				{
					PopContainer component = gameObject.GetComponent<PopContainer>();
					if (!(component == null) && component.isShowing && !(component == this.guideView))
					{
						if (gameObject.name == "InstanceView")
						{
							this.instanceModel.CloseView();
						}
						else if (closeChildren)
						{
							this.CloseUi(component.gameObject, false);
						}
						else
						{
							component.Show(false);
						}
					}
				}
			}
		}
		// Runs at the end of every call that passes the initial check, including each nested call,
		// whether or not anything was closed.
		Camera.main.cullingMask = -257;
	}

	/// <summary>
	/// Only leaving battle triggers anything; entering battle is deliberately a no-op case.
	/// </summary>
	private void OnBattleStateChange(Interface.Base.IEvent obj)
	{
		switch (this.battleModel.battleState)
		{
		case BattleState.IN:
			break;
		case BattleState.OUT:
			this.CheckCloseGuide();
			break;
		}
	}

	/// <summary>
	/// Wipes guide progress locally, in the per-user PlayerPrefs key, and on the server. The server
	/// wipe works by sending the now-empty group string through SendGroupState.
	/// </summary>
	private void OnTestClearGuide(Interface.Base.IEvent obj)
	{
		Battle.Singleton<GuideManager>.inst.SetGuideGroupByString(string.Empty);
		Battle.Singleton<GuideManager>.inst.ClearGuideStateDict();
		PlayerPrefs.SetString("PLAYER_PREFS_PLAYER_GUIDE" + this.userId, string.Empty);
		this.SendGroupState();
	}

	/// <summary>
	/// The event data is a guide template id. The guide is marked done; if it is the last in its
	/// chain (next_id 0), its whole group is completed and reported before the guide view closes.
	/// </summary>
	private void CheckCloseCompleteGuide(Interface.Base.IEvent obj)
	{
		if (!GuideModel.canBeGuided)
		{
			return;
		}
		int num = (int)obj.eventData;
		GuideTemplate guideTemplate = this.model.GetGuideTemplate(num);
		Battle.Singleton<GuideManager>.inst.UpdateGuideState(guideTemplate.template_id, true);
		if (guideTemplate.next_id == 0)
		{
			this.UpdateGroupState(guideTemplate.group);
		}
		this.CloseGuide();
	}

	private void CloseGuide()
	{
		if (this.guideView != null)
		{
			this.guideView.CheckCloseGuide();
		}
	}

	/// <summary>
	/// Skips the request when userId is 0. The reply arrives through handleSocketMsg and goes to
	/// ReceiveGroupState.
	/// </summary>
	private void QueryGroupState(Interface.Base.IEvent obj = null)
	{
		if (this.userId == 0L)
		{
			return;
		}
		cs_10016 proto = new cs_10016();
		this.manager.socketManager.Send(10016, proto);
	}

	private void SendCompleteGroupLog(int groupId)
	{
		cs_10018 proto = new cs_10018
		{
			group_id = groupId
		};
		this.manager.socketManager.Send(10018, proto);
	}

	/// <summary>
	/// Same completion bookkeeping as CheckCloseCompleteGuide, but it tolerates unknown ids and
	/// leaves the guide view open.
	/// </summary>
	private void OnSetGuideComplete(Interface.Base.IEvent obj)
	{
		int num = (int)obj.eventData;
		GuideTemplate guideTemplate = this.model.GetGuideTemplate(num);
		if (guideTemplate != null)
		{
			Battle.Singleton<GuideManager>.inst.UpdateGuideState(num, true);
			if (guideTemplate.next_id == 0)
			{
				this.UpdateGroupState(guideTemplate.group);
			}
		}
	}

	/// <summary>
	/// The local group state is updated before SendGroupState serializes it, so the server receives
	/// the string that already includes this group. A separate 10018 message then logs the
	/// completed group id.
	/// </summary>
	private void UpdateGroupState(int group)
	{
		Battle.Singleton<GuideManager>.inst.UpdateGroupState(group, true);
		this.SendGroupState();
		this.SendCompleteGroupLog(group);
	}

	/// <summary>
	/// Falls back to the elapsed game time, cast to long, when no user model is injected.
	/// </summary>
	private long userId
	{
		get
		{
			return (this.userModel == null) ? ((long)Time.time) : this.userModel.myUserInfo.id;
		}
	}

	private void SendGroupState()
	{
		string guideGroupStateString = Battle.Singleton<GuideManager>.inst.GetGuideGroupStateString();
		cs_10017 proto = new cs_10017
		{
			client_info = guideGroupStateString
		};
		this.manager.socketManager.Send(10017, proto);
	}

	/// <summary>
	/// Loads server progress into GuideManager and sets queryFlag so panel checks can run. In scene
	/// 45001, a pending rename takes priority and suppresses the guide check for this reply.
	/// </summary>
	private void ReceiveGroupState(sc_10016 sc)
	{
		this.queryFlag = true;
		string client_info = sc.client_info;
		Battle.Singleton<GuideManager>.inst.SetGuideGroupByString(client_info);
		if (this.sceneModel.sceneId == 45001)
		{
			if (this.CheckChangeName())
			{
				return;
			}
			this.model.CheckGuide();
		}
	}

	/// <summary>
	/// Returns true and opens the rename dialog only when group 105 is complete and the team name
	/// is empty or still equals "ID:" plus the account id. For example, an account id of 77 with
	/// team name "ID:77" triggers the dialog.
	/// </summary>
	private bool CheckChangeName()
	{
		if (this.userModel.myUserInfo == null)
		{
			return false;
		}
		if (!Battle.Singleton<GuideManager>.inst.GetGroupState(105))
		{
			return false;
		}
		string a = "ID:" + this.userModel.myUserInfo.accountId;
		if (this.userModel.myUserInfo.teamName == string.Empty || this.userModel.myUserInfo.teamName == a)
		{
			this.battleArmyModel.OpenChangeName(false);
			return true;
		}
		return false;
	}

	/// <summary>
	/// The order of these ids defines the list order InjectOtherModels indexes into; the two must
	/// change together.
	/// </summary>
	public int[] OtherModelId
	{
		get
		{
			return new int[]
			{
				(int)EnumModel.Id.user,
				(int)EnumModel.Id.scene,
				(int)EnumModel.Id.bag,
				(int)EnumModel.Id.hero,
				(int)EnumModel.Id.battle,
				(int)EnumModel.Id.chat,
				(int)EnumModel.Id.castle,
				(int)EnumModel.Id.instance,
				(int)EnumModel.Id.task,
				(int)EnumModel.Id.battleArmy,
				(int)EnumModel.Id.story,
				(int)EnumModel.Id.mainview
			};
		}
	}

	/// <summary>
	/// Index i matches the i-th id in OtherModelId. A mismatch makes the as-cast yield null instead
	/// of throwing.
	/// </summary>
	public void InjectOtherModels(List<IModel> modelsI)
	{
		this.userModel = (modelsI[0] as UserModel);
		this.sceneModel = (modelsI[1] as SceneModel);
		this.bagModel = (modelsI[2] as BagModel);
		this.heroModel = (modelsI[3] as HeroModel);
		this.battleModel = (modelsI[4] as BattleModel);
		this.chatModel = (modelsI[5] as ChatModel);
		this.castleModel = (modelsI[6] as CastleModel);
		this.instanceModel = (modelsI[7] as InstanceModel);
		this.taskModel = (modelsI[8] as TaskModel);
		this.battleArmyModel = (modelsI[9] as BattleArmyModel);
		this.storyModel = (modelsI[10] as StoryModel);
		this.mainViewModel = (modelsI[11] as MainViewModel);
	}

	/// <summary>
	/// Reacts only once the scene is ready and is 45001. Template maps are reloaded if they are
	/// still null, and guide progress is re-queried on each such ready event.
	/// </summary>
	private void OnSceneReady(Interface.Base.IEvent obj)
	{
		if (this.sceneModel.sceneReady && this.sceneModel.sceneId == 45001)
		{
			if (this.model.guideTemplateDict == null && this.manager != null)
			{
				this.model.guideTemplateDict = this.manager.templateManager.GetTemplateMap<GuideTemplate>();
				this.model.guideHeroTemplateDict = this.manager.templateManager.GetTemplateMap<GuideHeroTemplate>();
			}
			this.QueryGroupState(null);
		}
	}

	private void OnSceneIdChange(Interface.Base.IEvent obj)
	{
		if (!GuideModel.canBeGuided)
		{
			return;
		}
	}

	private void CheckGuide(Interface.Base.IEvent obj = null)
	{
		this.model.CheckGuide();
	}

	/// <summary>
	/// Wires everything once the manager arrives: it adds listeners, loads template maps, registers
	/// for 10016 replies and creates the guide camera disabled.
	/// </summary>
	public void InjectManager(IManager managerI)
	{
		this.manager = (managerI as Manager);
		this.AddGlobalListener();
		this.model.guideTemplateDict = this.manager.templateManager.GetTemplateMap<GuideTemplate>();
		this.model.guideHeroTemplateDict = this.manager.templateManager.GetTemplateMap<GuideHeroTemplate>();
		this.manager.socketManager.RegisterListener(10016, this);
		this.InitCamera();
	}

	private void InitCamera()
	{
		this.model.CreateGuideSceneCamera();
		this.model.EnableGuideSceneCamera(false);
	}

	public void Dispose()
	{
		this.RemoveGlobalListener();
	}

	/// <summary>
	/// Only message 10016 is handled; other codes are ignored.
	/// </summary>
	public void handleSocketMsg(int cmdCode, object proto)
	{
		int num = cmdCode;
		if (num == 10016)
		{
			this.ReceiveGroupState((sc_10016)proto);
		}
	}

	/// <summary>
	/// The event data is a ViewInfo. Mask requests and other requests are stored in separate slots.
	/// The view is then either loaded asynchronously, with OpenGuideViewResult as the callback, or
	/// reused directly. The bool test on the Unity object also treats a destroyed view as missing.
	/// </summary>
	private void OpenGuideView(Interface.Base.IEvent obj)
	{
		if (!GuideModel.canBeGuided)
		{
			return;
		}
		ViewInfo viewInfo = (ViewInfo)obj.eventData;
		if (viewInfo.viewType == "guideMaskPanel")
		{
			this.maskViewInfo = viewInfo;
		}
		else
		{
			this.viewInfo = viewInfo;
		}
		if (!this.guideView)
		{
			ViewUtils.LoadView("GuideView", "GuideViewAtlas", new Utils.GameObjectLoadHandler(this.OpenGuideViewResult), false, true);
		}
		else
		{
			this.OpenGuideViewResult(null);
		}
	}

	/// <summary>
	/// Applies the pending mask request first and the view request second. When both are pending,
	/// the old guide is closed only once, inside the mask branch, so the mask opened here is not
	/// closed by the view branch. Both slots are cleared afterwards. If a story is playing or the
	/// "BattleArmyLevelUp" panel state is set, the view is immediately asked to hide again.
	/// </summary>
	private void OpenGuideViewResult(GameObject obj = null)
	{
		if (!this.guideView)
		{
			// obj is only null when the view already exists, so this path runs only from the load
			// callback.
			this.guideView = obj.AddComponent<GuideView>();
			GameUITools.AddToMessage(this.guideView.gameObject);
		}
		this.chatModel.CloseView();
		if (this.maskViewInfo != null)
		{
			if (this.viewInfo != null)
			{
				this.guideView.CheckCloseGuide();
			}
			this.guideView.Show(true);
			if (this.maskViewInfo.viewType == "guideMaskPanel")
			{
				// The mask data layout is [NpcTemplate, List<GameObject> targets] plus an optional
				// third System.Action.
				object[] array = (object[])this.maskViewInfo.data;
				NpcTemplate npcTemplate = (NpcTemplate)array[0];
				List<GameObject> targets = (List<GameObject>)array[1];
				System.Action action = null;
				if (array.Length > 2)
				{
					action = (System.Action)array[2];
				}
				this.guideView.guideMaskPanel.Open(npcTemplate, targets, action);
				this.model.LockMainView(false);
			}
			if (this.guideView.guideDescPanel != null && this.guideView.guideDescPanel.isShowing)
			{
				GameUITools.ToTop(this.guideView.gameObject, this.guideView.guideDescPanel.gameObject, false);
			}
		}
		if (this.viewInfo != null)
		{
			if (this.maskViewInfo == null)
			{
				this.guideView.CheckCloseGuide();
			}
			this.guideView.Show(true);
			if (this.viewInfo.viewType == "guideDesc")
			{
				int data = (int)this.viewInfo.data;
				GuideTemplate template = this.model.GetGuideTemplate(data);
				this.guideView.guideDescPanel.Open(template, null);
			}
			else if (this.viewInfo.viewType == "guideLevelUp")
			{
				this.OnCloseUi(null);
				int data2 = (int)this.viewInfo.data;
				GuideTemplate template2 = this.model.GetGuideTemplate(data2);
				this.guideView.guideLevelUpPanel.Open(template2);
			}
			else if (this.viewInfo.viewType == "specifyGuideDesc")
			{
				// The data layout here is [guide template id, GameObject to glow].
				object[] array2 = (object[])this.viewInfo.data;
				int data3 = (int)array2[0];
				GameObject glowGo = (GameObject)array2[1];
				GuideTemplate template3 = this.model.GetGuideTemplate(data3);
				this.guideView.guideDescPanel.Open(template3, glowGo);
			}
		}
		this.maskViewInfo = null;
		this.viewInfo = null;
		this.model.DispatchEvent(new CustomEvent(GuideModel.EVENT_SHOWING_GUIDE, null));
		if (this.storyModel.isStorying || Battle.Singleton<PanelStateManager>.inst.GetPanelState("BattleArmyLevelUp"))
		{
			this.model.ShowGuideView(false);
		}
	}

	private void OnGuideStepComplete(Interface.Base.IEvent obj)
	{
		int guideId = (int)obj.eventData;
		this.ParseNextGuide(guideId);
	}

	/// <summary>
	/// Moves to the template named by next_id; a missing current or next template stops the chain
	/// silently.
	/// </summary>
	private void ParseNextGuide(int guideId)
	{
		GuideTemplate guideTemplate = this.model.GetGuideTemplate(guideId);
		if (guideTemplate == null)
		{
			return;
		}
		GuideTemplate guideTemplate2 = this.model.GetGuideTemplate(guideTemplate.next_id);
		if (guideTemplate2 == null)
		{
			return;
		}
		this.ParseGuide(guideTemplate.next_id);
	}

	/// <summary>
	/// A template that is not repeatable and is already completed is skipped. A template is also
	/// skipped when its panel is not showing.
	/// </summary>
	private void ParseGuide(int guideId)
	{
		GuideTemplate guideTemplate = this.model.GetGuideTemplate(guideId);
		if (guideTemplate == null)
		{
			return;
		}
		bool guideState = Battle.Singleton<GuideManager>.inst.GetGuideState(guideId);
		if (guideTemplate.repeatable == 0 && guideState)
		{
			return;
		}
		if (!this.IsPanelShowing(guideTemplate.panel_name))
		{
			return;
		}
		this.model.ShowGuide(guideTemplate);
	}

	/// <summary>
	/// True if a BlockPanel, InstancePanel or ChapterPanel component exists anywhere under the UI
	/// root.
	/// </summary>
	private bool IsChapterOpen()
	{
		BlockPanel componentInChildren = GameUITools.uiRoot.gameObject.GetComponentInChildren<BlockPanel>();
		InstancePanel componentInChildren2 = GameUITools.uiRoot.gameObject.GetComponentInChildren<InstancePanel>();
		ChapterPanel componentInChildren3 = GameUITools.uiRoot.gameObject.GetComponentInChildren<ChapterPanel>();
		return componentInChildren != null || componentInChildren2 != null || componentInChildren3 != null;
	}

	/// <summary>
	/// Some panel names are judged by scene instead of by a registered panel. "NPC" and "MainView"
	/// require scene 45001, "Monster" requires any other scene, and "DemoTalk1" always passes.
	/// Other names are looked up through GuideManager, and an unregistered name counts as not
	/// showing.
	/// </summary>
	private bool IsPanelShowing(string panelName)
	{
		if (panelName == "NPC" || panelName == "MainView")
		{
			return this.sceneModel.sceneId == 45001;
		}
		if (panelName == "Monster")
		{
			return this.sceneModel.sceneId != 45001;
		}
		if (panelName == "DemoTalk1")
		{
			return true;
		}
		IGuideView guidePanelByType = Battle.Singleton<GuideManager>.inst.GetGuidePanelByType(panelName);
		return guidePanelByType != null && guidePanelByType.Showing();
	}

	/// <summary>
	/// Only in scene 45003 and only when no guide is showing. It highlights the hero item for the
	/// first demo-spell guide whose predecessor is done (or absent) and whose state is valid. At
	/// most one tip is shown per event.
	/// </summary>
	private void OnDemoSkillReady(Interface.Base.IEvent obj)
	{
		if (!GuideModel.canBeGuided)
		{
			return;
		}
		if (this.isGuiding || obj == null || obj.eventData == null)
		{
			return;
		}
		if (this.sceneModel.sceneId != 45003)
		{
			return;
		}
		BattleHeroItem battleHeroItem = (BattleHeroItem)obj.eventData;
		foreach (int current in this.DEMO_SKILL_GUIDE_IDS)
		{
			GuideTemplate guideTemplate = this.model.GetGuideTemplate(current);
			bool flag = guideTemplate.previous_id == 0 || Battle.Singleton<GuideManager>.inst.GetGuideState(guideTemplate.previous_id);
			if (flag)
			{
				bool flag2 = Battle.Singleton<GuideManager>.inst.IsStateValid(guideTemplate);
				if (flag2)
				{
					battleHeroItem.glow.gameObject.SetActive(true);
					this.model.ShowSpecifyGuideTip(current, battleHeroItem.glow.gameObject);
					return;
				}
			}
		}
	}

	/// <summary>
	/// The counterpart of OnDemoSkillReady for every scene except 45003, scanning the "CastSpell"
	/// templates in list order.
	/// </summary>
	private void OnSkillReady(Interface.Base.IEvent obj)
	{
		if (!GuideModel.canBeGuided)
		{
			return;
		}
		if (this.isGuiding || obj == null || obj.eventData == null)
		{
			return;
		}
		if (this.sceneModel.sceneId == 45003)
		{
			return;
		}
		BattleHeroItem item = (BattleHeroItem)obj.eventData;
		using (List<int>.Enumerator enumerator = this.SKILL_GUIDE_IDS.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				int guideId = enumerator.Current;
				GuideTemplate guide = this.model.GetGuideTemplate(guideId);
				bool flag = guide.previous_id == 0 || Battle.Singleton<GuideManager>.inst.GetGuideState(guide.previous_id);
				if (flag)
				{
					bool flag2 = Battle.Singleton<GuideManager>.inst.IsStateValid(guide);
					if (flag2)
					{
						// Guides with break_battle set also need the model's enemyFirstCasting
						// flag and a hero whose template id is 31017; otherwise the next template
						// is tried.
						if (guide.break_battle > 0)
						{
							if (!this.model.enemyFirstCasting)
							{
								continue;
							}
							HeroInfo heroInfo = (HeroInfo)item.memberInfo.typeInfo.baseInfo;
							if (heroInfo == null || heroInfo.heroTemplate.template_id != 31017)
							{
								continue;
							}
						}
						this.PauseBattle();
						if (guide.break_battle > 0)
						{
							// Battle radio playback is paused while the camera moves to the hero,
							// and the tip is shown only in the move callback after playback
							// resumes. guideId is declared inside the loop body, so the callback
							// captures this iteration's value.
							this.battleModel.battleRadioState = BattleRadioState.PAUSE;
							Battle.Singleton<CameraHelper>.inst.DoMovePositionAction(item.memberInfo.position, 30f, -1f, delegate
							{
								this.battleModel.battleRadioState = BattleRadioState.PLAY;
								this.model.ShowSpecifyGuideTip(guideId, item.glow.gameObject);
							});
						}
						else
						{
							this.model.ShowSpecifyGuideTip(guideId, item.glow.gameObject);
						}
						break;
					}
				}
			}
		}
	}

	private void PauseBattle()
	{
	}

	/// <summary>
	/// The event data is a panel name. The check requires that server progress is loaded, that the
	/// GuideCheckTimeManager interval allows a check, and that the panel is showing. The first
	/// eligible template is shown, and only then is the panel's check time recorded. Templates with
	/// style 1 are considered only in scene 45001, and template 401 is held back while a
	/// chapter-related panel is open.
	/// </summary>
	private void CheckGuideStateByPanel(Interface.Base.IEvent obj = null)
	{
		if (!GuideModel.canBeGuided)
		{
			return;
		}
		if (!this.queryFlag)
		{
			return;
		}
		string text = (string)obj.eventData;
		if (!Battle.Singleton<GuideCheckTimeManager>.inst.IsTimeValid(text))
		{
			return;
		}
		if (this.model.guideTemplateDict == null || !this.IsPanelShowing(text))
		{
			return;
		}
		List<GuideTemplate> templateListByPanel = this.model.GetTemplateListByPanel(text);
		using (List<GuideTemplate>.Enumerator enumerator = templateListByPanel.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GuideTemplate current = enumerator.Current;
				if (current.style != 1 || this.sceneModel.sceneId == 45001)
				{
					if (this.CheckStateAndCondition(current, this.teamLevel))
					{
						if (current.template_id != 401 || !this.IsChapterOpen())
						{
							Battle.Singleton<GuideCheckTimeManager>.inst.SetLastTime(text);
							this.model.ShowGuide(current);
							break;
						}
					}
				}
			}
		}
	}

	private void CheckCloseGuide()
	{
		if (this.guideView != null)
		{
			this.guideView.CheckCloseGuide();
		}
	}

	private void OnCheckCloseGuide(Interface.Base.IEvent obj)
	{
		this.CheckCloseGuide();
	}

	/// <summary>
	/// Scans every template that has no predecessor and shows the first eligible one; dictionary
	/// order decides which template wins.
	/// </summary>
	private void CheckGuideStateByGroup(Interface.Base.IEvent obj = null)
	{
		using (Dictionary<string, object>.Enumerator enumerator = this.model.guideTemplateDict.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<string, object> current = enumerator.Current;
				GuideTemplate guideTemplate = (GuideTemplate)current.Value;
				bool flag = guideTemplate.previous_id > 0;
				if (!flag)
				{
					bool flag2 = this.CheckStateAndCondition(guideTemplate, this.teamLevel);
					if (flag2)
					{
						this.model.ShowGuide(guideTemplate);
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// previous_id is accepted if it is 0, a completed guide id, or a completed group id, so one
	/// number is checked against both kinds of progress. Repeatable templates bypass the
	/// IsStateValid check.
	/// </summary>
	private bool CheckStateAndCondition(GuideTemplate template, int currTeamLevel)
	{
		bool flag = template.previous_id == 0 || Battle.Singleton<GuideManager>.inst.GetGuideState(template.previous_id) || Battle.Singleton<GuideManager>.inst.GetGroupState(template.previous_id);
		if (!flag)
		{
			return false;
		}
		bool flag2 = Battle.Singleton<GuideManager>.inst.IsStateValid(template);
		if (!flag2 && template.repeatable == 0)
		{
			return false;
		}
		bool flag3 = this.SatisfyCondition(template, currTeamLevel);
		return flag3;
	}

	/// <summary>
	/// The checks short-circuit in this order, so later checks, some of which parse strings or scan
	/// collections, run only when the earlier ones pass.
	/// </summary>
	private bool SatisfyCondition(GuideTemplate template, int teamLevel)
	{
		return this.SatisfyLevel(template, teamLevel) && this.SatisfyCompleteQuest(template) && this.SatisfyCompleteChapter(template) && this.SatisfyItemCount(template) && this.SatisfyHeroItemAvailable(template) && this.SatisfyHeroItemFull(template) && this.SatisfyNpcVisible(template) && this.SatisfyChapterDifficulty(template) && this.SatisfyEquipAvailableFull(template);
	}

	/// <summary>
	/// Requires an exact level match, not a minimum. For example, " 12 " passes only at team level
	/// 12. Each condition field must be non-null because Trim is called on it, and a non-numeric
	/// value makes int.Parse throw.
	/// </summary>
	private bool SatisfyLevel(GuideTemplate template, int teamLevel)
	{
		return string.IsNullOrEmpty(template.condition_level_up.Trim()) || teamLevel == int.Parse(template.condition_level_up.Trim());
	}

	private bool SatisfyCompleteChapter(GuideTemplate template)
	{
		string text = template.condition_complete_chapter.Trim();
		if (string.IsNullOrEmpty(text))
		{
			return true;
		}
		int instanceId = int.Parse(text);
		bool result = this.instanceModel.CheckPass(instanceId);
		return result;
	}

	/// <summary>
	/// Passes when any task entry has this task id and state 1. An empty task dictionary fails.
	/// </summary>
	private bool SatisfyCompleteQuest(GuideTemplate template)
	{
		string text = template.condition_complete_quest.Trim();
		if (string.IsNullOrEmpty(text))
		{
			return true;
		}
		int num = int.Parse(text);
		Dictionary<long, TaskInfo> taskInfoDic = this.taskModel.taskInfoDic;
		foreach (KeyValuePair<long, TaskInfo> current in taskInfoDic)
		{
			if (current.Value.taskInfo.task_id == (long)num && current.Value.taskInfo.state == 1)
			{
				return true;
			}
		}
		return false;
	}

	private bool SatisfyNpcVisible(GuideTemplate template)
	{
		string text = template.condition_npc_visible.Trim();
		if (string.IsNullOrEmpty(text))
		{
			return true;
		}
		int previewId = int.Parse(text);
		bool result = this.castleModel != null && this.castleModel.GetNpcVisible(previewId);
		return result;
	}

	/// <summary>
	/// Any non-empty value enables the check; the number itself is not read, only whether
	/// alitistProgress is above 0.
	/// </summary>
	private bool SatisfyChapterDifficulty(GuideTemplate template)
	{
		string text = template.condition_chapter_difficulty.Trim();
		return string.IsNullOrEmpty(text) || this.instanceModel.alitistProgress > 0;
	}

	/// <summary>
	/// The expected format is "goodsId_count". For example, "2001_3" needs at least 3 of goods 2001
	/// in the bag, and also requires that no hero with template id 31005 is owned. A value without
	/// '_' throws on array[1].
	/// </summary>
	private bool SatisfyItemCount(GuideTemplate template)
	{
		string text = template.condition_item_count.Trim();
		if (string.IsNullOrEmpty(text))
		{
			return true;
		}
		string[] array = text.Split(new char[]
		{
			'_'
		});
		int id = int.Parse(array[0]);
		int num = int.Parse(array[1]);
		int goodsNum = this.bagModel.GetGoodsNum(id);
		HeroInfo heroInfoByTemplateId = this.heroModel.GetHeroInfoByTemplateId(31005L);
		return heroInfoByTemplateId == null && goodsNum >= num;
	}

	/// <summary>
	/// The expected format is "heroTemplateId_equipId", passed to IsHeroEquipAvailable.
	/// </summary>
	private bool SatisfyHeroItemAvailable(GuideTemplate template)
	{
		string text = template.condition_hero_item_available.Trim();
		if (string.IsNullOrEmpty(text))
		{
			return true;
		}
		string[] array = text.Split(new char[]
		{
			'_'
		});
		long heroId = long.Parse(array[0]);
		long equipId = long.Parse(array[1]);
		bool result = this.IsHeroEquipAvailable(heroId, equipId);
		return result;
	}

	private bool SatisfyHeroItemFull(GuideTemplate template)
	{
		return true;
	}

	private bool SatisfyEquipAvailableFull(GuideTemplate template)
	{
		string text = template.condition_equip_available_full.Trim();
		if (string.IsNullOrEmpty(text))
		{
			return true;
		}
		bool result = this.IsEquipAvailableFull();
		return result;
	}

	/// <summary>
	/// Returns true when any hero in the map has as many equipped items as there are equip slots.
	/// </summary>
	private bool IsHeroEquipFull(int heroId)
	{
		foreach (KeyValuePair<long, HeroInfo> current in this.heroModel.heroInfoMap)
		{
			HeroInfo value = current.Value;
			if (value.equipedAmount == HeroConst.EQUIP_PLACE.Length)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when the hero is owned, one of its slots at its current quality level expects exactly
	/// equipId, the bag holds at least one of that item, and that slot is still empty.
	/// </summary>
	private bool IsHeroEquipAvailable(long heroId, long equipId)
	{
		HeroInfo heroInfoByTemplateId = this.heroModel.GetHeroInfoByTemplateId(heroId);
		if (heroInfoByTemplateId == null)
		{
			return false;
		}
		for (int i = 0; i < HeroConst.EQUIP_PLACE.Length; i++)
		{
			int heroEquipId = this.heroModel.GetHeroEquipId((int)heroId, heroInfoByTemplateId.qualityLv, HeroConst.EQUIP_PLACE[i]);
			if ((long)heroEquipId == equipId && this.bagModel.GetGoodsNum(heroEquipId) > 0)
			{
				HeroEquipInfo equipInfo = heroInfoByTemplateId.GetEquipInfo(HeroConst.EQUIP_PLACE[i]);
				if (equipInfo == null)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Requires the hero with template id 31011 to be owned, at level 2 or above, with every slot
	/// fillable.
	/// </summary>
	private bool IsEquipAvailableFull()
	{
		HeroInfo heroInfoByTemplateId = this.heroModel.GetHeroInfoByTemplateId(31011L);
		return heroInfoByTemplateId != null && heroInfoByTemplateId.level >= 2 && this.IsHeroEquipAvailableFull(heroInfoByTemplateId);
	}

	/// <summary>
	/// A slot counts as covered if it is already equipped or the bag holds its expected item. The
	/// first uncovered slot returns false.
	/// </summary>
	private bool IsHeroEquipAvailableFull(HeroInfo heroInfo)
	{
		if (heroInfo == null)
		{
			return false;
		}
		for (int i = 0; i < HeroConst.EQUIP_PLACE.Length; i++)
		{
			int heroEquipId = this.heroModel.GetHeroEquipId(heroInfo.heroTemplate.template_id, heroInfo.qualityLv, HeroConst.EQUIP_PLACE[i]);
			if (this.bagModel.GetGoodsNum(heroEquipId) <= 0 && heroInfo.GetEquipInfo(HeroConst.EQUIP_PLACE[i]) == null)
			{
				return false;
			}
		}
		return true;
	}

	private bool IsChapterClear()
	{
		return true;
	}
}
