/*
 * Drives the full-screen rune screen: six rune lists on two tabs (three carve types, three elite
 * types), three rotating slot groups, per-attribute totals, a compound sub-panel and hooks for the
 * tutorial guide. Refresh is gated by UpdateData. It waits for three things: Awake must have found
 * the widgets, the rune model must be injected, and user info must arrive from InjectOtherModels.
 * Whichever of these comes last runs DoUpdateData. Clicking a rune adds it to the compound canvas
 * when that canvas is open. Otherwise the ring turns to the rune's slot group, and the socket
 * request is sent from the rotation callback. Hiding the panel clears the lists and tears down
 * effects.
 */
using UnityEngine;
using System.Collections;
using Battle;
using System.Collections.Generic;
using Interface.Base;
using System;

public class RunePanel : PopContainer, IGuideView
{
	const int RING_EFFECT_YELLOW = 16504; 
	const int RING_EFFECT_RED = 16505; 
	const int RING_EFFECT_BLUE = 16506;

	const int FOOT_EFFECT_YELLOW = 16501; 
	const int FOOT_EFFECT_RED = 16502; 
	const int FOOT_EFFECT_BLUE = 16503;

    const string TAB_STATE_NORMAL = "button_fuwenanniu_b";
    const string TAB_STATE_PRESS = "button_fuwenanniu_a";

    RuneModel model;
    BagModel bagModel;
    ShopModel shopModel;
    UserModel userModel;
    GuideModel guideModel;
    MyUserInfo myUserInfo;

    UISprite btnElite;
    UISprite btnCarve;
    UISprite redPointElite;
    UISprite redPointCarve;
    UITable tableElite;
    UITable tableCarve;
    UIButton btnClose;
    UIButton btnShop;
    UIButton btnCompound;
    RuneCompoundCanvas runeCompoundCanvs;
     
    List<UILabel> txtPropertyList;
    List<RuneSlotGroup> slotGroupList;
    public GameObject runeItemCellGo;
    RuneTypeCell runeTypeCellAttack;
    RuneTypeCell runeTypeCellDefense;
    RuneTypeCell runeTypeCellCrit;
    RuneTypeCell runeTypeCellHp;
    RuneTypeCell runeTypeCellMp;
    RuneTypeCell runeTypeCellHeal;
    public RuneRotateController rotateController;
    UIEffectDisplay ringInnerEffectPlay;
    UIEffectDisplay ringOutterEffectPlay;
    public float POS_EFFECT_RING_INNER = 1.95f;
    public float POS_EFFECT_RING_OUTTER = 1.94f;
    public float POS_EFFECT_FOOT = 0.31f;

	UIEffectDisplay effectPlay;
	List<UIEffectDisplay> redFootEffectPlayList;
	List<UIEffectDisplay> blueFootEffectPlayList;
	List<UIEffectDisplay> yellowFootEffectPlayList;

    bool initFlag;
    bool updateFlag;
     
