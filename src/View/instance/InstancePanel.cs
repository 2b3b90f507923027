/*
 * Shows one stage's details: name, description, energy cost, star rating, up to five monster
 * portraits, the drop list, sweep controls and, for limited stages, the remaining daily attempts.
 * Open stores the InstanceInfo, builds widget references once through Init and fills every
 * section. It then subscribes to bag and challenge-count events, so the sweep item count and the
 * remaining-attempts labels refresh while the panel is open; ToShow removes those subscriptions
 * when the panel hides. Pressing a monster or goods slot shows a tooltip keyed by the digit at the
 * end of the slot's name. The buttons request a reset, start sweeps through InstanceModel or open
 * the troop panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Interface.Base;
public class InstancePanel : PopContainer, IGuideView
{
	public const string ENTER_INSTANCE = "enterInstance";
	public const string EVENT_REQUEST_RESET = "eventRequestReset";

	/*============================关卡模块UI控件定义============================*/
	private UILabel txtName;// 副本名字
	private UILabel txtDesc;// 副本描述
	private UILabel txtCost;// 消耗的体力
	private UILabel txtTimes;// 剩余挑战次数
	private UILabel txtCount;// 扫荡令个数
	private GameObject panelSwap;// 扫荡功能块
	private GameObject starBar;// 评定星级
	private GameObject monsters;// 怪物展示条

	private GameObject btnSwap10;// 扫荡10次
	private GameObject btnAdd;// 增加挑战次数

	private ResBar resBar;// 总资源条
	private GameObject goodsBar;

	/*========================关卡模块引用的数据定义============================*/
	private InstanceModel model;// 副本数据模型
	private GuideModel guideModel;
	private InstanceInfo instanceInfo;// 当前访问的副本数据
	private HeroModel heroModel;// 英雄数据模型
	private BagModel bagModel;// 背包数据模型
	private Dictionary<int, BaseHeroInfo> cacheMonInfos;// 缓存怪物数据
	private BetterList<SimpleGoodsInfo> goodsInfos; // 关卡物品列表

	private bool isInit;

	#region 重载父类IModule的方法
	public override int ModelId
	{
		get
		{
			return (int)EnumModel.Id.instance;
		}
	}

	public override void InjectModel(IModel modelI)
	{
		model = modelI as InstanceModel;
	}

	public override int[] OtherModelId
	{
		get
		{
			// The order here must match InjectOtherModels, which reads the injected list by
			// position: hero, guide, bag.
			return new int[] { (int)EnumModel.Id.hero, (int)EnumModel.Id.guide, (int)EnumModel.Id.bag };
		}
	}


	public override void InjectOtherModels(List<IModel> modelsI)
	{
		heroModel = modelsI[0] as HeroModel;
		guideModel = modelsI[1] as GuideModel;
		bagModel = modelsI[2] as BagModel;
	}
	#endregion

	public void Open(InstanceInfo info)
	{
		instanceInfo = info;
		// Init must run before the labels below are touched, because it is what looks them up.
		Init();
		txtDesc.text = info.instanceTemplate.description;
		txtName.text = info.instanceTemplate.charter_name + "·" + info.instanceTemplate.name;
		txtCost.text = info.instanceTemplate.win_vigour + "";
		// Stars are drawn out of a maximum of 3 from the stage's evaluation.
		HeroHelper.ShowStar(starBar, 3, instanceInfo.evaluate);
		Show();
		ShowMonsters();
		ShowSwap();
		ShowChallengeTimes();
		ShowGoods();
		// These subscriptions are paired with the removals in ToShow when the panel hides.
		bagModel.AddEventListener("bagGoodsUpdateList", OnGoodsUpdate);
		instanceInfo.AddEventListener("challengeTimesUpdate", ShowChallengeTimes);
	}

	private void ShowMonsters()
	{
		if (cacheMonInfos == null)
			cacheMonInfos = new Dictionary<int, BaseHeroInfo>();
		else
			cacheMonInfos.Clear();
		// The boss goes to monster_4, and other monsters fill monster_0 to monster_3 in list
		// order; a non-boss beyond the fourth is not shown. The cache uses the same slot numbers,
		// so ShowMonsterInfo can look up the pressed slot. Example: [a, boss, b] puts a in 0, b in
		// 1 and the boss in 4, leaving 2 and 3 hidden.
		List<BaseHeroInfo> monsterList = model.GetSimpleMonsterInfoGroup(instanceInfo.instanceId, 3);

		// All five slots are hidden first, so slots filled for a previously opened stage do not
		// stay visible.
		for (int i = 0; i < 5; i++)
			GameUITools.FindChild(monsters, "monster_" + i).SetActive(false);
		GameObject bossGo = GameUITools.FindChild(monsters, "monster_4");
		int tmpIndex = 0;
		for (int i = 0; i < monsterList.Count; i++)
		{
			BaseHeroInfo tmpInfo = monsterList[i];
			if (tmpInfo.isBoss)
			{
				HeroHelper.ShowHeroIcon(bossGo, tmpInfo.icon, false, tmpInfo.qualityLv);
				bossGo.SetActive(true);
				cacheMonInfos[4] = tmpInfo;
			}
			else if (tmpIndex < 4)
			{
				GameObject tmpGo = GameUITools.FindChild(monsters, "monster_" + tmpIndex);
				HeroHelper.ShowHeroIcon(tmpGo, tmpInfo.icon, false, tmpInfo.qualityLv);
				tmpGo.SetActive(true);
				cacheMonInfos[tmpIndex] = tmpInfo;
				tmpIndex++;
			}
		}
		// The grid is laid out again after activation so hidden slots leave no gaps.
		monsters.GetComponent<UIGrid>().Reposition();
	}

	private void ShowSwap()
	{
		// Sweeping is offered only for a three-star evaluation.
		if (instanceInfo.evaluate == 3)
		{
			panelSwap.SetActive(true);
			txtCount.text = "扫荡：" + bagModel.GetGoodsNum(55041);
			if (instanceInfo.instanceTemplate.instance_type == 0)
			{
				GameUITools.FindChild<UILabel>(btnSwap10, "Label").text = "扫荡10次";
			}
			else
			{
				// For limited stages the button sweeps all remaining attempts. With
				// challenge_times 5 and challengeTimes 2 used, it reads 3.
				GameUITools.FindChild<UILabel>(btnSwap10, "Label").text = "扫荡" + (instanceInfo.instanceTemplate.challenge_times - instanceInfo.challengeTimes) + "次";
			}
		}
		else
		{
			panelSwap.SetActive(false);
		}
	}

	/// <summary>
	/// The optional event argument lets this method serve both as a direct call from Open and as
	/// the challengeTimesUpdate listener.
	/// </summary>
	private void ShowChallengeTimes(IEvent e = null)
	{
		if (instanceInfo.instanceTemplate.instance_type == 1)
		{
			txtTimes.gameObject.SetActive(true);
			txtTimes.text = "今日剩余挑战次数：" + (instanceInfo.instanceTemplate.challenge_times - instanceInfo.challengeTimes) + "/" + instanceInfo.instanceTemplate.challenge_times;
			// The add button appears only once all attempts are used.
			btnAdd.SetActive(instanceInfo.challengeTimes >= instanceInfo.instanceTemplate.challenge_times);
			// Kept in step with ShowSwap, so the sweep label follows the remaining count after
			// each update.
			GameUITools.FindChild<UILabel>(btnSwap10, "Label").text = "扫荡" + (instanceInfo.instanceTemplate.challenge_times - instanceInfo.challengeTimes) + "次";
		}
		else
		{
			txtTimes.gameObject.SetActive(false);
		}
	}

	private void ShowGoods()
	{
		if (goodsInfos == null)
			goodsInfos = new BetterList<SimpleGoodsInfo>();
		else
			goodsInfos.Clear();
		// show_drop_list is parsed into item ids, and each id must parse as an int and have a
		// template. A null array leaves the goods list empty.
		string[] itemArr = TemplateUtil.ParseFieldToArray(instanceInfo.instanceTemplate.show_drop_list);
		if (itemArr != null)
		{
			foreach (string id in itemArr)
			{
				SimpleGoodsInfo goodsInfo = new SimpleGoodsInfo();
				ItemTemplate template = BagModel.GetItemTemplate(int.Parse(id));
				goodsInfo.itemTemplate = template;
				goodsInfo.icon = template.icon;
				goodsInfo.quality = template.quality;
				goodsInfo.type = template.category;
				goodsInfo.tId = template.template_id;
				goodsInfos.Add(goodsInfo);
			}
		}

		HeroHelper.ShowGoods(goodsBar, goodsInfos, false);
	}

	private void ShowGoodsInfo(GameObject go, bool isPressed)
	{
		GameObject goodsInfoGo = GameUITools.FindChild(goodsBar, "goods_info");

		if (isPressed)
		{
			// Slot objects are named goods_0 to goods_4, so the last character is the slot index:
			// goods_3 gives 3. The size check ignores slots that have no drop.
			int index = int.Parse(go.name.Substring(go.name.Length - 1));
			if (goodsInfos != null && goodsInfos.size > index)
			{
				ItemTemplate template = goodsInfos[index].itemTemplate;
				GameUITools.FindChild<UILabel>(goodsInfoGo, "txt_goodsName").text = template.name;
				GameUITools.FindChild<UILabel>(goodsInfoGo, "txt_goodsGold").text = template.sell_price + "";
				GameUITools.FindChild<UILabel>(goodsInfoGo, "txt_goodsDesc").text = BagModel.GetItemDescribe(template.template_id);
				HeroHelper.ShowGoodsIcon(GameUITools.FindChild(goodsInfoGo, "icon"), template.template_id, template.quality, template.category);

				// The tooltip follows the pressed slot horizontally at a fixed height.
				goodsInfoGo.transform.localPosition = new Vector3(go.transform.localPosition.x, 122f);
				goodsInfoGo.SetActive(true);
			}
		}
		else
		{
			goodsInfoGo.SetActive(false);
		}
	}


	private void ShowMonsterInfo(GameObject go, bool isPressed)
	{
		GameObject monsterInfoGo = GameUITools.FindChild(monsters, "monster_info");

		if (isPressed)
		{
			int index = int.Parse(go.name.Substring(go.name.Length - 1));
			if (cacheMonInfos != null && cacheMonInfos.ContainsKey(index))
			{
				// Cached entries are stored as BaseHeroInfo and cast here to reach the
				// monster-specific name, level and template.
				MonsterInfo monsterInfo = cacheMonInfos[index] as MonsterInfo;
				GameUITools.FindChild<UILabel>(monsterInfoGo, "txt_monsterName").text = monsterInfo.name;
				GameUITools.FindChild<UILabel>(monsterInfoGo, "txt_monsterLv").text = "lv." + monsterInfo.level;
				GameUITools.FindChild<UILabel>(monsterInfoGo, "txt_monsterDesc").text = monsterInfo.monsterTemplate.monster_desc;
				HeroHelper.ShowHeroIcon(GameUITools.FindChild(monsterInfoGo, "icon"), monsterInfo.icon, false, monsterInfo.qualityLv);

				monsterInfoGo.transform.localPosition = new Vector3(go.transform.localPosition.x, 180f);
				monsterInfoGo.SetActive(true);
			}
		}
		else
		{
			monsterInfoGo.SetActive(false);
		}
	}

	private void OnGoodsUpdate(IEvent e)
	{
		// Refreshes the sweep item count whenever the bag reports a change.
		txtCount.text = "扫荡：" + bagModel.GetGoodsNum(55041);
	}

	private void OnFightClick(GameObject target)
	{
		// Marks all heroes alive before the troop panel opens for this stage.
		heroModel.SetAllHeroAlive();
		model.OpenHeroTroopPanel(0, 0, instanceInfo.instanceId);
	}

	private void OnClick(GameObject target)
	{
		switch (target.name)
		{
			case "btn_add":
				// The reset is not handled here; it is passed to this panel's listeners as an
				// event carrying the stage id.
				DispatchEvent(new CustomEvent(EVENT_REQUEST_RESET, instanceInfo.instanceId));
				break;
			case "btn_swap1":
				model.SwapInstance(instanceInfo.instanceId, 1);
				break;
			case "btn_swap10":
				// Uses the same count rule as the label in ShowSwap: 10 for instance_type 0,
				// otherwise the remaining attempts.
				int cNum = 0;
				if (instanceInfo.instanceTemplate.instance_type == 0)
				{
					cNum = 10;
				}
				else
				{
					cNum = instanceInfo.instanceTemplate.challenge_times - instanceInfo.challengeTimes;
				}
				model.SwapInstance(instanceInfo.instanceId, cNum);
				break;
		}
	}

	protected override void ToShow()
	{
		isShowCoverPanel = true;
		isShowTweenDown = true;
		base.ToShow();
		// isShowing is read after base.ToShow, so this branch follows the state that call leaves.
		if (isShowing)
		{
			resBar.ShowInfo();
			resBar.AddListeners();
		}
		else
		{
			// Hiding removes the listeners added while the panel was shown, so they stop firing
			// for a closed panel.
			resBar.RemoveListeners();
			bagModel.RemoveEventListener("bagGoodsUpdateList", OnGoodsUpdate);
			instanceInfo.RemoveEventListener("challengeTimesUpdate", ShowChallengeTimes);
		}
	}

	protected override void BaseShow()
	{
		base.BaseShow();
	}

	protected override void OnTweenFinish()
	{
		base.OnTweenFinish();
		// The guide check waits for the opening tween so that guide targets are in their final
		// place.
		if (isShowing)
		{
			CheckGuideState();
		}
	}

	private void Init()
	{
		// This guard makes the lookups and listener wiring happen once per panel instance; later
		// calls to Open reuse them.
		if (isInit)
			return;
		isInit = true;
		// Start is called here so the base setup runs before the lookups below.
		Start();
		coverPanel.alpha = 0.7f;
		monsters = GameUITools.FindChild(gameObject, "monsters");
		resBar = Find("resBar").AddComponent<ResBar>();
		resBar.Install();
		goodsBar = FindChild("goodsBar");
		starBar = GameUITools.FindChild(gameObject, "starBar");
		txtName = GameUITools.FindChild<UILabel>(gameObject, "txt_name");
		txtDesc = GameUITools.FindChild<UILabel>(gameObject, "txt_desc");
		txtCost = GameUITools.FindChild<UILabel>(gameObject, "txt_cost");
		txtTimes = GameUITools.FindChild<UILabel>(gameObject, "txt_challenge");
		panelSwap = GameUITools.FindChild(gameObject, "panel_swap");
		txtCount = GameUITools.FindChild<UILabel>(panelSwap, "txt_count");
		btnSwap10 = GameUITools.FindChild(panelSwap, "btn_swap10");
		btnAdd = GameUITools.FindChild(txtTimes.gameObject, "btn_add");
		// Both loops expect five slots per bar, named with a trailing digit from 0 to 4, which
		// matches the index parsing in the press handlers.
		for (int i = 0; i < 5; i++)
		{
			UIEventListener.Get(GameUITools.FindChild(goodsBar, "goods_" + i)).onPress = ShowGoodsInfo;
		}
		for (int i = 0; i < 5; i++)
		{
			UIEventListener.Get(GameUITools.FindChild(monsters, "monster_" + i)).onPress = ShowMonsterInfo;
		}
		UIEventListener.Get(GameUITools.FindChild(gameObject, "btn_close")).onClick = OnClose;
		UIEventListener.Get(GameUITools.FindChild(gameObject, "btn_fight")).onClick = OnFightClick;
		UIEventListener.Get(btnAdd).onClick = OnClick;
		UIEventListener.Get(btnSwap10).onClick = OnClick;
		UIEventListener.Get(GameUITools.FindChild(panelSwap, "btn_swap1")).onClick = OnClick;
		// Registers under the same name that CheckGuideState sends, so the guide system can find
		// this panel.
		RegisterGuidePanel();
	}


	/// <summary>
	/// Lets the guide system fetch a child object by key to point at it.
	/// </summary>
	public GameObject GetElement(string key)
	{
		GameObject target = Find(key);
		return target;
	}
	public bool Showing()
	{
		return isShowing;
	}
	/// <summary>
	/// Coroutine form of CheckGuideState that first waits delay seconds.
	/// </summary>
	private System.Collections.IEnumerator DelayCheckGuideState(float delay)
	{
		yield return new WaitForSeconds(delay);
		CheckGuideState();
	}
	public void CheckGuideOnClose()
	{
		guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE, null));
	}
	public void CheckGuideState()
	{
		guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "InstancePanel"));
	}
	public void RegisterGuidePanel()
	{
		Battle.Singleton<GuideManager>.inst.SetGuidePanelByType("InstancePanel", this);
	}
}
