/*
 * Popup for choosing one of four alchemy levels: it shows the chosen level's title sprite,
 * description, drop-list reward icons and vigour cost, then confirms before asking the model to
 * start. Awake builds the UI and registers the panel with the guide manager, so InjectModel can
 * fill the toggle labels from the level settings. Once the user model arrives, and again on every
 * show, CheckLevel locks the toggles above the team level and makes sure an unlocked one is
 * selected. Turning a toggle on sets AlchemyLevel, whose setter calls ResetView only when the
 * value actually changes.
 */
using Battle;
using Interface.Base;
using pb;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AlchemyChoose : PopContainer, IGuideView
{
    private AlchemyModel model;
    private BattleArmyModel armyModel;
    private UserModel userModel;
    private GuideModel guideModel;

    private UISprite sptTitle;
    private UILabel lDetail;
    private UIButton btnBegin;
    private UIButton btnClose;
    private UIButton btnHelp;
    private UILabel lCost;

    private UIGrid awardGrid;
    private GameObject goodsIconPref;

    private List<UIToggle> tglLvList;

    /// <summary>
    /// -1 means no level is chosen; ResetView treats any value outside 0..3 as the empty state.
    /// </summary>
    private int _AlchemyLevel = -1;
    public int AlchemyLevel
    {
        get { return _AlchemyLevel; }
        set
        {
            // Reselecting the same level skips the redraw, but any change, including to an
            // out-of-range value, calls ResetView.
            if (_AlchemyLevel == value) return;
            _AlchemyLevel = value;
            ResetView();
        }
    }

    private List<GoodsIcon> awardList = new List<GoodsIcon>();
    private List<GameObject> showTipsList = new List<GameObject>();
    private GameObject showTipPrefab;

    private void Awake()
    {
        InitUIs();
        RegisterGuidePanel();
    }

    private void InitUIs()
    {
        sptTitle = this.Find("spt_title").GetComponent<UISprite>();
        lDetail = this.Find("l_detail").GetComponent<UILabel>();
        lCost = this.Find("l_cost_num").GetComponent<UILabel>();

        // Found with the scene-wide GameObject.Find rather than this.Find; its grid child holds
        // the reward icons.
        GameObject awardObj = GameObject.Find("l_award");
        awardGrid = awardObj.GetComponentInChildren<UIGrid>();
        // The goodsIcon child is hidden and kept as the template that ShowAwards clones, so the
        // icons it makes in the grid are its siblings.
        goodsIconPref = awardGrid.transform.FindChild("goodsIcon").gameObject;
        goodsIconPref.SetActive(false);

        btnBegin = this.Find("btn_begin").GetComponent<UIButton>();
        EventDelegate.Add(btnBegin.onClick, OnClickBegin);
        btnClose = this.Find("btn_close").GetComponent<UIButton>();
        EventDelegate.Add(btnClose.onClick, OnClickClose);
        btnHelp = this.Find("btn_help").GetComponent<UIButton>();
        EventDelegate.Add(btnHelp.onClick, OnClickHelp);

        tglLvList = new List<UIToggle>();
        for (int i = 0; i < 4; i++)
        {
            var obj = this.Find("tgl_lv" + i);
            UIToggle tgl = obj.GetComponent<UIToggle>();
            // optionCanBeNone is turned on just long enough for the forced false to be accepted,
            // then off again so a click cannot leave the level group empty.
            tgl.optionCanBeNone = true;
            tgl.value = false;
            tgl.optionCanBeNone = false;
            tglLvList.Add(tgl);
            EventDelegate.Add(tgl.onChange, OnToggleChanged);
            // The click listener runs apart from onChange, so the guide state is checked on every
            // click, even on the toggle that is already selected.
            UIEventListener.Get(obj).onClick = OnToggleClick;
        }

        showTipPrefab = Find("showTips");
        showTipPrefab.SetActive(false);
    }

    private void OnToggleClick(GameObject go)
    {
        CheckGuideState();
    }

    private void OnClickHelp()
    {
        string _ruleDescription = "规则说明：" +
            "\n1.战队等级达到14级开放炼金玩法；" +
            "\n2.勤劳善良的地精工程师们会帮助你炼制英雄升级所需的神奇药水；" +
            "\n3.战队等级可炼制的经验药水的种类越多；" +
            "\n4.地精工程师只需3分钟就可完成经验药水的生产哦！" +
            "\n5.还在等什么，点击开始炼金，让地精工程师们开始工作吧~~";
        HelpInfoPanel.ShowHelpInfo(_ruleDescription);
    }

    private void OnClickClose()
    {
        // Closing goes through the alchemy model's eventOpenView event with data false instead of
        // hiding this panel itself.
        model.DispatchEvent(new CustomEvent("eventOpenView", false));
    }

    /// <summary>
    /// Returns early until both the user and alchemy models are injected. Lock overlays are
    /// destroyed and rebuilt on each call, so the repeated calls from InjectOtherModels and ToShow
    /// don't stack them.
    /// </summary>
    public void CheckLevel()
    {
        if (userModel == null || model == null) return;
        foreach (var obj in showTipsList)
        {
            UnityEngine.Object.Destroy(obj);
        }
        showTipsList.Clear();

        UIToggle firstTgl = null;
        bool haveShowingTab = false;
        for (int i = 0; i < 4; i++)
        {
            AlchemyTemplate temp = model.GetSetting(i);

            var obj = tglLvList[i];
            var btn = obj.GetComponent<UIButton>();

            // A level unlocks when teamLevel >= open_lv; for example, team level 20 against open
            // levels 14, 20, 30 and 40 enables toggles 0 and 1.
            btn.isEnabled = userModel.myUserInfo.teamLevel >= temp.open_lv;
            if (!btn.isEnabled && obj.value)
            {
                // A selected toggle that is now locked is cleared, so the fallback below can pick
                // another one.
                obj.value = false;
            }

            if (!btn.isEnabled)
            {
                var showTip = GameUITools.AddNewChild(btn.gameObject, showTipPrefab);
                UIEventListener.Get(showTip).onClick = OnClickUnable;
                showTipsList.Add(showTip);
            }
            else
            {
                // Overwritten for every unlocked toggle, so it ends as the highest unlocked level;
                // in the example above that is toggle 1.
                firstTgl = obj;
            }

            if (obj.value)
            {
                haveShowingTab = true;
            }
        }

        // With no unlocked level nothing gets selected and AlchemyLevel keeps its previous value.
        if (firstTgl != null && !haveShowingTab)
        {
            firstTgl.value = true;
        }
    }

    /// <summary>
    /// The overlay was added as a child of the locked toggle, so its parent's UIToggle gives the
    /// index whose open_lv the message reports.
    /// </summary>
    private void OnClickUnable(GameObject go)
    {
        UIToggle tgl = go.transform.parent.GetComponent<UIToggle>();
        int i = tglLvList.IndexOf(tgl);
        AlchemyTemplate temp = model.GetSetting(i);
        GameUITools.ShowMsg("战队等级达到" + temp.open_lv + "级开启");
    }

    private void OnToggleChanged()
    {
        // onChange also fires for the toggle being turned off; only the one turning on updates
        // AlchemyLevel, so the old toggle's deselect can't overwrite the new level.
        if ((bool)UIToggle.current && UIToggle.current.value)
        {
            AlchemyLevel = tglLvList.IndexOf(UIToggle.current);
        }
    }

    private void OnClickBegin()
    {
        AlchemyTemplate temp = model.GetSetting(AlchemyLevel);
        // The guide callback is assigned before either branch shows its alert, so both alerts get
        // the guide check.
        AlertContainer.tweenCallBack = delegate ()
        {
            if (guideModel != null)
            {
                guideModel.CheckAlertGuide();
            }
        };
        // When GetSetting gives null, the player is only prompted to pick a level and no request
        // can be sent.
        if (temp != null)
        {
            string commment = temp.comment;
            AlertContainer.ShowAlert("是否开始[25fb06]" + commment + "[-]? 需要耗时3分钟", SureBegin);
        }
        else
        {
            AlertContainer.ShowAlert("请选择您要的炼金等级。");
        }
    }

    private System.Collections.IEnumerator DelayGuide(float delay)
    {
        yield return new UnityEngine.WaitForSeconds(delay);
        guideModel.CheckAlertGuide();
    }

    private void SureBegin()
    {
        // Sends AlchemyLevel as it stands when the player confirms the alert.
        model.RequestAlchemy(AlchemyLevel);
    }

    public void ResetView()
    {
        // Out of range clears the title, shows the prompt text, destroys every reward icon through
        // ShowAwards(null) and shows a cost of 0.
        if (AlchemyLevel >= 4 || AlchemyLevel < 0)
        {
            sptTitle.spriteName = string.Empty;
            lDetail.text = "请选择您要的炼金等级。";
            ShowAwards(null);
            lCost.text = "0";
            return;
        }

        AlchemyTemplate temp = model.GetSetting(AlchemyLevel);
        // Indexed by level, so this array must stay in step with the four toggles.
        string[] spriteNames = new[] { "word_chuji", "word_zhongji", "word_gaoji", "word_jiuji" };
        sptTitle.spriteName = spriteNames[AlchemyLevel];
        lDetail.text = temp.content;

        // Each drop_list field goes through int.Parse; a non-numeric field throws before
        // ShowAwards runs, which leaves the old icons in place.
        string[] fields = TemplateUtil.ParseFieldToArray(temp.drop_list);
        int[] items = new int[fields.Length];
        for (int i = 0; i < fields.Length; i++)
        {
            items[i] = int.Parse(fields[i]);
        }
        ShowAwards(items);

        lCost.text = temp.vigour_cost + string.Empty;
    }

    /// <summary>
    /// Pools icons in awardList: surplus icons are destroyed from the end, or missing ones are
    /// cloned from the template, and then template ids are assigned in order. For example, 5 cached
    /// icons and 3 items destroy indices 4 and 3, then RemoveRange(3, 2).
    /// </summary>
    private void ShowAwards(int[] items)
    {
        int itemsCount = items != null ? items.Length : 0;
        if (awardList.Count > itemsCount)
        {
            for (int i = awardList.Count - 1; i >= itemsCount; i--)
            {
                UnityEngine.Object.Destroy(awardList[i].gameObject);
            }
            awardList.RemoveRange(itemsCount, awardList.Count - itemsCount);
        }
        else if (awardList.Count < itemsCount)
        {
            for (int i = awardList.Count; i < itemsCount; i++)
            {
                GoodsIcon icon = GameUITools.AddNewChild<GoodsIcon>(awardGrid.gameObject, goodsIconPref);
                awardList.Add(icon);
            }
        }

        if (items != null)
        {
            // The enumerator walks awardList in step with items; after the resize both have the
            // same count.
            List<GoodsIcon>.Enumerator invenum = awardList.GetEnumerator();
            invenum.MoveNext();
            foreach (int itemId in items)
            {
                GoodsIcon icon = invenum.Current;
                if (icon == null)
                {
                    DebugUtil.LogError(string.Format("AlchemyChoose add icon NULL!!   itemsCount: {0} , listCacheCount: {1}", items.Length, awardList.Count));
                    return;
                }
                icon.templateId = itemId;
                invenum.MoveNext();
            }
        }
        // Asks the grid to lay out the added or removed icons again.
        awardGrid.repositionNow = true;
    }


    /* ================================================ view end */
    public override int ModelId
    {
        get { return (int)EnumModel.Id.alchemy; }
    }
    public override void InjectModel(IModel modelI)
    {
        model = modelI as AlchemyModel;
        // Needs tglLvList from Awake, since the labels are written into the four toggles at once.
        InitUIsWithModel();
    }

    private void InitUIsWithModel()
    {
        for (int i = 0; i < 4; i++)
        {
            var tgl = tglLvList[i];
            UILabel lbl = tgl.transform.GetComponentInChildren<UILabel>();
            AlchemyTemplate temp = model.GetSetting(i);
            lbl.text = temp.comment;
        }
    }

    /// <summary>
    /// The order of these ids sets the indices that InjectOtherModels reads.
    /// </summary>
    public override int[] OtherModelId { get { return new int[] { (int)EnumModel.Id.battleArmy, (int)EnumModel.Id.user, (int)EnumModel.Id.guide }; } }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        armyModel = modelsI[0] as BattleArmyModel;
        userModel = modelsI[1] as UserModel;
        guideModel = modelsI[2] as GuideModel;

        // The first CheckLevel that can pass its guard runs here, once userModel is set.
        CheckLevel();
        CheckGuideState();
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        base.ToShow();
        // Rerun on each show, so levels reached since the last opening become selectable.
        if (isShowing)
        {
            CheckLevel();
        }
    }

    public GameObject GetElement(string key)
    {
        GameObject obj = null;
        obj = Find(key);
        return obj;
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
        if (guideModel != null)
        {
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "AlchemyChoose"));
        }
    }

    public void RegisterGuidePanel()
    {
        // Registered under the same "AlchemyChoose" key that CheckGuideState sends with its event.
        Singleton<GuideManager>.inst.SetGuidePanelByType("AlchemyChoose", this);
    }

    public override void Dispose()
    {
        // Destroys the lock overlays and the cloned reward icons before the base cleanup.
        if (showTipsList != null)
        {
            foreach (var obj in showTipsList)
            {
                UnityEngine.Object.Destroy(obj);
            }
            showTipsList.Clear();
        }

        if (awardGrid != null)
        {
            foreach (var obj in awardList)
            {
                UnityEngine.Object.Destroy(obj.gameObject);
            }
            awardList.Clear();
        }
        base.Dispose();
    }
}