    void Awake()
    {
        btnCarve = Find<UISprite>("btnCarve");
        redPointElite = Find<UISprite>("redPointElite");
        redPointCarve = Find<UISprite>("redPointCarve");

        btnElite = Find<UISprite>("btnElite");
        btnClose = Find<UIButton>("btnClose");
        btnCompound = Find<UIButton>("btnCompound");
        tableCarve = Find<UITable>("tableCarve");
        tableElite = Find<UITable>("tableElite");
        runeItemCellGo = Find("RuneItemCell");
        txtPropertyList = Find<UILabel>(new string[]{"txtTotalProperty0" ,"txtTotalProperty1" ,"txtTotalProperty2" ,"txtTotalProperty3" ,"txtTotalProperty4" ,"txtTotalProperty5"});
        btnShop = Find<UIButton>("btnShop");
        slotGroupList = Find<RuneSlotGroup>(new string[]{"slotGroup1", "slotGroup2", "slotGroup3"});
         
        runeCompoundCanvs = Find<RuneCompoundCanvas>("RuneCompoundCanvas");

        runeTypeCellAttack = Find<RuneTypeCell>("RuneTypeCellAttack");
        runeTypeCellCrit = Find<RuneTypeCell>("RuneTypeCellCrit");
        runeTypeCellDefense = Find<RuneTypeCell>("RuneTypeCellDefense");
        runeTypeCellHp = Find<RuneTypeCell>("RuneTypeCellHp");
        runeTypeCellMp = Find<RuneTypeCell>("RuneTypeCellMp");
        runeTypeCellHeal = Find<RuneTypeCell>("RuneTypeCellHeal");

        rotateController = Find<RuneRotateController>("rotateCenter");
        rotateController.panel = this;

        ringInnerEffectPlay = Find<UIEffectDisplay>("ringInnerEffect");
        ringOutterEffectPlay = Find<UIEffectDisplay>("ringOutterEffect");

		// footEffect1 to footEffect12 are split into three lists of four: 1–4 red, 5–8 blue, 9–12
		// yellow.
		redFootEffectPlayList = new List<UIEffectDisplay> ();
		for (int i = 1; i <= 4; i++) {
			var foot = Find<UIEffectDisplay> ("footEffect" + i);
			redFootEffectPlayList.Add (foot);
		}
		blueFootEffectPlayList = new List<UIEffectDisplay> ();
		for (int i = 5; i <= 8; i++) {
			var foot = Find<UIEffectDisplay> ("footEffect" + i);
			blueFootEffectPlayList.Add (foot);
		}
		yellowFootEffectPlayList = new List<UIEffectDisplay> ();
		for (int i = 9; i <= 12; i++) {
			var foot = Find<UIEffectDisplay> ("footEffect" + i);
			yellowFootEffectPlayList.Add (foot);
		}

        InitEventListener();

        initFlag = true;
        // This call is usually stored for later, because the models may not be injected yet;
        // InjectModel and InjectOtherModels call UpdateData again.
        UpdateData();

        UpdateFootEffect();

        RegisterGuidePanel();
    }

    void InitEventListener()
    {
        UIEventListener.Get(btnCarve.gameObject).onClick =(v)=>{OnClickBtnCarve(v);};
        UIEventListener.Get(btnElite.gameObject).onClick =(v)=>{OnClickBtnElite(v);};
        UIEventListener.Get(btnClose.gameObject).onClick =(v)=>{OnClose(v);};
        UIEventListener.Get(btnCompound.gameObject).onClick =(v)=>{OnClickBtnCompound(v);};  
        UIEventListener.Get(btnShop.gameObject).onClick = (v)=>{OnClickBtnShop(v);};
    }

    /// <summary>
    /// For each slot group, sets its 1-based group number and fills in the model as dispatcher and
    /// this panel when either is missing. It then lets the group refresh its slots from the socket
    /// map.
    /// </summary>
    public void UpdateSlotIndex()
    {
        var dict = GetSockSlotDict();
        for (int i = 0; i < slotGroupList.Count; i++)
        {
            var slotgroup = slotGroupList[i];
            if (slotgroup.dispatcher == null) slotgroup.dispatcher = model;
            if (slotgroup.panel == null) slotgroup.panel = this;
            slotgroup.groupIndex = i + 1; //先默认设置
            slotgroup.UpdateSlotIndex(dict);
        }
    }

    public void UnActiveAllSockEffect(RuneSlot slot)
    {
        for (int i = 0; i < slotGroupList.Count; i++)
        {
            var slotgroup = slotGroupList[i];
            slotgroup.UnActiveAllSockEffect(slot);
        }
    }

    /// <summary>
    /// Builds a map from each socketed rune id (the value in runeSockDict) to the template
    /// GetRuneTemplate returns for its slot key. A later entry with the same rune id overwrites an
    /// earlier one.
    /// </summary>
    Dictionary<int, RuneTemplate> GetSockSlotDict()
    {
        Dictionary<int, RuneTemplate> result = new Dictionary<int, RuneTemplate>();
        foreach(var kvp in model.runeSockDict)
        {
            var slot = kvp.Key;
            var runeId = kvp.Value;
            var template = model.GetRuneTemplate(kvp.Key);
            result[runeId] = template;
        }
        return result;
    }

