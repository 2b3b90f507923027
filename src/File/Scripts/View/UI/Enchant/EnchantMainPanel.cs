/*
 * Runs a full-screen panel that raises the enchant level of one equipment piece worn by a hero.
 * Awake binds the widgets, and injection supplies the enchant model plus five helper models;
 * UpdateData then redraws the hero, the equipment slots and three material slots. Picking a slot
 * makes it currEnchantItem. Each material click adds one unit to costMaterialDict, whose summed
 * experience sets a bar target that Update tweens a few points per frame, refreshing the cost and
 * effect text on each step. Hero-equip and bag events only set updateFlag, so the rebuild waits
 * for the next Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Battle;


using Interface;
using Interface.Base;

using UnityEngine;

/// <summary>
/// Also acts as a guide view: it registers itself under the name EnchantMainPanel and hands named
/// widgets to guide steps through GetElement.
/// </summary>
public class EnchantMainPanel : PopContainer, IGuideView {

	#region C# 字段

	/// <summary>
	/// Lowest item quality that can be enchanted. Lower-quality equipment is refused in
	/// OnEquipGridClick and skipped by GlowAvailableItem and GetElement.
	/// </summary>
	public const int MIN_QUALITY = 2;
	private UIButton btnClose;
	private EnchantModel model;
	private HeroModel heroModel;
	private BagModel bagModel;
	private UserModel userModel;
	private GuideModel guideModel;
	private PirateBattleModel pirateBattleModel;

	public HeroInfo _heroInfo;
	private UISprite heroIcon;
	private GameObject equipItem;
	private UILabel heroInfoName;
	private UIGrid heroStarGrid;
	private UIButton btnDiamon;
	private UIButton btnMoney;
	private UIButton btnSelect;
	private UILabel costMoneyTxt;
	private UILabel costDiamonTxt;
	private UILabel effectTitleTxt;
	private UILabel effectDetailTxt;
	private UILabel propertyNameTxt;
	private UILabel heroCountTxt;
	private UILabel barTxt;
	private UISprite talkBg;
	private UILabel talkTxt;
	private GameObject equip;
	private List<GameObject> equipList = new List<GameObject>();
	/// <summary>
	/// Equipment slot being enchanted; null until a slot is picked and again after each UpdateData.
	/// GetTotalExp, GetEnchantExp and GetLeveTotalExp dereference it without checking, so they may
	/// run only while it is set.
	/// </summary>
	private EnchantItem currEnchantItem;
	private List<EnchantItem> materialList = new List<EnchantItem>();
	private List<UIButton> removeBtnList = new List<UIButton>();
	private List<UISprite> heroStarList = new List<UISprite>();
	private UISlider bar;
	private UITexture modelTexture;
	private UILabel addExpTxt;
	private UISprite diamondCost;
	/// <summary>
	/// Template ids of the three enchant materials, paired by index with materialList and
	/// removeBtnList.
	/// </summary>
	private int[] materialIds = new int[] { 55011, 55012, 55013 };

	/// <summary>
	/// Selected materials, keyed by bag item_id with the units chosen as the value. An entry stays
	/// at zero after its last removal; the dictionary is replaced, not cleared, when a new item is
	/// picked.
	/// </summary>
	private Dictionary<long, int> costMaterialDict = new Dictionary<long, int>();
	/// <summary>
	/// Experience points the bar moves per frame while TweenBar closes the gap to expectValue.
	/// </summary>
	public int amount = 6;
	private Manager manager;
	private PanelDragController dragController;
	private GameObject frame;
	public float tweenDuration = 0.5f;
	public float tweenHeight = 40;

	/// <summary>
	/// Direction of the running tween: true when barValue must climb to expectValue.
	/// </summary>
	private bool add = false;
	/// <summary>
	/// Cumulative experience the bar is heading for; barValue is the cumulative experience
	/// currently drawn.
	/// </summary>
	private int expectValue;
	private int barValue;
	/// <summary>
	/// Set by event handlers and consumed once in Update, which batches any number of events into
	/// one rebuild per frame.
	/// </summary>
	private bool updateFlag;
	/// <summary>
	/// True until the first UpdateData or item pick after an opening, so the available-equipment
	/// glow is applied only once per opening.
	/// </summary>
	private bool firstOpen = true;

	public HeroInfo heroInfo {
		get { return _heroInfo; }
		set {
			_heroInfo = value;
			// Assigning through this property, not the public field, is what subscribes the panel
			// to the hero's equipUpdate event.
			_heroInfo.AddEventListener("equipUpdate", OnHeroEquipUpdate);
		}
	}

	#endregion

	#region Unity事件

	private void Awake() {
		this.btnClose = this.Find<UIButton>("btnClose");
		this.heroIcon = this.Find<UISprite>("heroIcon");
		this.heroInfoName = this.Find<UILabel>("heroInfoName");

		// The lists come back in argument order, and that order is relied on: removeBtnList[i],
		// materialList[i] and materialIds[i] describe the same material, and star i shows when i
		// is below the star level.
		this.equipList = this.Find("equip0", "equip1", "equip2", "equip3", "equip4", "equip5");
		this.materialList = this.Find<EnchantItem>("material0", "material1", "material2");
		this.removeBtnList = this.Find<UIButton>("btnRemove0", "btnRemove1", "btnRemove2");
		this.heroStarList = this.Find<UISprite>("heroStar0", "heroStar1", "heroStar2", "heroStar3", "heroStar4");
		this.btnMoney = this.Find<UIButton>("btnMoney");
		this.btnSelect = this.Find<UIButton>("btnSelect");
		this.btnDiamon = this.Find<UIButton>("btnDiamond");
		this.costMoneyTxt = this.Find<UILabel>("costMoneyTxt");
		this.costDiamonTxt = this.Find<UILabel>("costDiamonTxt");
		this.propertyNameTxt = this.Find<UILabel>("propertyNameTxt");
		this.effectTitleTxt = this.Find<UILabel>("effectTitleTxt");
		this.effectDetailTxt = this.Find<UILabel>("effectDetailTxt");
		this.heroCountTxt = this.Find<UILabel>("heroCountTxt");
		this.talkBg = this.Find<UISprite>("talkBg");
		this.talkTxt = this.Find<UILabel>("talkTxt");
		this.diamondCost = this.Find<UISprite>("diamondCost");
		this.barTxt = this.Find<UILabel>("barTxt");
		this.bar = this.Find<UISlider>("bar");
		this.heroStarGrid = this.Find<UIGrid>("hero_star_grid");
		this.equip = Find("equip");
		this.equipItem = Find("equipItem");
		this.modelTexture = this.Find<UITexture>("model");
		this.modelTexture.shader = Shader.Find("Unlit/Premultiplied Colored");
		this.addExpTxt = this.Find<UILabel>("addExpTxt");
		this.frame = Find("bg_model");

		// Hidden template label that TweenAddExpTxt clones for each floating experience gain.
		this.addExpTxt.gameObject.SetActive(false);
		InitDragController();
		this.equipItem.SetActive(false);
		// SetTalkMsg and InitEventListener use the widgets found above, so they must come after
		// the lookups.
		SetTalkMsg(null);
		InitEventListener();
		RegisterGuidePanel();
	}

	private void InitDragController() {
		dragController = NGUITools.AddMissingComponent<PanelDragController>(gameObject);
		// The drag controller reports a swipe direction, which SwitchHero turns into the next or
		// previous hero.
		dragController.callBack = SwitchHero;
	}

	/// <summary>
	/// Cycles through all heroes with wrap-around. With heroes A, B, C and B current, a positive
	/// dir gives C, and from C it wraps to A. A non-positive dir from A gives C. With one hero the
	/// index does not change, so nothing is redrawn.
	/// </summary>
	private void SwitchHero(int dir) {
		List<HeroInfo> list = InitHeroList();
		int length = list.Count;
		if (length == 0) return;
		int index = list.IndexOf(heroInfo);
		int idx = index;
		if (dir > 0) {
			idx++;
			idx %= length;
		} else {
			idx--;
			idx = idx < 0 ? length - 1 : idx;
		}
		if (idx != index) {
			heroInfo = list[idx];
			UpdateData();
		}
	}

	/// <summary>
	/// Collects every hero in heroModel's map in enumeration order, which fixes the swipe order.
	/// </summary>
	private List<HeroInfo> InitHeroList() {
		List<HeroInfo> list = new List<HeroInfo>();
		for (int i = 0; i < 1; i++) {

			foreach (KeyValuePair<long, HeroInfo> item in heroModel.heroInfoMap) {
				HeroInfo info = item.Value;
				list.Add(info);
			}
		}
		return list;
	}

	private void InitEventListener() {
		UIEventListener.Get(btnClose.gameObject).onClick = OnClose;
		UIEventListener.Get(btnDiamon.gameObject).onClick = OnClickBtnDiamon;
		UIEventListener.Get(btnMoney.gameObject).onClick = OnClickBtnMoney;
		UIEventListener.Get(btnSelect.gameObject).onClick = OnClickBtnSelect;
		foreach (UIButton btn in removeBtnList) {
			UIEventListener.Get(btn.gameObject).onClick = OnClickRemoveBtn;
		}
	}

	#endregion

	#region 界面事件
	/// <summary>
	/// Hides this panel before asking the model to open the hero chooser.
	/// </summary>
	private void OnClickBtnSelect(GameObject go) {
		Show(false);
		model.OpenEnchantHeroPanel();
	}

	private void OnClickRemoveBtn(GameObject go) {
		UIButton btn = go.GetComponent<UIButton>();
		// The button's position in removeBtnList selects the matching material template id.
		int index = removeBtnList.IndexOf(btn);
		RemoveMaterial(materialIds[index]);
	}

	private void OnClickBtnMoney(GameObject go) {
		// Type 0 is the gold path; type 1, used by the crystal button, is handled differently in
		// CheckOnEnchant.
		bool pass = CheckOnEnchant(0);
		if (pass) {
			EnchantItemByMoney();
		}
	}

	private void OnClickBtnDiamon(GameObject go) {
		bool pass = CheckOnEnchant(1);
		if (pass) {
			EnchantItemByDiamond();
		}
	}

	#endregion

	#region 附魔
	private void EnchantItemByMoney() {
		model.EnchantItemByMoney(currEnchantItem.equipInfo.equipId, currEnchantItem.equipInfo.heroId, costMaterialDict);
	}

	private void EnchantItemByDiamond() {
		model.EnchantItemByDiamond(currEnchantItem.equipInfo.equipId, currEnchantItem.equipInfo.heroId);
	}

	/// <summary>
	/// Gates both enchant buttons. The gold path returns true only if an item is picked, not maxed,
	/// affordable and has a nonzero cost. The crystal path returns false every time: it shows a
	/// confirm dialog, and the request is sent only from that dialog's callback.
	/// </summary>
	private bool CheckOnEnchant(int type) {
		if (this.currEnchantItem == null || currEnchantItem.equipInfo == null) {
			GameUITools.ShowMsg(Battle.Singleton<LanguageManager>.inst.GetStr("EnchantMianPanle_ENCHANT_FAIL_NO_ITEM"));
			return false;
		}

		if (CheckReachTopLevel(currEnchantItem)) {
			GameUITools.ShowMsg("装备已附魔最高级");
			return false;
		}

		EnchantTemplate enchantTemplate = model.GetEnchantTemplate(currEnchantItem.itemTemplate.quality);

		if (type == 0) {
			int totalMoneyValue = GetCostMoney();
			if (userModel.myUserInfo.gold < totalMoneyValue) {
				ShowGoldRechargePanel();
				return false;
			}

			// The gold check runs first. With no material selected the cost is 0, so it passes,
			// and this check rejects the attempt.
			if (totalMoneyValue <= 0) {
				GameUITools.ShowMsg("请选择附魔材料");
				return false;
			}

		} else if (type == 1) {
			int totalDiamonValue = GetCostDiamond();
			if (userModel.myUserInfo.crystal < totalDiamonValue) {
				ShowRechargePanel();
				return false;
			}
			// 确认花水晶一键附魔
			string info = Battle.Singleton<LanguageManager>.inst.GetStr("EnchantMianPanle_ENCHANT_PAY_CONFIRM", totalDiamonValue);
			// Confirming calls EnchantItemByDiamond directly. The false below keeps
			// OnClickBtnDiamon from sending a second request.
			AlertContainer.ShowAlert(info, EnchantItemByDiamond, null);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Top level means the enchant level has reached the number of entries in the quality's
	/// experience list. A quality with no template gives an empty list, which counts as maxed at
	/// level 0.
	/// </summary>
	private bool CheckReachTopLevel(EnchantItem item) {
		List<int> list = GetExpListByQuality(currEnchantItem.itemTemplate.quality);
		return item.equipInfo.enchantLevel >= list.Count;

	}

	private void ShowGoldRechargePanel() {
		string msg = "金币不足，是否使用点金手？";
		AlertContainer.ShowAlert(msg, GotoGoldRecharge, null);
	}

	private void GotoGoldRecharge() {
		GameUITools.ShowMsg("打开点金手面板");
	}

	private void ShowRechargePanel() {
		string msg = "您的钻石不足，是否前往充值？";
		AlertContainer.ShowAlert(msg, GotoRecharge, null);
	}

	private void GotoRecharge() {
		GameUITools.ShowMsg("打开充值面板");
	}
	#endregion

	#region 打开关闭
	public override void Start() {
		base.Start(); //调用基类Inject
	}

	/// <summary>
	/// isShowing tells an opening from a closing here. UpdateData runs on open only if the models
	/// were already injected; otherwise InjectOtherModels draws the panel. Closing resets firstOpen
	/// so the next opening glows again, and frees the 3D hero model.
	/// </summary>
	protected override void ToShow() {
		base.isShowCoverPanel = true;
		base.coverPanel.alpha = 1;
		base.ToShow(); //调用基类Open
		if (base.isShowing) { //Open动画播放完成后
			SetTalkMsg("请选择 [ffd619]装备[-]");
			if (this.model != null && this.bagModel != null) {
				UpdateData();
			}
		} else { //Close动画播放完成后
			firstOpen = true;
			Battle.Singleton<UIModelDisplay>.inst.Destroy(modelTexture, null);
			CheckGuideOnClose();
		}
	}

	protected override void OnCoverPanel(GameObject go) {//点遮罩
		Show(false);
	}

	protected override bool fullScreen { get { return true; } }

	public override int ModelId { get { return (int)EnumModel.Id.enchant; } }

	#endregion

	#region 数据
	public override void InjectModel(IModel modelI) {
		this.model = modelI as EnchantModel;
		// The server result arrives as an int event payload: 1 means success, and any other value
		// is shown as an error code.
		model.AddEventListener("EVENT_ENCHANT_ENCHANT_RET", OnEnchantStateReturn);
	}

	private void OnHeroEquipUpdate(IEvent obj) {
		updateFlag = true;
	}

	private void OnMaterialUpdate(IEvent obj) {
		updateFlag = true;
	}

	private void OnEnchantStateReturn(IEvent obj) {
		int retCode = (int)obj.eventData;
		if (retCode == 1) {
			GameUITools.ShowMsg("附魔成功！");
		} else {
			GameUITools.ShowMsg("附魔失败！错误代码:" + retCode);
		}
	}

	public override int[] OtherModelId {
		// InjectOtherModels reads its list by position, so this order must match the casts there.
		get { return new int[] { (int)EnumModel.Id.hero, (int)EnumModel.Id.bag, (int)EnumModel.Id.user, (int)EnumModel.Id.guide, (int)EnumModel.Id.pirateBattle }; }
	}

	public override void InjectOtherModels(List<IModel> modelsI) {
		heroModel = modelsI[0] as HeroModel;
		bagModel = modelsI[1] as BagModel;
		userModel = modelsI[2] as UserModel;
		guideModel = modelsI[3] as GuideModel;
		pirateBattleModel = modelsI[4] as PirateBattleModel;
		bagModel.AddEventListener("bagGoodsUpdateList", OnMaterialUpdate);
		// If the panel is already open, draw it now, because ToShow skipped UpdateData while the
		// models were missing.
		if (isShowing) {
			UpdateData();
		}
	}

	/// <summary>
	/// Order matters. The slots are built first. The selection is cleared before
	/// CheckMaterialState, so every material shows zero chosen. GlowAvailableItem runs last because
	/// it reads the EnchantItem components that ShowEquip sets up.
	/// </summary>
	private void UpdateData() {
		SetHeroInfo();
		ShowEquip();
		ShowMaterial();
		ClearCurrEnchantItem();
		CheckMaterialState();
		CheckGuideState();
		UpdateVip();
		GlowAvailableItem();
	}

	/// <summary>
	/// Lights every worn slot that is active, at or above MIN_QUALITY, and not yet at top level, as
	/// a hint for what can be enchanted.
	/// </summary>
	private void GlowAvailableItem() {
		if (firstOpen) {
			firstOpen = false;
			for (int i = 0, len = HeroConst.EQUIP_PLACE.Length; i < len; i++) {
				int place = HeroConst.EQUIP_PLACE[i];
				GameObject go = GameUITools.FindChild(equip, "equip_" + (place - 1));
				if (go == null) continue;
				EnchantItem item = go.GetComponent<EnchantItem>();
				if (!item.itemActive || item.itemTemplate.quality < MIN_QUALITY) continue;
				List<int> expList = GetExpListByQuality(item.itemTemplate.quality);
				if (item.equipInfo != null && item.equipInfo.enchantLevel >= expList.Count) continue;
				item.lighting = true;
			}
		}
	}

	private void UpdateVip() {
		VipTemplate template = pirateBattleModel.GetVipTemplate((int)userModel.myUserInfo.vipLevel);
		// The crystal button and its cost label show only when the template for the user's VIP
		// level has open_sup_enchanting above zero.
		bool isOpen = template != null && template.open_sup_enchanting > 0;
		btnDiamon.gameObject.SetActive(isOpen);
		diamondCost.gameObject.SetActive(isOpen);
	}

	private void SetHeroInfo() {
		IconUtils.LoadIcon(heroIcon, heroInfo.heroTemplate.icon);
		heroInfoName.text = heroInfo.heroTemplate.name;
		heroCountTxt.text = heroInfo.level + "";
		SetHeroStar();
		SetHeroQualityFrame();
		// show_arg parses into rows: row 0 holds the x, y, z scale and row 1 the x, y, z position
		// for the rendered model.
		string[,] arr = TemplateUtil.ParseFieldTo2DArray(heroInfo.heroTemplate.show_arg);
		Vector3 scale = new Vector3(float.Parse(arr[0, 0]), float.Parse(arr[0, 1]), float.Parse(arr[0, 2]));
		Vector3 pos = new Vector3(float.Parse(arr[1, 0]), float.Parse(arr[1, 1]), float.Parse(arr[1, 2]));
		Battle.Singleton<UIModelDisplay>.inst.Show(this.modelTexture, heroInfo.modelId, scale, pos, "CommonState.idle", null, false);
	}

	private void SetHeroStar() {
		for (int i = 0; i < this.heroStarList.Count; i++) {
			UISprite star = this.heroStarList[i];
			star.gameObject.SetActive(i < heroInfo.starLv);
		}

		heroStarGrid.Reposition();
	}

	private void SetHeroQualityFrame() {
		HeroHelper.ShowHeroModelFrame(frame, heroInfo.qualityLv);
	}

	private void ClearCurrEnchantItem() {
		this.currEnchantItem = null;
		// A new dictionary discards all chosen materials. UpdateBar(0, 0, 0) then empties the bar
		// text, zeroes the costs and sets the effect title to no effect.
		this.costMaterialDict = new Dictionary<long, int>();
		barValue = expectValue = 0;
		UpdateBar(0, 0, 0);
		propertyNameTxt.text = string.Empty;
		effectTitleTxt.text = string.Empty;
		effectDetailTxt.text = string.Empty;
		UpdateGrayState(true);
	}

	private void UpdateGrayState(bool state) {
		for (int i = 0; i < this.materialList.Count; i++) {
			EnchantItem item = this.materialList[i];
			item.UpdateGrayState(state);
		}
	}

	private void UpdateBtnState(bool state) {
		btnDiamon.isEnabled = btnMoney.isEnabled = state;
	}

	private void ShowMaterial() {
		for (int i = 0; i < this.materialList.Count; i++) {
			EnchantItem item = this.materialList[i];
			int tempId = materialIds[i];
			ItemTemplate tmp = BagModel.GetItemTemplate(tempId);
			GoodsInfo info = bagModel.GetGoodsInfo(tempId);
			// Local count of owned units; it shadows the amount field that TweenBar uses.
			int amount = info == null ? 0 : info.itemInfo.amount;
			item.Show(true, tmp, false, false, true);
			item.UpdateCount(0, amount);
			UIEventListener.Get(item.gameObject).onClick = OnMaterialClick;
		}
	}

	/// <summary>
	/// Ignored until an equipment slot is picked. The guide check is scheduled 0.15 s later, once.
	/// </summary>
	private void OnMaterialClick(GameObject go) {
		if (this.currEnchantItem == null) {
			return;
		}

		if (CheckReachTopLevel(currEnchantItem)) {
			GameUITools.ShowMsg("装备已附魔最高级");
			return;
		}

		EnchantItem material = go.GetComponent<EnchantItem>();
		AddMaterial(material);
		TimerUtils.ins.AddTask(0.15f, CheckGuideState, 1);
	}

	/// <summary>
	/// Checks run in order: the material must be in the bag, fewer units chosen than owned, and the
	/// bar not yet full. Fullness is tested before the increment, so the last unit may overshoot.
	/// For example, at 580 of 600 a 50-exp unit is accepted, and the bar and gold cost clamp the
	/// result to 600.
	/// </summary>
	private void AddMaterial(EnchantItem item) {
		SetTalkMsg(null);
		int id = item.itemTemplate.template_id;
		GoodsInfo info = bagModel.GetGoodsInfo(id);
		if (info == null || info.itemInfo.amount <= 0) {
			GameUITools.ShowMsg("此材料数量不足");
			return;
		}

		long itemId = info.itemInfo.item_id;

		// 已选择此材料的数量大于等于实际材料数量 → "此材料已用完"
		if (costMaterialDict.ContainsKey(itemId) && costMaterialDict[itemId] >= info.itemInfo.amount) {
			GameUITools.ShowMsg("此材料已用完");
			return;
		}

		int totalExp = GetTotalExp();
		int enchantExp = GetEnchantExp();
		int selMaterialExp = enchantExp + GetSelectedMaterialExp();
		if (selMaterialExp >= totalExp) {
			GameUITools.ShowMsg("经验值已满");
			return;
		}

		int count = 0;
		if (costMaterialDict.ContainsKey(itemId)) {
			count = costMaterialDict[itemId];
		}

		count++;
		costMaterialDict[itemId] = count;

		selMaterialExp = enchantExp + GetSelectedMaterialExp();
		UpdateBarByExp(selMaterialExp, true);

		CheckMaterialState();
		TweenAddExpTxt(item);
	}

	/// <summary>
	/// Syncs each material slot with the selection: it shows chosen and owned counts, and shows the
	/// remove button only while at least one unit is chosen.
	/// </summary>
	private void CheckMaterialState() {
		for (int i = 0; i < materialIds.Length; i++) {
			int tempId = materialIds[i];
			GoodsInfo info = bagModel.GetGoodsInfo(tempId);
			UIButton btnRemove = removeBtnList[i];
			EnchantItem item = materialList[i];
			int amount = info == null ? 0 : info.itemInfo.amount;
			if (info != null && costMaterialDict.ContainsKey(info.itemInfo.item_id)) {
				int costCount = costMaterialDict[info.itemInfo.item_id];
				if (costCount > 0) {
					btnRemove.gameObject.SetActive(true);
					item.UpdateCount(costCount, amount);
					continue;
				}
			}
			item.UpdateCount(0, amount);
			btnRemove.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Sums enchant_exp times chosen units, looking each item up in the bag by item_id. Zero-count
	/// entries add nothing.
	/// </summary>
	private int GetSelectedMaterialExp() {
		int totalValue = 0;
		foreach (KeyValuePair<long, int> kv in costMaterialDict) {
			GoodsInfo info = bagModel.goodsDic[kv.Key];
			totalValue += info.itemTemplate.enchant_exp * kv.Value;
		}
		return totalValue;
	}

	private void UpdateCost() {
		int costMoney = this.currEnchantItem != null ? GetCostMoney() : 0;
		int costDiamond = this.currEnchantItem != null ? GetCostDiamond() : 0;
		// A cost the user cannot afford is wrapped in red colour markup.
		string strMoney = userModel.myUserInfo.gold >= costMoney ? costMoney + "" : "[ff0000]" + costMoney + "[-]";
		string strDiamon = userModel.myUserInfo.crystal >= costDiamond ? costDiamond + "" : "[ff0000]" + costDiamond + "[-]";
		costMoneyTxt.text = "[e8b864]消耗金币:[-] " + strMoney;
		costDiamonTxt.text = "[e8b864]消耗水晶:[-] " + strDiamon;
	}

	/// <summary>
	/// Gold is charged only for experience that fits below the cap. With 350 already earned, a 600
	/// cap and 400 selected: min(750, 600) - 350 = 250, times the template's copper price.
	/// </summary>
	private int GetCostMoney() {
		if (currEnchantItem != null) {
			EnchantTemplate template = model.GetEnchantTemplate(currEnchantItem.itemTemplate.quality);
			int materialExp = GetSelectedMaterialExp();
			int equipExp = GetEnchantExp();
			int totalExp = GetTotalExp();
			return (Mathf.Min(materialExp + equipExp, totalExp) - equipExp) * template.copper;
		}
		return 0;
	}

	/// <summary>
	/// The crystal price fills the item to the cap no matter what is selected. With 350 earned of
	/// 600, it is 250 times the template's crystal price.
	/// </summary>
	private int GetCostDiamond() {
		int totalDiamon = 0;
		if (currEnchantItem != null) {
			EnchantTemplate template = model.GetEnchantTemplate(currEnchantItem.itemTemplate.quality);
			int equipExp = GetEnchantExp();
			int totalExp = GetTotalExp();
			totalDiamon = (totalExp - equipExp) * template.crystal;
		}
		return totalDiamon;
	}

	/// <summary>
	/// Experience needed to reach top level: the sum of all per-level requirements.
	/// </summary>
	private int GetTotalExp() {
		List<int> list = GetExpListByQuality(currEnchantItem.itemTemplate.quality);
		int totalExp = 0;
		for (int i = 0; i < list.Count; i++) {
			totalExp += list[i];
		}
		return totalExp;
	}

	/// <summary>
	/// Cumulative experience already in the item: every completed level's requirement plus the
	/// progress into the current level. With list [100, 200, 300], level 2 and progress 50, that is
	/// 100 + 200 + 50 = 350.
	/// </summary>
	private int GetEnchantExp() {
		List<int> list = GetExpListByQuality(currEnchantItem.itemTemplate.quality);
		int exp = currEnchantItem.equipInfo.enchantExp;
		if (currEnchantItem.equipInfo.enchantLevel > 0) {
			for (int i = 0; i < currEnchantItem.equipInfo.enchantLevel; i++) {
				exp += list[i];
			}
		}
		return exp;
	}

	/// <summary>
	/// 该等级升级所需经验
	/// </summary>
	/// <returns></returns>
	private int GetLeveTotalExp() {
		// Entry [level] is the requirement of the level in progress. At top level this index is
		// past the end, so AddItem calls this only after CheckReachTopLevel returns false.
		int quality = currEnchantItem.itemTemplate.quality;
		int level = currEnchantItem.equipInfo.enchantLevel;
		List<int> list = GetExpListByQuality(quality);
		return list[level];
	}

	/// <summary>
	/// Runs each frame and steps barValue by amount toward expectValue, clamping at the target.
	/// Going from 350 to 400 with a step of 6 takes nine frames: 356 up to 398, then 404 clamped to
	/// 400. It pauses while the panel or bar is hidden.
	/// </summary>
	private void TweenBar() {
		if (isShowing && this.bar != null && bar.gameObject != null && bar.gameObject.activeInHierarchy) {
			if (add) {
				if (barValue < expectValue) {
					barValue += amount;
					if (barValue > expectValue) {
						barValue = expectValue;
					}
					UpdateBarByExpImediate(barValue);
				}
			} else {
				if (barValue > expectValue) {
					barValue -= amount;
					if (barValue < expectValue) {
						barValue = expectValue;
					}
					UpdateBarByExpImediate(barValue);
				}
			}
		}
	}

	/// <summary>
	/// Any rebuild re-selects the previously picked slot, because UpdateData clears it. Chosen
	/// materials are still discarded, since AddItem starts a new dictionary; AddItem returns at
	/// once if nothing was picked.
	/// </summary>
	private void Update() {
		if (updateFlag) {
			updateFlag = false;
			if (isShowing) {
				EnchantItem temp = currEnchantItem;
				UpdateData();
				AddItem(temp);
			}
		}

		TweenBar();
	}

	/// <summary>
	/// currValue and maxValue are within-level values; enchantLevel counts levels already done. The
	/// caption names the level being worked on, so progress 50 of 300 at level 2 reads as 3-star
	/// 50/300.
	/// </summary>
	private void UpdateBar(int currValue, int maxValue, int enchantLevel) {
		if (currValue > maxValue) {
			currValue = maxValue;
		}
		float ratio = maxValue == 0 ? 0f : (float)currValue / (float)maxValue;
		this.bar.value = ratio;

		barTxt.text = maxValue == 0 ? string.Empty : (enchantLevel + 1) + "星附魔 " + currValue + "/" + maxValue;
		UpdateCost();
		// A full bar previews the effect of the next level, so 300 of 300 at level 2 shows level-3
		// effects.
		int level = currValue > 0 && maxValue > 0 && currValue == maxValue ? enchantLevel + 1 : enchantLevel;
		UpdateEffect(level);
	}

	/// <summary>
	/// Values are capped at the total. With tween the value only becomes the target, and Update
	/// animates toward it; the direction is fixed here from where the bar currently stands.
	/// </summary>
	private void UpdateBarByExp(int exp, bool tween) {
		int totalExp = GetTotalExp();
		exp = Mathf.Min(exp, totalExp);
		if (tween) {
			expectValue = exp;
			add = barValue < expectValue;
		} else {
			UpdateBarByExpImediate(exp);
		}
	}

	/// <summary>
	/// Turns cumulative experience into level and progress. With [100, 200, 300] and 350: 350 is
	/// past 100 and past 300, then falls in the third band, giving UpdateBar(50, 300, 2). At 600 no
	/// band matches, so the last level is drawn full.
	/// </summary>
	private void UpdateBarByExpImediate(int exp) {
		List<int> list = GetExpListByQuality(currEnchantItem.itemTemplate.quality);
		int total = 0;
		int index = 0;
		index = 0;
		for (; index < list.Count; index++) {
			if (total <= exp && total + list[index] > exp) {
				UpdateBar(exp - total, list[index], index);
				return;
			}
			total += list[index];
		}
		index = list.Count - 1;
		UpdateBar(list[index], list[index], index);
	}

	//更新进度条 升级附魔
	private void UpdateBarToTop() {
		// Fills the bar without UpdateBar, so the effect text stays as AddItem set it.
		bar.gameObject.SetActive(true);
		UpdateCost();
		bar.value = 1;
		barTxt.text = "装备已附魔最高级";
	}

	/// <summary>
	/// Removes one unit. The entry is kept at zero, and the bar target is recomputed so the bar
	/// tweens back down.
	/// </summary>
	private void RemoveMaterial(int itemTemplateId) {
		GoodsInfo info = bagModel.GetGoodsInfo(itemTemplateId);
		if (info == null || !costMaterialDict.ContainsKey(info.itemInfo.item_id)) {
			return;
		}
		int count = costMaterialDict[info.itemInfo.item_id];
		if (count <= 0) {
			return;
		}
		count--;
		costMaterialDict[info.itemInfo.item_id] = count;
		int enchantExp = GetEnchantExp();
		int selMaterialExp = enchantExp + GetSelectedMaterialExp();
		UpdateBarByExp(selMaterialExp, true);

		CheckMaterialState();
	}

	/// <summary>
	/// Slot objects are named equip_ followed by place minus 1. A worn piece is shown lit with its
	/// level count. An empty place shows, inactive, the template from column 1 of the hero's
	/// equip_list row with the same index.
	/// </summary>
	private void ShowEquip(IEvent e = null) {
		HeroEquipTemplate template = heroModel.GetHeroEquipTemplate(heroInfo.heroTemplate.template_id, heroInfo.qualityLv);
		string[,] equipConfig = TemplateUtil.ParseFieldTo2DArray(template.equip_list);
		for (int i = 0, len = HeroConst.EQUIP_PLACE.Length; i < len; i++) {
			int place = HeroConst.EQUIP_PLACE[i];
			GameObject go = GameUITools.FindChild(equip, "equip_" + (place - 1));
			EnchantItem item = NGUITools.AddMissingComponent<EnchantItem>(go);
			int templateId = int.Parse(equipConfig[i, 1]);
			HeroEquipInfo equipInfo = heroInfo.GetEquipInfo(place);
			item.equipInfo = equipInfo;
			ItemTemplate tmp = BagModel.GetItemTemplate(templateId);
			if (equipInfo != null) {
				List<int> expList = GetExpListByQuality(equipInfo.itemTemplate.quality);
				item.Show(true, equipInfo.itemTemplate, false, true, false, expList.Count);
			} else {
				item.Show(false, tmp, false, false, false);
			}
			UIEventListener.Get(go.gameObject).onClick = OnEquipGridClick;

		}
	}

	/// <summary>
	/// Empty slots and pieces below MIN_QUALITY cannot be picked.
	/// </summary>
	private void OnEquipGridClick(GameObject target) {
		EnchantItem item = target.GetComponent<EnchantItem>();
		if (item.itemTemplate == null || item.equipInfo == null) return;
		if (item.itemTemplate.quality < MIN_QUALITY) {
			GameUITools.ShowMsg("需要附魔的装备，至少需要绿色品质");
			return;
		}
		AddItem(item);
		CheckGuideState();
	}

	/// <summary>
	/// Makes the item current and resets the selection. barValue and expectValue are set to the
	/// item's cumulative experience so the bar starts there without tweening. A maxed item shows a
	/// full bar with no prompt; otherwise the bar shows progress in the current level and the
	/// material prompt appears. Materials and enchant buttons are then enabled.
	/// </summary>
	private void AddItem(EnchantItem item) {
		if (item == null) return;
		firstOpen = false;
		this.currEnchantItem = item;
		int enchantLevel = item.equipInfo.enchantLevel;
		SetItemLighting(item);
		propertyNameTxt.text = ItemConst.ITEM_COLOR[item.itemTemplate.quality - 1] + item.itemTemplate.name + "[-]";
		UpdateEffect(enchantLevel);
		costMaterialDict = new Dictionary<long, int>();

		barValue = expectValue = GetEnchantExp();

		//判断附魔等级
		if (CheckReachTopLevel(item)) {
			UpdateBarToTop();
			SetTalkMsg(null);
		} else {
			SetTalkMsg("请选择[ffd619]附魔材料[-]");
			int levelTotal = GetLeveTotalExp();
			UpdateBar(currEnchantItem.equipInfo.enchantExp, levelTotal, currEnchantItem.equipInfo.enchantLevel);
		}

		CheckMaterialState();
		UpdateGrayState(false);
		UpdateBtnState(true);
	}

	/// <summary>
	/// Level 0 is titled as no effect. The detail lines are written only while an item is selected.
	/// </summary>
	private void UpdateEffect(int enchantLevel) {
		effectTitleTxt.text = enchantLevel == 0 ? "无附魔效果" : (enchantLevel + "星附魔效果");
		if (currEnchantItem != null) {
			effectDetailTxt.text = GetEnchantDetailStr(currEnchantItem.itemTemplate.attribute, currEnchantItem.itemTemplate.enchant_attribute, enchantLevel);
		}
	}

	/// <summary>
	/// Builds one coloured line per base attribute: the name from column 0, the value from column
	/// 2, and for levels above 0 a green bonus equal to column 2 of the enchant row with the same
	/// index times the level. For example, 5 per level at level 3 shows +15.
	/// </summary>
	private string GetEnchantDetailStr(string attribute, string enchantAttribute, int enchantLevel) {
		if (String.IsNullOrEmpty(attribute)) {
			return string.Empty;
		}
		string str = string.Empty;
		string str2 = string.Empty;
		string[,] attributeAry = TemplateUtil.ParseFieldTo2DArray(attribute);
		string[,] enchantAry = null;
		if (enchantLevel > 0 && enchantAttribute != null) {
			enchantAry = TemplateUtil.ParseFieldTo2DArray(enchantAttribute);
		}

		for (int i = 0; i < attributeAry.GetLength(0); i++) {
			string key = attributeAry[i, 0];
			string current = attributeAry[i, 2];
			string originalName = ItemConst.ATTRIBUTE_NAME_DIC[key];
			if (enchantLevel > 0 && enchantAttribute != null) {
				int added = int.Parse(enchantAry[i, 2]) * enchantLevel;
				str2 = added > 0 ? "[25fb06]+" + added + "[-]" : string.Empty;
			}
			str = str + "[e8b864]" + originalName + "：[-]" + "[ffffff]" + current + "[-]" + str2 + "\n";
		}

		return str;
	}

	/// <summary>
	/// Only the given slot glows; all others are switched off, including those lit by
	/// GlowAvailableItem.
	/// </summary>
	private void SetItemLighting(EnchantItem item) {
		for (int i = 0, len = HeroConst.EQUIP_PLACE.Length; i < len; i++) {
			int place = HeroConst.EQUIP_PLACE[i];
			GameObject go = GameUITools.FindChild(equip, "equip_" + (place - 1));
			EnchantItem tmpItem = go.GetComponent<EnchantItem>();
			tmpItem.lighting = tmpItem == item;
		}
	}

	/// <summary>
	/// Parses the template's experience field into per-level requirements, trimming each entry
	/// before int.Parse.
	/// </summary>
	private List<int> ConvertExpList(string exp_list) {
		List<int> list = new List<int>();
		string[] ids = TemplateUtil.ParseFieldToArray(exp_list);
		foreach (string id in ids) {
			list.Add(int.Parse(id.Trim()));
		}
		return list;
	}

	/// <summary>
	/// Looks up the enchant template keyed by quality as a string and reparses it on every call. A
	/// missing template yields an empty list.
	/// </summary>
	private List<int> GetExpListByQuality(int quality) {
		string template_Id = quality + "";
		if (!model.enchantTemplateDict.ContainsKey(template_Id)) {
			return new List<int>();
		}
		EnchantTemplate template = (EnchantTemplate)model.enchantTemplateDict[template_Id];
		List<int> list = ConvertExpList(template.exp_list);
		return list;
	}

	#endregion

	#region 文本

	/// <summary>
	/// Null hides the talk bubble and empties it; any other text shows the bubble with that text.
	/// </summary>
	private void SetTalkMsg(string msg) {
		if (msg == null) {
			talkTxt.text = string.Empty;
			talkBg.gameObject.SetActive(false);
			talkTxt.gameObject.SetActive(false);
		} else {
			talkTxt.text = msg;
			talkBg.gameObject.SetActive(true);
			talkTxt.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Clones the hidden label, shows the unit's enchant_exp, and floats it up by tweenHeight while
	/// fading out over tweenDuration; OnFinished then removes it.
	/// </summary>
	private void TweenAddExpTxt(EnchantItem item) {
		ItemTemplate temp = item.itemTemplate;
		UILabel newLabel = GameUITools.AddNewChild<UILabel>(gameObject, addExpTxt.gameObject);
		newLabel.text = "+" + temp.enchant_exp;
		Vector3 from = addExpTxt.gameObject.transform.localPosition;
		Vector3 to = new Vector3(from.x, from.y + tweenHeight, from.z);
		newLabel.gameObject.transform.localPosition = from;
		TweenPosition.Begin(newLabel.gameObject, tweenDuration, to);
		TweenAlpha tweenAlpha = TweenAlpha.Begin(newLabel.gameObject, tweenDuration, 0);
		tweenAlpha.AddOnFinished(OnFinished);
	}

	private void OnFinished() {
		// UITweener.current is the tween that just finished, which identifies the floating label
		// to destroy.
		GameObject go = UITweener.current.gameObject;
		if (go != null) {
			go.SetActive(false);
			GameObject.Destroy(go);
		}
	}
	#endregion

	/// <summary>
	/// Guide lookup. FirstAvailableEquip returns the first slot, in EQUIP_PLACE order, holding an
	/// item at or above MIN_QUALITY. FirstAvailableMaterial returns the first material with owned
	/// units not yet all chosen. Any other key is looked up by widget name.
	/// </summary>
	public GameObject GetElement(string key) {
		GameObject go = null;
		if (key == "FirstAvailableEquip") {
			for (int i = 0, len = HeroConst.EQUIP_PLACE.Length; i < len; i++) {
				int place = HeroConst.EQUIP_PLACE[i];
				GameObject child = GameUITools.FindChild(equip, "equip_" + (place - 1));
				if (child != null) {
					EnchantItem item = child.GetComponent<EnchantItem>();
					if (item != null && item.itemTemplate != null && item.itemTemplate.quality >= MIN_QUALITY) {
						return child;
					}
				}
			}
			return null;
		} else if (key == "FirstAvailableMaterial") {
			foreach (EnchantItem item in materialList) {
				if (item != null && item.totalCount > 0 && item.costCount < item.totalCount) {
					return item.gameObject;
				}
			}
			return null;
		} else {
			go = Find(key);
		}
		return go;
	}

	private IEnumerator DelayCheckGuideState(float delay) {
		yield return new WaitForSeconds(delay);
		CheckGuideState();
	}

	#region IGuideView

	public bool Showing() {
		return isShowing;
	}

	public void CheckGuideOnClose() {
		this.guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE, null));
	}

	public void CheckGuideState() {
		// Tells the guide model to re-evaluate its steps for this panel, identified by the name
		// EnchantMainPanel.
		this.guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "EnchantMainPanel"));
	}

	public void RegisterGuidePanel() {
		Battle.Singleton<GuideManager>.inst.SetGuidePanelByType("EnchantMainPanel", this);
	}

	#endregion

}
