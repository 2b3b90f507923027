/*
 * Shows the task list for one task category (main or daily) and a detail area for the selected
 * task, rebuilding both from the task model whenever that model reports an update. UpdateShow
 * turns every shown task into a list row, sorts the rows, and selects the first one through
 * ClickTask. ClickTask fills the name, description, buttons and reward icons for that task. OnTo
 * sends the player to wherever the selected task is done, and OnGetAward hands off to the finish
 * panel. The panel also answers the guide system, which asks it for task rows by key and is told
 * to re-check its state after shows, clicks, bag updates and award claims.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Battle;
using Interface.Base;
using UnityEngine;

public class TaskMainPanel : PopContainer, IGuideView {
	private TaskModel model;
	private InstanceModel instanceModel;
	private GuideModel guideModel;
	private CastleModel castleModel;
	private ShakeModel shakeModel;
	private EnchantModel enchantModel;
	private HeroModel heroModel;
	private SceneModel sceneModel;
	private BagModel bagModel;

	//组件
	private UIButton btnBack;
	private UIScrollView scrollView;
	private UIGrid taskGrid;
	private UIGrid awardGrid;
	private UIGrid awardGrid2;
	private UILabel taskName;
	private UILabel taskInfoLab;
	private UILabel taskTagLab;
	private UIButton btnGet;
	private UIButton btnTo;
	private UIButton btnSummon;
	private UISprite finishSp;
	private UISprite title;


	//非组件
	public int taskType = 1;//1主线，2日常
	private TaskTaskItem taskItemTem;
	private TaskAwardItem awardItemTem;
	private UIContainer awardItem2Tem;
	private List<TaskTaskItem> taskItemList;
	private List<TaskTaskItem> currTaskItemList;
	private TaskTaskItem selectedItem;
	private long currTaskId;
	/// <summary>
	/// Every row built by the latest UpdateShow. ClickTask only finds tasks that are in this list.
	/// </summary>
	private List<TaskTaskItem> allTaskItem;
	/// <summary>
	/// Rows that are built but still inactive. Update switches one of them on per frame and removes
	/// it from the queue.
	/// </summary>
	private List<TaskTaskItem> taskItems = new List<TaskTaskItem> ();
	
	/// <summary>
	/// Set by UpdateShow so that the first row Update activates also resets the scroll bar.
	/// </summary>
	private bool isResetPosition = false;

	private void Awake () {
		btnBack = Find<UIButton> ("btnBack");
		scrollView = Find<UIScrollView> ("Scroll View");
		taskGrid = Find<UIGrid> ("Scroll View/Grid");
		// With inactive children still laid out, rows keep their final grid slots while Update
		// switches them on one at a time.
		taskGrid.hideInactive = false;
		// The grid orders rows with the same SortTask rule that orders the activation queue.
		taskGrid.onCustomSort = this.TaskGridSort;
		taskGrid.sorting = UIGrid.Sorting.Custom;
		awardGrid = Find<UIGrid> ("awardGrid");
		awardGrid2 = Find<UIGrid> ("awardGrid2");
		taskName = Find<UILabel> ("taskName");
		taskInfoLab = Find<UILabel> ("taskInfo");
		taskTagLab = Find<UILabel> ("taskTag");
		btnGet = Find<UIButton> ("btnGet");
		btnSummon = Find<UIButton>("btnSummon");
		btnTo = Find<UIButton> ("btnTo");
		finishSp = Find<UISprite> ("finishSp");
		title = Find<UISprite> ("title");

		taskItemTem = Find<TaskTaskItem> ("taskItem");
		awardItemTem = Find<TaskAwardItem> ("awardItem");
		awardItem2Tem = Find<UIContainer> ("awardItem2");

		UIEventListener.Get (btnBack.gameObject).onClick = OnClose;
		UIEventListener.Get (btnGet.gameObject).onClick = OnGetAward;
		if (btnTo != null) {
			UIEventListener.Get (btnTo.gameObject).onClick = OnTo;
		}
		if (btnSummon!= null) {
			// The summon button shares OnTo. ClickTask shows it in place of btnTo for the
			// summon_hero task.
			UIEventListener.Get(btnSummon.gameObject).onClick = OnTo;
		}
		// Registration happens in Awake, so the guide system can reach this panel before the
		// models are injected.
		RegisterGuidePanel ();

	}
	protected override void OnClose (GameObject go = null) {
		base.OnClose(go);
		// guideModel stays null until InjectOtherModels runs.
		if (guideModel != null) {
			guideModel.CheckGuide();
		}
	}
	void OnClickLab (GameObject go) {
		UILabel label = go.GetComponent<UILabel> ();
		if (label != null) {
			string url = label.GetUrlAtPosition (UICamera.lastHit.point);
			if (!string.IsNullOrEmpty (url)) {
			}
		}
	}

	//前往完成
	void OnTo (GameObject go) {
		// The model looks templates up by a string key, so the long id is turned into text.
		TaskTemplate task = model.GetTaskTemplate (currTaskId + string.Empty);
		if (task.require_type == "instance_first" || task.require_type == "instance") {
			// For instance tasks, the first req_context field picks the stage. An empty field
			// means the normal progress id, "elite" means the elite progress id, and anything else
			// is parsed as a stage id.
			List<string> reqContext = TemplateUtil.ParseFieldToList (task.req_context);
			string context = string.Empty;
			if (reqContext.Count > 0) {
				context = reqContext [0];
			}
			int id = 0;
			if (context == string.Empty) {
				id = instanceModel.normalProgressId;
			} 
			else if (context == "elite"){
				id = instanceModel.alitistProgressId;
			}
			else {
				id = int.Parse (context);
			}
			// If the chosen stage has no info, the code falls back by id size. For example, 100203
			// with no info is above 100000, so the elite progress id is used instead.
			if (instanceModel.GetInstanceInfo (id) == null) {
				if (id > 100000) {
					id = instanceModel.alitistProgressId;
				} else {
					id = instanceModel.normalProgressId;
				}
			}
			InstanceTemplate template = instanceModel.GetInstanceTemplate (id);

			if (template != null) {
				if (instanceModel.GetInstanceInfo (template.instance_id) != null) {
					// The message is shown, but the guide to the NPC still runs in the same call.
					if(sceneModel.sceneId != 45001){
						GameUITools.ShowMsg("请先返回主城");
					}
					// The block panel opens only when GuideToNpc invokes this callback after
					// guiding.
					EventDelegate.Callback callback = ()=>
					{
						instanceModel.OpenBlockPanel (template.charter, template.instance_type, template.instance_id);
					};
					castleModel.GuideToNpc (11, false,false, callback);
				} else {
					GameUITools.ShowMsg ("该关卡未开启");
					// Returning here skips Show(false), so the panel stays open for a stage that
					// is not open yet.
					return;
				}
			}
		}
		// These checks are separate ifs, not an else chain. Each require_type that matches runs
		// its own action, and the panel is then hidden at the end.
		if (task.require_type == "summon_hero")
		{
			heroModel.OpenMainPanel();
		}
		if (task.require_type == "skillup")
		{
			heroModel.OpenMainPanel();
		}
		if (task.require_type == "hermetist") {
			castleModel.GuideToNpc (5, false,true);
		}
		if (task.require_type == "mercenary") {
			instanceModel.CloseView();
			castleModel.GuideToNpc (6, false,true);
		}
		if (task.require_type == "enchanting") {
			enchantModel.OpenEnchantHeroPanel();
		}
		if (task.require_type == "stone_to_gold") {
			shakeModel.OpenMainPanel(true);
		}
		if (task.require_type == "draw" || task.require_type == "draw_first")
		{
			castleModel.GuideToNpc (13, false,true);
		}
		if(task.require_type == "pirate"){
			instanceModel.CloseView();
			castleModel.GuideToNpc(9,false,true);
		}
		if(task.require_type == "ladder"){
			instanceModel.CloseView();
			castleModel.GuideToNpc(7,false,true);
		}
		Show (false);
	}

	//领取任务奖励
	void OnGetAward (GameObject go) {
		// The finish panel takes an int id, so the long currTaskId is cast down.
		model.OpenFinishPanel ((int)currTaskId);
	}

	protected override void ToShow() {
		// The cover flag and alpha are set before base.ToShow, which is where the show state is
		// applied.
		isShowCoverPanel = true;
		coverPanel.alpha = 1f;
		base.ToShow ();
		if (isShowing) {
			UpdateShow(null);

			CheckGuideState();
		} else {

		}
	}

	private void UpdateShow(IEvent obj = null) {
		// Events can arrive before InjectModel assigns the model, so the method does nothing until
		// then.
		if (this.model == null) return;

		title.spriteName = taskType == 1 ? "panel_renw" : "panel_richang";
		scrollView.verticalScrollBar.value = 0;
		Dictionary<long, TaskInfo> taskInfoDic = this.model.taskInfoDic;
		taskItems = new List<TaskTaskItem> ();
		// The list is rebuilt from scratch each time. Old rows are removed and both row lists are
		// replaced.
		GameUITools.ClearChild (taskGrid.gameObject);
		allTaskItem = new List<TaskTaskItem> ();
		foreach (TaskInfo info in taskInfoDic.Values) {
			if (info != null && info.taskTemplate != null) {
				if (info.taskTemplate.type == taskType
				    || (info.taskTemplate.type == 3 && taskType == 2)) {
					// A task with state 1 and reward 0 gets no row at all.
					if (info.taskInfo.state == 1 && info.taskInfo.reward == 0) {
						continue;
					}
					TaskTaskItem item = GameUITools.AddNewChild<TaskTaskItem> (taskGrid.gameObject, taskItemTem.gameObject);
					TaskTemplate taskTem = info.taskTemplate;
					item.taskTemplate = taskTem;
					UIToggle toggle = item.btnBg.GetComponent<UIToggle>();
					EventDelegate.Add(toggle.onChange, OnClickTask);
					allTaskItem.Add(item);
					string taskName = taskTem.task_name;
					if (info.taskInfo.state == 1) {
						item.finish.gameObject.SetActive (true);
					} else {
						item.finish.gameObject.SetActive (false);
						// An unfinished task gets a progress suffix in an NGUI colour tag. For
						// example, with ad 3 and req_num 10 the label becomes "name
						// [E5C37B]3/10[-]".
						taskName += " [E5C37B]" + info.taskInfo.ad + "/" + taskTem.req_num + "[-]";
					}
					item.nameLab.text = taskName;
					// Rows start inactive. Update shows them one per frame, in the sorted order of
					// taskItems.
					item.gameObject.SetActive(false);
					taskItems.Add(item);
				}
			}
		}
		taskItems.Sort(SortTask);
		isResetPosition = true;
		// Reposition orders the rows through TaskGridSort, including the inactive ones.
		taskGrid.Reposition ();
		scrollView.ResetPosition ();
		List<Transform> transList = taskGrid.GetChildList();
		// The first row the grid lists is switched on and its task is shown in the detail area.
		if (transList.Count > 0) {
			TaskTaskItem item = taskGrid.GetChildList ()[0].GetComponent<TaskTaskItem> ();
			UIToggle toggle = item.btnBg.GetComponent<UIToggle> ();
			toggle.value = true;
			TaskTaskItem parItem = toggle.transform.parent.GetComponent<TaskTaskItem>();
			ClickTask(parItem.taskTemplate.task_id);
		} else {
			// An id of -1 matches no row, so ClickTask clears the detail labels and buttons.
			ClickTask(-1);
		}
		// This reselects a task only if a toggle is changing at this moment and is on. Otherwise
		// it does nothing.
		OnClickTask ();
	}

	void Update() {
		if (taskItems.Count > 0) {
			TaskTaskItem item = taskItems[0];
			item.gameObject.SetActive(true);
			taskItems.Remove(item);
			// The bar is moved to 1 and then back to 0, so the value really changes and the top
			// position is applied again even if it was already 0.
			if (isResetPosition) {
				scrollView.verticalScrollBar.value = 1;
				scrollView.verticalScrollBar.value = 0;
				isResetPosition = false;
			}
		}
	}
	
	/// <summary>
	/// Rows whose task id is in taskInfoDic come first. Among those, reward 1 comes before reward
	/// 0, and then the lower screen value comes first. For example, with both rewards equal and
	/// screens L=5, R=2, the result is 1, so R sorts ahead.
	/// </summary>
	private int SortTask(TaskTaskItem itemL, TaskTaskItem itemR) {
		Dictionary<long, TaskInfo> taskInfoDic = this.model.taskInfoDic;
		int taskIdL = itemL.taskTemplate.task_id;
		int taskIdR = itemR.taskTemplate.task_id;
		if (!taskInfoDic.ContainsKey(taskIdL) && taskInfoDic.ContainsKey(taskIdR)) {
			return 1;
		}
		if (!taskInfoDic.ContainsKey(taskIdL) && !taskInfoDic.ContainsKey(taskIdR)) {
			return 0;
		}
		if (taskInfoDic.ContainsKey(taskIdL) && !taskInfoDic.ContainsKey(taskIdR)) {
			return -1;
		}
		TaskInfo infoL = taskInfoDic[taskIdL];
		TaskInfo infoR = taskInfoDic[taskIdR];
		if (infoR.taskInfo.reward == 1 && infoL.taskInfo.reward == 0) {
			return 1;
		}
		if (infoL.taskInfo.reward == 1 && infoR.taskInfo.reward == 0) {
			return -1;
		}
		if (itemR.taskTemplate.screen < itemL.taskTemplate.screen) {
			return 1;
		}
		if (itemR.taskTemplate.screen > itemL.taskTemplate.screen) {
			return -1;
		}
		return 0;
	}

	/// <summary>
	/// Adapts SortTask to the Transform comparison that UIGrid custom sorting uses.
	/// </summary>
	private int TaskGridSort(Transform left, Transform right) {
		TaskTaskItem itemL = left.GetComponent<TaskTaskItem>();
		TaskTaskItem itemR = right.GetComponent<TaskTaskItem>();
		return SortTask(itemL, itemR);
	}

	void OnClickTask() {
		// UIToggle.current is only set while a toggle's onChange runs. Checking value ignores the
		// toggle that is switching off.
		if (UIToggle.current && UIToggle.current.value) {
			TaskTaskItem item = UIToggle.current.transform.parent.GetComponent<TaskTaskItem>();
			ClickTask(item.taskTemplate.task_id);
		}
	}

	//任务点击
	public void ClickTask(int taskId) {
		// The row is found by task id in allTaskItem. If none matches, the detail area is cleared
		// and currTaskId keeps its old value.
		TaskTaskItem item = null;
		foreach (TaskTaskItem i in allTaskItem) {
			if (i.taskTemplate.task_id == taskId) {
				item = i;
				break;
			}

		}
		selectedItem = item;
		finishSp.gameObject.SetActive (false);
		btnGet.gameObject.SetActive (false);
		btnSummon.gameObject.SetActive (false);
		btnTo.gameObject.SetActive (false);
		GameUITools.ClearChild (awardGrid.gameObject);
		GameUITools.ClearChild (awardGrid2.gameObject);
		if (item == null) {
			taskName.text = string.Empty;
			taskInfoLab.text = string.Empty;
			taskTagLab.text = string.Empty;
			return;
		} else {
			currTaskId = taskId;
		}
		TaskTemplate task = item.taskTemplate;
		taskName.text = task.task_name;
		taskInfoLab.text = task.desc;
		taskTagLab.text = task.tag;
		Dictionary<long, TaskInfo> taskInfoDic = this.model.taskInfoDic;
		if (taskInfoDic.ContainsKey (task.task_id)) {
			TaskInfo info = taskInfoDic [task.task_id];
			if (info.taskInfo.state == 1) {
				finishSp.gameObject.SetActive (true);
				if (info.taskInfo.reward == 1) {
					btnGet.gameObject.SetActive (true);
				}
			} else {
				btnTo.gameObject.SetActive (true);
			}
		} else {
			btnTo.gameObject.SetActive (true);
		}
		// A skip value of 0 hides the go-to button, whatever the task state.
		if (task.skip == 0) {
			btnTo.gameObject.SetActive (false);
		}
		// activeInHierarchy is false while any parent is inactive. In that case the summon swap
		// does not happen even though btnTo was just switched on.
		if (btnTo.gameObject.activeInHierarchy && GetSummonHeroTaskId() == task.task_id) {
			btnTo.gameObject.SetActive(false);
			btnSummon.gameObject.SetActive(true);
		}
		//奖励
		List<string[]> awardList = TemplateUtil.ParseFieldTo2DList (task.reward);
		foreach (string[] award in awardList) {
			int goodsId = int.Parse (award [0]);
			int goodsNum = int.Parse (award [1]);
			// Ids under 1000 go to the second grid, with an icon looked up under "cost_" plus the
			// id. For example, the row 2,500 shows that icon and "X500". Larger ids become
			// TaskAwardItem entries in the first grid.
			if (goodsId < 1000) {
				UIContainer uiItem = GameUITools.AddNewChild<UIContainer> (awardGrid2.gameObject, awardItem2Tem.gameObject);
				UISprite icon = uiItem.Find<UISprite> ("icon");
				UILabel num = uiItem.Find<UILabel> ("goodsNum");
				if (ResConst.COMMON_NAME_DIC.ContainsKey ("cost_" + goodsId)) {
					icon.spriteName = ResConst.COMMON_NAME_DIC ["cost_" + goodsId];
				}
				icon.MakePixelPerfect ();
				num.text = "X" + goodsNum;
			} else {
				TaskAwardItem uiItem = GameUITools.AddNewChild<TaskAwardItem> (awardGrid.gameObject, awardItemTem.gameObject);
				uiItem.goodsId = goodsId;
				uiItem.goodsNum = goodsNum;
				uiItem.UpdateShow ();
			}
		}
		awardGrid.Reposition ();
		awardGrid2.Reposition ();
	}

	/// <summary>
	/// Returns the id of the first summon_hero template in dictionary order, or 0 if there is none.
	/// </summary>
	private int GetSummonHeroTaskId() {
		foreach (TaskTemplate template in model.taskTemplateDic.Values) {
			if (template.require_type == "summon_hero") {
				return template.task_id;
			}
		}
		return 0;
	}

	public override void Start () {
		base.Start ();
	}

	public override int ModelId {
		get { return (int)EnumModel.Id.task; }
	}

	/// <summary>
	/// A task update rebuilds the list, and a claimed award schedules a guide check.
	/// </summary>
	public override void InjectModel (Interface.Base.IModel modelI) {
		this.model = modelI as TaskModel;
		this.model.AddEventListener (TaskModel.TASK_UPDATE_LIST, UpdateShow);
		model.AddEventListener (TaskModel.GET_TASK_AWARD, OnGetTaskAward);
	}

	public override int[] OtherModelId {
		get{
			// InjectOtherModels reads its list by position, so this order and those indexes must
			// change together.
			return new int[] {
				(int)EnumModel.Id.instance,
				(int)EnumModel.Id.guide,
				(int)EnumModel.Id.castle,
				(int)EnumModel.Id.shake,
				(int)EnumModel.Id.enchant,
				(int)EnumModel.Id.hero,
				(int)EnumModel.Id.scene,
				(int)EnumModel.Id.bag,
			};
		}
	}
	
	public override void InjectOtherModels (List<Interface.Base.IModel> modelsI) {
		this.instanceModel = modelsI[0] as InstanceModel;
		this.guideModel = modelsI[1] as GuideModel;
		this.castleModel = modelsI[2] as CastleModel;
		this.shakeModel = modelsI[3] as ShakeModel;
		this.enchantModel = modelsI[4] as EnchantModel;
		this.heroModel = modelsI[5] as HeroModel;
		this.sceneModel = modelsI[6] as SceneModel;
		this.bagModel = modelsI[7] as BagModel;
		// Once every model is present, the list is built and the guide is checked. Bag updates
		// from the model trigger further checks.
		UpdateShow ();

		CheckGuideState();

		model.AddEventListener("bagGoodsUpdateList", BagGoodsUpdate);
	}

	private void BagGoodsUpdate(IEvent obj) {
		CheckGuideState();
	}

	private void OnGetTaskAward(IEvent obj) {
		if (isShowing) {
			// The guide check runs once, 0.5 seconds after the claim, and only if the panel is
			// showing.
			TimerUtils.ins.AddTask(0.5f, CheckGuideState, 1);
		}
	}

	/// <summary>
	/// Waits the given number of seconds and then runs the guide check.
	/// </summary>
	IEnumerator DelayCheckGuideState(float delay) {
		yield return new WaitForSeconds(delay);
		CheckGuideState();
	}

	//--------------------------------------IGuide接口----------------------------------------
	public GameObject GetElement(string key) {
		GameObject obj = null;
		// Guide keys of the form item_<taskId> return that task's row. The row gets a collider, a
		// widget depth and a click handler so the guide can target it. Any other key is looked up
		// as a child path.
		if (key.StartsWith("item")) {
			string[] strs = key.Split('_');
			int type = int.Parse(strs[1]);
			TaskTaskItem item = GetTaskTtemById(type);
			if (item != null) {
				BoxCollider boxCollider = NGUITools.AddMissingComponent<BoxCollider>(item.gameObject);
				boxCollider.size = new Vector3(350, 80, 0);
				UIWidget widget = NGUITools.AddMissingComponent<UIWidget>(item.gameObject);
				widget.depth = 7;
				UIEventListener.Get(item.gameObject).onClick = OnClickGuideItem;
				item.gameObject.SetActive(true);
				return item.gameObject;
			}
			return null;
		}
		obj = Find(key);
		return obj;
	}

	private void OnClickGuideItem(GameObject go) {
		TaskTaskItem item = go.GetComponent<TaskTaskItem>();
		if (item != null) {
			UIToggle toggle = item.btnBg.GetComponent<UIToggle>();
			toggle.value = true;
			ClickTask(item.taskTemplate.task_id);
			TimerUtils.ins.AddTask(0.3f, CheckGuideState, 1);
		}
	}

	private TaskTaskItem GetTaskTtemById(int id) {
		List<Transform> tList = taskGrid.GetChildList();
		foreach (Transform t in tList) {
			TaskTaskItem item = t.gameObject.GetComponent<TaskTaskItem>();
			if (item != null && item.taskTemplate.task_id == id) {
				// A row that is already selected is not returned, except for the two ids listed. A
				// row at or below the fixed y limit is not returned either.
				if (id != 10010 && id != 10003 && selectedItem == item) {
					return null;
				}
				if (item.transform.localPosition.y <= -581) {
					return null;
				}
				return item;
			}
		}
		return null;
	}

	public bool Showing() {
		return isShowing;
	}

	public void CheckGuideOnClose() {
		guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE));
	}
	
	/// <summary>
	/// Tells the guide model to re-check its state for the panel registered as "TaskMainPanel".
	/// </summary>
	public void CheckGuideState() {
		if (guideModel != null) {
			guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "TaskMainPanel"));
		}
	}

	public void RegisterGuidePanel() {
		GuideManager.inst.SetGuidePanelByType("TaskMainPanel", this);
	}

	public override void Dispose() {
		// Removes only the list-update listener before dropping the model, then clears all three
		// grids.
		if (model != null) {
			model.RemoveEventListener (TaskModel.TASK_UPDATE_LIST, UpdateShow);
			model = null;
		}
		if (taskGrid != null) {
			GameUITools.ClearChild (taskGrid.gameObject);
		}
		if (awardGrid != null) {
			GameUITools.ClearChild (awardGrid.gameObject);
		}
		if (awardGrid2 != null) {
			GameUITools.ClearChild (awardGrid2.gameObject);
		}
		base.Dispose ();
	}

	protected override bool fullScreen {
		get {
			return true;
		}
	}
}