    public void OnClickBtnShop(GameObject go)
    {
        Show(false);
        // This panel is hidden before the shop opens.
        shopModel.OpenMainPanel(5);
    }

    void OnClickBtnCompound(GameObject go)
    {
        // Falls back to 0 gold when user info has not arrived yet.
        var gold = this.myUserInfo != null ? this.myUserInfo.gold : 0;
        this.runeCompoundCanvs.ClearItem();
        this.runeCompoundCanvs.Open(this, gold);
        // The rotating ring is hidden while the compound canvas is open.
        SetRotateGoActive(false);
    }

    public void SetRotateGoActive(bool active)
    {
        this.rotateController.gameObject.SetActive(active);
    }

    void OnClickBtnElite(GameObject go)
    {
        ShowTable(tableElite);
        SelectBtn(btnElite);
        UpdateEliteCellList();
    }

    void OnClickBtnCarve(GameObject go)
    {
        ShowTable(tableCarve);
        SelectBtn(btnCarve);
        UpdateCarveCellList();
    }

    void SelectBtn(UISprite btn)
    {
        // Both tabs are reset to the normal sprite first, so only the clicked tab ends up pressed.
        btnCarve.spriteName = btnElite.spriteName = TAB_STATE_NORMAL;
        btn.spriteName = TAB_STATE_PRESS; 
    }

    void ShowTable(UITable table)
    {
        tableCarve.gameObject.SetActive(false);
        tableElite.gameObject.SetActive(false);
        // Passing null leaves both tables hidden.
        if (table != null)
        {
            table.gameObject.SetActive(true);
            table.Reposition();
        }
    }

    public override int ModelId
    {
        get
        {
            return  (int)EnumModel.Id.rune;
        }
    }

    public override void InjectModel(IModel modelI)
    {
        this.model = modelI as RuneModel;
        UpdateData();
    }

    public override int[] OtherModelId
    {
        get { return new int[] {(int)EnumModel.Id.bag,(int)EnumModel.Id.shop,(int)EnumModel.Id.user,(int)EnumModel.Id.guide}; }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        this.bagModel = modelsI[0] as BagModel;
        this.shopModel = modelsI[1] as ShopModel;
        this.userModel = modelsI[2] as UserModel;
        this.guideModel = modelsI[3] as GuideModel;
        // UpdateData needs myUserInfo, so it is cached before the refresh below.
        this.myUserInfo = userModel.myUserInfo;
        UpdateData();
        // Once all models are present, opens the list whose type matches the ring's current group.
        DisplayCellListByRotate();
    }

    public void Open()
    {
        Show(true);
    }

    protected override void OnCoverPanel(GameObject go)
    {
        Show(false);
    }

    protected override void ToShow()
    {
        // The cover panel is enabled and made opaque before base.ToShow runs.
        this.isShowCoverPanel = true;
        this.coverPanel.alpha = 1.0f;
        base.ToShow();
        if (isShowing)
        {
            UpdateData();
            // The guide check is scheduled half a second after the panel is shown.
            TimerUtils.ins.AddTask(0.5f,CheckGuideState);
        }
        else
        {
            ClearAllType();
            // Each RuneItemCell subscribes to this event in InjectModel, so one dispatch reaches
            // every cell.
            model.DispatchEvent(new CustomEvent("EVENT_RUNE_DESTROY_EFFECT"));
            this.ringInnerEffectPlay.DestroyEffect();
            this.ringOutterEffectPlay.DestroyEffect();
            this.runeCompoundCanvs.Show(false);
            this.runeCompoundCanvs.DestroyEffect();

            DestroyFootEffect();
        }
    }

	void DestroyFootEffect(){
		foreach (var foot in redFootEffectPlayList) {
			foot.DestroyEffect ();
		}
		foreach (var foot in blueFootEffectPlayList) {
			foot.DestroyEffect ();
		}
		foreach (var foot in yellowFootEffectPlayList) {
			foot.DestroyEffect ();
		}
	}

    public void UpdateData()
    {
        // Widgets from Awake, the rune model and the user info are all required; whichever arrives
        // last runs the refresh.
        if (!initFlag ||model == null || myUserInfo == null)
        {
            updateFlag = true;
            return;
        }
        DoUpdateData();
    }

    public void DoUpdateData()
    {
        updateFlag = false;
        if (runeCompoundCanvs.dispatcher == null) runeCompoundCanvs.dispatcher = model;
        UpdateSlotIndex();
        UpdatePropertyList();
        UpdateTypeCellList();
         
        tableCarve.Reposition();
        tableElite.Reposition();
        UpdateRingByRotate();
        UpdateBtnRedPoint();

        // An already open compound canvas is reopened so it shows the current gold.
        if (runeCompoundCanvs !=null && runeCompoundCanvs.isShowing)
        {
            var gold = this.myUserInfo != null ? this.myUserInfo.gold : 0;
            this.runeCompoundCanvs.Open(this, gold);
        }
    }

    void UpdatePropertyList()
    {
        // Labels are not in type order: label 1 shows type 3 and label 2 shows type 2.
        UpdateProperty(txtPropertyList[0],1);
        UpdateProperty(txtPropertyList[1],3);
        UpdateProperty(txtPropertyList[2],2);
        UpdateProperty(txtPropertyList[3],4);
        UpdateProperty(txtPropertyList[4],5);
        UpdateProperty(txtPropertyList[5],6);
    }

    void UpdateProperty(UILabel label, int type)
    {
        // The level-1 template supplies the attribute name and the percent rule even when no rune
        // of this type is socketed; the total is then 0.
        var template1 = model.GetRuneTemplateByTypeAndLevel(type, 1);
        var attrs = RuneConst.GetAttr(template1.attribute);
        var type1 = attrs[0];
        var level = attrs[1];
        var add1 = attrs[2];
        float add = 0;
        // Sums the bonus of every socketed rune of this type. For example, two heal runes with
        // bonuses 3 and 5 give "+8%". Bonuses go through float.Parse, which throws on non-numeric
        // text.
        foreach(var kvp in model.runeSockDict)
        {
            var slot = kvp.Key;
            var runeId = kvp.Value;
            var template = model.GetRuneTemplate(kvp.Key);
            if (template.type == type)
            {
                attrs = RuneConst.GetAttr(template.attribute);
                add1 = attrs[2];
                var addValue = float.Parse(add1);
                add += addValue;
            }
        }
				
		var addShow = type1 =="heal" ? add + "%" : add + "";
		label.text = RuneConst.GetPropertyName(type1) + ":[ff5400]+"+addShow+"[-]";
    }

    void UpdateTypeCellList()
    {
        UpdateCarveCellList();
        UpdateEliteCellList();
    }

    public void ClearAllType()
    {
        this.runeTypeCellAttack.ClearDict();
        this.runeTypeCellCrit.ClearDict();
        this.runeTypeCellDefense.ClearDict();
        this.runeTypeCellHp.ClearDict();
        this.runeTypeCellMp.ClearDict();
        this.runeTypeCellHeal.ClearDict();
    }

    void UpdateCarveCellList()
    {
        runeTypeCellAttack.UpdateData(this, GetRuneItemInfoList(RuneConst.RUNE_TYPE_ATTACK));
        runeTypeCellCrit.UpdateData(this, GetRuneItemInfoList(RuneConst.RUNE_TYPE_CRIT));
        runeTypeCellDefense.UpdateData(this, GetRuneItemInfoList(RuneConst.RUNE_TYPE_DEFENSE));
    }

    void UpdateEliteCellList()
    {
        runeTypeCellHp.UpdateData(this, GetRuneItemInfoList(RuneConst.RUNE_TYPE_HP));
        runeTypeCellMp.UpdateData(this, GetRuneItemInfoList(RuneConst.RUNE_TYPE_MP));
        runeTypeCellHeal.UpdateData(this, GetRuneItemInfoList(RuneConst.RUNE_TYPE_HEAL));
    }

    void UpdateBtnRedPoint()
    {
        var showCarve = false;
        var showElite = false;
        foreach (var kvp in model.runeInfoDict)
        {
            var key = kvp.Key;
            var value = kvp.Value;
            // This needs myUserInfo; DoUpdateData only runs after it is set.
            var showRedPoint = model.canBeSocked(value.runeId, (int)myUserInfo.teamLevel);
            if (showRedPoint)
            {
                // Types 4, 5 and 6 count toward the elite tab marker; all other types count toward
                // the carve tab.
                if (value.template.type == 4 || value.template.type == 5 || value.template.type == 6) showElite = true;
                else showCarve = true;
            }

            // Scanning stops once both markers are on.
            if (showCarve && showElite) break;
        }

        this.redPointCarve.gameObject.SetActive(showCarve);
        this.redPointElite.gameObject.SetActive(showElite);
    }

    public List<RuneItemInfo> GetRuneItemInfoList(int type)
    {
        List<RuneItemInfo> result = new List<RuneItemInfo>();
        foreach(var kvp in model.runeInfoDict)
        {
            var info = kvp.Value;
            // Runes with a count of 0 are left out of the list.
            if (info.template.type == type && info.count > 0) 
            {
                result.Add(info);
            }
        }
        result.Sort(SortUnSelectedHeroFunc);
        return result;
    }

    /// <summary>
    /// 等级从高->低
    /// </summary>
    /// <param name="info1"></param>
    /// <param name="info2"></param>
    /// <returns></returns>
    public static int SortUnSelectedHeroFunc(RuneItemInfo info1, RuneItemInfo info2)
    {
        // Example: levels 3 and 5 return 1, so the level-5 rune sorts first. Equal levels return
        // 0, and List.Sort does not keep their input order.
        if (info1.template.level < info2.template.level)
        {
            return 1;
        }
        if (info1.template.level > info2.template.level)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// runeItemCell 点击
    /// </summary>
    /// <param name="info"></param>
    public void OnClickCell(RuneItemInfo info)
    {
        // Whether the compound canvas is active in the hierarchy decides what a click does.
        var showCompound = runeCompoundCanvs.gameObject.activeInHierarchy;
        if (showCompound)
        {
            //合成
            CheckAndAddCompoundItem(info);
        }
        else
        {
            //镶嵌
            RotateAndSock(info);
        }
    }

    void RotateAndSock(RuneItemInfo info)
	{
        if (info == null)
        {
            GameUITools.ShowMsg("该物品不存在!");
            return;
        }
		
		// helo is used as the slot index; GetGroupIndexBySlot gives the zero-based group holding
		// it, or -1.
		var index = GetGroupIndexBySlot(info.template.helo);

		if (index < 0) 
		{
			GameUITools.ShowMsg("找不到可镶嵌的槽位");
			return;
		}
		if (myUserInfo.teamLevel < info.template.open_lv) 
		{
			GameUITools.ShowMsg("镶嵌此符文需要战队达到"+info.template.open_lv+"级");
			return;
		}
        // The group and slot are captured before rotation so the callback shows the effect on the
        // right slot.
        var ill = slotGroupList[index];
        var slot = ill.GetSlotByIndex(info.template.helo);
        // This flag is shared by both callbacks, so their work runs at most once even if the
        // controller calls back more than once.
        var finish = false;
        if (info.isSocked)
        {
            // A rune that is already socketed only gets the effect and the guide check after
            // rotating; no socket request is sent.
            this.rotateController.rotateCallBack = () =>
            {
                this.rotateController.rotateCallBack = null;
                if (finish) return;
                finish = true;
                // isSocked is checked again when the callback runs, because the rune's state may
                // change during the rotation.
                if (info != null && info.isSocked == true)
                {
                    if (slot != null) slot.ShowSockEffect();
                    TimerUtils.ins.AddTask(0.4f, CheckGuideState);
                }
            };
        }
        else
        {
            this.rotateController.rotateCallBack = () =>
            {
                this.rotateController.rotateCallBack = null;
                if (finish) return;
                finish = true;
                if (info != null && info.isSocked == false)
                {
                    if (slot != null) slot.ShowSockEffect();
                    // The socket request reaches listeners of the rune model through this event,
                    // after the ring has turned.
                    model.DispatchEvent(new CustomEvent("EVENT_ON_CLICK_TO_SOCK", info));
                    TimerUtils.ins.AddTask(0.4f, CheckGuideState);
				}
            };
        }
        // Starts the rotation; the callback set above runs when the controller invokes
        // rotateCallBack.
        this.rotateController.RotateToGroup(index);
    }

	/// <summary>
	/// Updates the foot effect.
	/// </summary>
	public void UpdateFootEffect(){
		// Existing foot effects are destroyed first.
		DestroyFootEffect ();

		var index = this.rotateController.GetSlotGroupIndex();
	
		switch (index) {
		case 0 :
			foreach(var foot in redFootEffectPlayList){
			}
			break;
		case 2 :
			foreach(var foot in blueFootEffectPlayList){
			}
			break;
		case 1 :
			foreach(var foot in yellowFootEffectPlayList){
			}
			break;
		}
	}

    public void UpdateRingByRotate()
    {
        var index = this.rotateController.GetSlotGroupIndex();

		// Group 0 maps to the red ring, 1 to blue and 2 to yellow; any other index keeps yellow.
		var id =RING_EFFECT_YELLOW;
        switch (index)
        {
        case 0 :
				id=RING_EFFECT_RED;
            break;
        case 1 :
				id=RING_EFFECT_BLUE;
            break;
        case 2 :
				id=RING_EFFECT_YELLOW;
            break;
        }
        UpdateRingEffect(id);
    }

    public void DisplayCellListByRotate()
    {
        var index = this.rotateController.GetSlotGroupIndex();

        RuneTypeCell typeCell =null;
        switch (index)
        {
        case 0 :
                // The active tab picks the list: group 0 opens attack or hp, group 1 defense or
                // mp, group 2 crit or heal.
                typeCell = tableCarve.gameObject.activeInHierarchy ? runeTypeCellAttack : runeTypeCellHp;
            break;
        case 1 :
                typeCell = tableCarve.gameObject.activeInHierarchy ? runeTypeCellDefense : runeTypeCellMp;
            break;
        case 2 :
                typeCell = tableCarve.gameObject.activeInHierarchy ? runeTypeCellCrit : runeTypeCellHeal;
            break;
        }

        if (typeCell != null)
        {
            // Closing the cell with no exception and then selecting it closes every other list and
            // reopens this one.
            this.CloseTypeCell(typeCell, null);
            this.OnClickTypeCell(typeCell);
            typeCell.OpenTweenAuto();
        }
    }

    void UpdateRingEffect(int effectId)
    {
		ringInnerEffectPlay.gameObject.SetActive (true);
		ringOutterEffectPlay.gameObject.SetActive (true);
    }

    void CheckAndAddCompoundItem(RuneItemInfo info)
    {
        // Level 5 is the top level, so there is no higher template to compound into.
        if (info.template.level >= 5)
        {
            GameUITools.ShowMsg("该符文已到达顶级");
            return;
        }
        // The target is the same type one level higher; for example, level 3 yields the level-4
        // template.
        var target = model.GetRuneTemplateByTypeAndLevel(info.template.type, info.template.level+1);
        var gold = userModel.myUserInfo.gold;
        runeCompoundCanvs.AddCompoundItem(info, target, gold);
    }

    public void CompoundSuccess()
    {
        if (this.runeCompoundCanvs != null) 
        {
            // After a successful compound the result panel is shown and the input items are
            // cleared.
            this.runeCompoundCanvs.OpenTargetPropertyPanel();
            this.runeCompoundCanvs.ClearItem();
        }
    }

    public void OnClickTypeCellWithGuide(RuneTypeCell typeCell)
    {
        OnClickTypeCell(typeCell);
        // The guide check is delayed 0.2 s after the click.
        TimerUtils.ins.AddTask(0.2f,CheckGuideState);
    }

    public void OnClickTypeCell(RuneTypeCell typeCell)
    {
        // Every list except the clicked one is closed, then the clicked one opens and both tables
        // re-lay out.
        CloseTypeCell(runeTypeCellAttack, typeCell);
        CloseTypeCell(runeTypeCellCrit, typeCell);
        CloseTypeCell(runeTypeCellDefense, typeCell);
        CloseTypeCell(runeTypeCellHp, typeCell);
        CloseTypeCell(runeTypeCellMp, typeCell);
        CloseTypeCell(runeTypeCellHeal, typeCell);
        typeCell.OpenTween();

        this.tableCarve.Reposition();
        this.tableElite.Reposition();
    }

    IEnumerator DelayCheckGuideState(float delay)
    {
        yield return new WaitForSeconds(delay);

        CheckGuideState();
    }

    void CloseTypeCell(RuneTypeCell typeCell, RuneTypeCell exception)
    {
        // Skips the cell that should stay open; a null exception matches no cell.
        if (typeCell == exception) return;
        typeCell.CloseTween();
    }

    public bool IsSlotActive(int slot)
    {
        var runeTemp = model.GetRuneTemplateBySlot(slot);
        // A slot is usable only if a template exists for it and its open level is at or below the
        // team level.
        return (runeTemp != null && runeTemp.open_lv <= this.myUserInfo.teamLevel);
    }

    public void UpdateSlotAngle()
    {
        for (int i = 0; i < slotGroupList.Count; i++)
        {
            var group = slotGroupList[i];
            // Each group gets the panel reference before it recomputes its angles.
            group.panel = this;
            group.UpdateSlotAngle();
        }
    }

    /// <summary>
    /// 根据槽位序号获取属于第几槽位（1、2、3）
    /// </summary>
    /// <param name="slotIndex"></param>
    /// <returns></returns>
    public int GetGroupIndexBySlot(int slotIndex)
    {
        for (int i = 0; i < slotGroupList.Count; i++)
        {
            var group = slotGroupList[i];
            var slot = group.GetSlotByIndex(slotIndex);
            // Returns the zero-based index of the first group containing the slot.
            if (slot != null) return i;
        }
        return -1;
    }

    protected override bool fullScreen
    {
        get { return true; }
    }

    public GameObject GetElement(string key)
    {
  		GameObject go= null;
  		// Three special keys resolve to elements inside the rune lists; any other key is passed to
  		// Find.
  		if (key == "AvailableAttackCell") {
  			go = runeTypeCellAttack.GetAvailableItemCell();
  		} else if (key == "AvailableDefenseCell") {
  			go = runeTypeCellDefense.GetAvailableItemCell();
  		} else if (key == "DefenseTypeTitle") {
  			go = runeTypeCellDefense.title.gameObject;
  		} else {
  			go = Find(key);
  		}
		return go;
    }

    public bool Showing()
    {
        return isShowing;
    }

    public void CheckGuideOnClose()
    {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE));
    }

    public void CheckGuideState()
    {
        // guideModel is only set by InjectOtherModels, and the delayed timer tasks may fire before
        // that.
        if (guideModel != null)
        {
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "RunePanel"));
        }
    }

    public void RegisterGuidePanel()
    {
        // Registered under "RunePanel", the same name sent with the guide state event.
        Singleton<GuideManager>.inst.SetGuidePanelByType("RunePanel", this);
    }
}
