/*
 * Shows a pop-up where the player picks up to five heroes for a battle lineup. InitAllData sorts
 * the valid heroes and queues them; Update then builds or refreshes one list item per frame.
 * Clicking a list item adds or removes its id in HeroModel.selectedHeroIds, and a single floating
 * copy animates the hero between the list and the five bottom slots. After each change,
 * CheckBottomSelectState rebuilds the slots from that id list. StartFight closes the panel and
 * turns troopType into an event. Once both the opening tween and a data refresh are done, the
 * guide model is asked to check this panel, and GetElement supplies its targets.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Battle;
using Interface;
using Interface.Base;
using UnityEngine;

/// <summary>
/// Registered with the guide manager under "HeroTroopPanel" in Awake, so guides can reach it
/// through IGuideView.
/// </summary>
public class HeroTroopPanel : PopContainer, IGuideView
{
    /// <summary>
    /// Event names that StartFight dispatches on this panel, chosen by troopType.
    /// </summary>
    public const string START_FIGHT = "startFight";
    public const string START_PIRATE_BATTLE = "START_PIRATE_BATTLE";
    public const string START_MERCENARY = "startMercenary";
    public const string ROB_MERCENARY = "robMercenary";
    public const string START_tWoE = "the_well_of_etemity";

    public const string RANKMATCH_ATTACK = "rankMatchAttack";

    public const string RANKMATCH_DEFEND = "rankMatchDefend";

    /// <summary>
    /// Cap on selected heroes; also the number of bottom slots in selectedItemList and of positions
    /// in selectedPosList.
    /// </summary>
    private const int MAX_SELECTED_HERO_NUM = 5;

    /// <summary>
    /// Template found by name in Awake and cloned for every list item and for tweenItem.
    /// </summary>
    public GameObject heroTroopItem;

    private HeroModel heroModel;

    private InstanceModel instanceModel;

    private GuardModel guardModel;

    private SystemModel systemModel;

    private GuideModel guideModel;

    public GameObject btnFight;

    public UIToggle tabAll;

    public UIToggle tabFront;

    public UIToggle tabMiddle;

    public UIToggle tabBehind;

    public UIScrollView scrollView;

    private UIGrid gridAll;

    private UIGrid selectedHeroGrid;

    private UILabel emptyTxt;

    private UILabel timeLimitTxt;

    private UILabel numFightTotal;

    private UIButton btnReturn;

    /// <summary>
    /// Hero id to list item under gridAll. Update creates entries and InitData removes stale ones.
    /// Tab filtering only toggles items active, so entries survive tab switches.
    /// </summary>
    private Dictionary<long, HeroTroopItem> dictAll = new Dictionary<long, HeroTroopItem>();

    private bool updateFlag = false;

    private string currentTab;

    /// <summary>
    /// Heroes still to be built or refreshed; Update takes one from the front each frame.
    /// </summary>
    private List<HeroInfo> waits = new List<HeroInfo>();

    /// <summary>
    /// The five bottom slots; slot i shows selectedHeroIds[i] after CheckBottomSelectState.
    /// </summary>
    private List<HeroTroopItem> selectedItemList = new List<HeroTroopItem>();

    /// <summary>
    /// Seconds for every position and alpha tween on this panel.
    /// </summary>
    private float tweenDuration = 0.15f; // 0.15

    public float lightTime = 0.7f; // 亮的时间

    /// <summary>
    /// Single floating copy of a hero used for the list-to-slot animation; CheckBottomSelectState
    /// hides it again.
    /// </summary>
    private HeroTroopItem tweenItem;

    /// <summary>
    /// Picks the event in StartFight; type 0 also needs troopExtraData to hold a boxed int.
    /// </summary>
    private int troopType;

    /// <summary>
    /// Countdown length in seconds; zero or less means no countdown and hides timeLimitTxt.
    /// </summary>
    private int timeLimit;

    private object troopExtraData;

    /// <summary>
    /// Server time at which the countdown started, set in InjectOtherModels and again in Open.
    /// </summary>
    private int countStartTime;

    private List<Vector3> _selectedPosList;

    /// <summary>
    /// Both flags must be true before CheckGuideOnOpenPanel schedules a guide check; Open resets
    /// them for each opening.
    /// </summary>
    private bool tweenComplete = false;

    private bool updateComplete = false;

    void Awake()
    {
        numFightTotal = Find<UILabel>("num_fightTotal");
        emptyTxt = Find<UILabel>("emptyTxt");
        timeLimitTxt = Find<UILabel>("timeLimitTxt");

        gridAll = Find<UIGrid>("grid_all");
        selectedHeroGrid = Find<UIGrid>("grid_selectedHero");
        btnReturn = Find<UIButton>("btn_return");

        heroTroopItem = Find("HeroTroopItem");
        btnFight = Find("btn_fight");

        scrollView = Find<UIScrollView>("Scroll View");
        tabAll = Find<UIToggle>("tab_all");
        tabFront = Find<UIToggle>("tab_front");
        tabMiddle = Find<UIToggle>("tab_middle");
        tabBehind = Find<UIToggle>("tab_behind");
        // Putting all four tabs in radio group 90 means only one can be on, which OnTabChange
        // relies on.
        tabAll.group = tabFront.group = tabMiddle.group = tabBehind.group = 90;
        // Bottom slots are found by name as HeroTroopItem0 to HeroTroopItem4, get the component,
        // and unselect their hero when clicked.
        for (int i = 0; i < MAX_SELECTED_HERO_NUM; i++)
        {
            GameObject heroTroopItem = Find("HeroTroopItem" + i);
            heroTroopItem.SetActive(true);
            var comp = heroTroopItem.AddComponent<HeroTroopItem>();
            ResetSelectItem(comp);
            selectedItemList.Add(comp);
        }
        tweenItem = GameUITools.AddNewChild<HeroTroopItem>(gameObject, heroTroopItem);
        gridAll.gameObject.SetActive(true);

        RegisterGuidePanel();
    }

    /// <summary>
    /// Fixed local positions of the bottom slots, built on first use: slot 0 at x 556, and each
    /// following slot 139 further left, down to slot 4 at x 0.
    /// </summary>
    public List<Vector3> selectedPosList
    {
        get
        {
            if (_selectedPosList == null)
            {
                _selectedPosList = new List<Vector3>();
                _selectedPosList.Add(new Vector3(556, 0, 0)); // 0
                _selectedPosList.Add(new Vector3(417, 0, 0)); // 1
                _selectedPosList.Add(new Vector3(278, 0, 0)); // 2
                _selectedPosList.Add(new Vector3(139, 0, 0)); // 3
                _selectedPosList.Add(new Vector3(0, 0, 0)); // 4
            }
            return _selectedPosList;
        }
    }

    /// <summary>
    /// Clicking a bottom slot routes to onSelectItemClick, which unselects the hero it shows.
    /// </summary>
    void ResetSelectItem(HeroTroopItem item)
    {
        UIEventListener.Get(item.gameObject).onClick = this.onSelectItemClick;
        item.updateState(true, false, false);
    }

    /// <summary>
    /// Snaps all five slots back to their fixed positions and activates them;
    /// CheckBottomSelectState then hides the empty ones.
    /// </summary>
    void ResetSelectedItemPosition()
    {
        for (int i = 0; i < MAX_SELECTED_HERO_NUM; i++)
        {
            HeroTroopItem item = selectedItemList[i];
            item.gameObject.SetActive(true);
            Vector3 temp = item.gameObject.transform.localPosition;
            Vector3 temp2 = selectedHeroGrid.gameObject.transform.localPosition;
            item.gameObject.transform.localPosition = selectedPosList[i];
        }
    }

    /// <summary>
    /// Like ResetSelectedItemPosition but leaves hidden slots alone; it runs when a left-shift
    /// tween finishes, so slots end exactly on their fixed positions.
    /// </summary>
    void ResetActiveSelectedItemPosition()
    {
        for (int i = 0; i < MAX_SELECTED_HERO_NUM; i++)
        {
            HeroTroopItem item = selectedItemList[i];
            if (!item.gameObject.activeInHierarchy) continue;
            Vector3 temp = item.gameObject.transform.localPosition;
            Vector3 temp2 = selectedHeroGrid.gameObject.transform.localPosition;
            item.gameObject.transform.localPosition = selectedPosList[i];
        }
    }
    /// <summary>
    /// The hero model is the main model passed to InjectModel.
    /// </summary>
    public override int ModelId
    {
        get
        {
            return (int)EnumModel.Id.hero;
        }
    }

    public override void InjectModel(IModel modelI)
    {
        heroModel = modelI as HeroModel;
        // A hero-info event from the model triggers UpdateData, which rebuilds at once or defers
        // if the panel is hidden.
        heroModel.AddEventListener("evnetAddHeroInfo", UpdateData);
    }

    public override int[] OtherModelId
    {
        get
        {
            // The order here fixes the indices read in InjectOtherModels: instance 0, system 1,
            // guide 2, guard 3.
            return new int[] { (int)EnumModel.Id.instance, (int)EnumModel.Id.system, (int)EnumModel.Id.guide, (int)EnumModel.Id.guard };
        }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        instanceModel = modelsI[0] as InstanceModel;
        systemModel = modelsI[1] as SystemModel;
        guideModel = modelsI[2] as GuideModel;
        guardModel = modelsI[3] as GuardModel;

        // Each server-time update re-runs the countdown.
        systemModel.AddEventListener(SystemModel.UPDATE_SERVER_TIME, OnTimeLimitCount);
        countStartTime = systemModel.serverTime;
        UpdateData();
    }

    /// <summary>
    /// Remaining time is timeLimit minus the server seconds since countStartTime. Example: limit
    /// 30, start 1000, now 1012 gives 18 in the label; at 1030 it reaches 0 and the panel closes.
    /// Skipped when there is no limit or the panel is hidden.
    /// </summary>
    void OnTimeLimitCount(IEvent obj = null)
    {
        if (this.timeLimit <= 0 || !isShowing) return;
        int timeElapse = systemModel.serverTime - countStartTime;
        int time = timeLimit - timeElapse;
        if (time > 0)
        {
            UpdateTimeLimitTxt(time);
        }
        else
        {
            Show(false);
        }
    }

    void UpdateTimeLimitTxt(int time)
    {
        timeLimitTxt.text = "请在" + time + "秒内开始战斗！";
    }

    /// <summary>
    /// If the system model is not injected yet, countStartTime starts at 0 and InjectOtherModels
    /// sets it later. The data refresh only runs here when the hero and instance models exist;
    /// otherwise InjectOtherModels calls UpdateData itself.
    /// </summary>
    public void Open(int type, int timeLimit, object extraData)
    {
        this.troopType = type;
        this.timeLimit = timeLimit;
        this.troopExtraData = extraData;
        this.countStartTime = this.systemModel == null ? 0 : this.systemModel.serverTime;

        this.tweenComplete = this.updateComplete = false;

        Show(true);

        if (this.heroModel != null && this.instanceModel != null)
        {
            UpdateData();
        }
    }

    /// <summary>
    /// Forces the cover panel at full alpha and the tween-down effect. If the panel is not showing
    /// after base.ToShow, the guide model is told to check close guides.
    /// </summary>
    protected override void ToShow()
    {
        isShowCoverPanel = true;
        isShowTweenDown = true;
        coverPanel.alpha = 1;
        base.ToShow();
        if (!isShowing)
        {
            CheckGuideOnClose();
        }
    }

    protected override void BaseShow()
    {
        base.BaseShow();
    }

    /// <summary>
    /// Coroutine form of a guide-state check after a delay in seconds.
    /// </summary>
    IEnumerator DelayCheckGuideState(float delay)
    {
        yield return new WaitForSeconds(delay);
        CheckGuideState();
    }

    /// <summary>
    /// Events are wired here, after Awake has found the toggles and buttons.
    /// </summary>
    public override void Start()
    {
        base.Start();
        initEvent();
    }

    void initEvent()
    {
        EventDelegate.Add(tabAll.onChange, this.OnTabChange);
        EventDelegate.Add(tabFront.onChange, this.OnTabChange);
        EventDelegate.Add(tabMiddle.onChange, this.OnTabChange);
        EventDelegate.Add(tabBehind.onChange, this.OnTabChange);
        UIEventListener.Get(btnFight).onClick = this.OnFightClick;
        UIEventListener.Get(btnReturn.gameObject).onClick = this.OnReturnClick;
    }

    void OnReturnClick(GameObject go)
    {
        Show(false);
    }

    /// <summary>
    /// Refuses to start with no heroes selected. If the player owns more heroes than are selected
    /// and fewer than five are chosen, an alert asks for confirmation and names min(owned, 5).
    /// Example: owning 7 with 3 selected names 5; owning 2 with 1 selected names 2. Confirming
    /// calls StartFight.
    /// </summary>
    void OnFightClick(GameObject target)
    {
        if (heroModel.selectedHeroIds.Count <= 0)
        {
            GameUITools.ShowMsg("请多派些英雄上阵。");
            return;
        }
        if (heroModel.heroInfoMap.Values.Count > heroModel.selectedHeroIds.Count && heroModel.selectedHeroIds.Count < MAX_SELECTED_HERO_NUM)
        {
            int min = Mathf.Min(heroModel.heroInfoMap.Values.Count, MAX_SELECTED_HERO_NUM);
            AlertContainer.ShowAlert("上阵英雄不满[ff0000]" + min + "[-]个，是否依然[ff5400]继续[-]？", StartFight);
            return;
        }

        StartFight();
    }

    /// <summary>
    /// Closes first, then dispatches. Types 6 and 10 share one event; types 7 and 8 both go to the
    /// guard model rather than this panel; any other value dispatches nothing. Type 0 casts
    /// troopExtraData to int, which throws unless it holds a boxed int.
    /// </summary>
    void StartFight()
    {
        Show(false);

        int type = 0;
        switch (troopType)
        {
            case 0:
                type = (int)troopExtraData;
                DispatchEvent(new CustomEvent(START_FIGHT, type));
                break;
            case 1:
                DispatchEvent(new CustomEvent(START_PIRATE_BATTLE));
                break;
            case 2:
                DispatchEvent(new CustomEvent(START_MERCENARY));
                break;
            case 3:
                DispatchEvent(new CustomEvent(ROB_MERCENARY));
                break;
            case 6:
            case 10:
                DispatchEvent(new CustomEvent(START_tWoE));
                break;

            case 4:
                DispatchEvent(new CustomEvent(RANKMATCH_ATTACK));
                break;

            case 5:
                DispatchEvent(new CustomEvent(RANKMATCH_DEFEND));
                break;

            case 8:
                guardModel.DispatchEvent (new CustomEvent (GuardModel.EVENT_SEND_START_BATTLE));
                break;
            case 7:
                guardModel.DispatchEvent (new CustomEvent (GuardModel.EVENT_SEND_START_BATTLE));
                break;

        }
    }

    /// <summary>
    /// Handler for the bottom slots.
    /// </summary>
    void onSelectItemClick(GameObject target)
    {
        HeroTroopItem item = target.GetComponent<HeroTroopItem>();
        UnSelectItem(item);
    }

    /// <summary>
    /// onChange also fires for the toggle being switched off, so only the one turned on updates
    /// currentTab. Its GameObject name must match a case in GetCurrTabAbility.
    /// </summary>
    void OnTabChange()
    {
        if (UIToggle.current.value)
        {
            currentTab = UIToggle.current.name;
            ShowHeroListTab();
        }
    }

    /// <summary>
    /// Items not in the current tab's dictionary are deactivated, then the grid and scroll view are
    /// laid out again.
    /// </summary>
    void ShowHeroListTab()
    {
        var dict = GetCurrDict();
        foreach (var p in dictAll)
        {
            p.Value.gameObject.SetActive(dict.ContainsKey(p.Key));
        }
        gridAll.Reposition();
        scrollView.ResetPosition();
    }

    /// <summary>
    /// Tab name to ability category 1 to 3; "tab_all", a null tab or any other name give 0, meaning
    /// no filter.
    /// </summary>
    int GetCurrTabAbility()
    {
        int ability = 0;

        switch (currentTab)
        {
            case "tab_all":
                ability = 0;
                break;
            case "tab_front":
                ability = 1;
                break;
            case "tab_middle":
                ability = 2;
                break;
            case "tab_behind":
                ability = 3;
                break;
        }

        return ability;
    }

    /// <summary>
    /// For category 0 this returns dictAll itself, not a copy; other categories get a new
    /// dictionary of items whose template ability_category matches.
    /// </summary>
    Dictionary<long, HeroTroopItem> GetCurrDict()
    {
        int ability = GetCurrTabAbility();
        if (ability == 0) return dictAll;

        Dictionary<long, HeroTroopItem> dict = new Dictionary<long, HeroTroopItem>();
        foreach (var p in dictAll)
        {
            if (p.Value.heroInfo.heroTemplate.ability_category == ability)
            {
                dict[p.Key] = p.Value;
            }
        }
        return dict;
    }

    /// <summary>
    /// Rebuilds only while showing and after the guide model is injected; otherwise it just sets
    /// updateFlag.
    /// </summary>
    void UpdateData(IEvent obj = null)
    {
        if (isShowing && this.guideModel != null)
        {
            this.updateComplete = true;
            InitAllData();
            CheckGuideOnOpenPanel();
        }
        else
        {
            updateFlag = true;
        }
    }

    /// <summary>
    /// Marks the opening tween done; the guide check needs this and a finished data refresh.
    /// </summary>
    protected override void OnTweenFinish()
    {
        base.OnTweenFinish();
        if (isShowing)
        {
            tweenComplete = true;
            CheckGuideOnOpenPanel();
        }
    }

    /// <summary>
    /// The check runs 0.2 seconds later through TimerUtils.
    /// </summary>
    void CheckGuideOnOpenPanel()
    {
        if (tweenComplete && updateComplete)
        {
            TimerUtils.ins.AddTask(0.2f, this.CheckGuideState);
        }
    }

    // 升级星级品质等级-从大到小
    public static int SortUnSelectedHeroFunc(HeroInfo info1, HeroInfo info2)
    {
        if (info1.level < info2.level)
        {
            return 1;
        }
        else if (info1.level > info2.level)
        {
            return -1;
        }
        else
        {
            if (info1.starLv < info2.starLv)
            {
                return 1;
            }
            else if (info1.starLv > info2.starLv)
            {
                return -1;
            }
            else
            {
                if (info1.qualityLv < info2.qualityLv)
                {
                    return 1;
                }
                else if (info1.qualityLv > info2.qualityLv)
                {
                    return -1;
                }
                else
                {
                    if ((info1.heroTemplate.category != (int)HeroEnum.EnumHeroType.HERO_TYPE_CAPTAIN) && (info2.heroTemplate.category == (int)HeroEnum.EnumHeroType.HERO_TYPE_CAPTAIN))
                        return 1;
                    else if ((info1.heroTemplate.category == (int)HeroEnum.EnumHeroType.HERO_TYPE_CAPTAIN) && (info2.heroTemplate.category != (int)HeroEnum.EnumHeroType.HERO_TYPE_CAPTAIN))
                        return -1;
                    else if (info1.heroTemplate.category < info2.heroTemplate.category)
                    {
                        return 1;
                    }
                    else if (info1.heroTemplate.category > info2.heroTemplate.category)
                    {
                        return -1;
                    }
                    else
                        return 0;
                }
            }
        }
    }

    /// <summary>
    /// Gathers heroes whose ids the model reports valid and sorts them. It sets the empty tip,
    /// refreshes the countdown label at once, and queues items. It then syncs the bottom slots and
    /// lays out the grid.
    /// </summary>
    void InitAllData() // 英雄按-照等级-星级-品质-职业排序
    {
        List<HeroInfo> sortedListAll = new List<HeroInfo>();
        Dictionary<long, HeroInfo> map = heroModel.heroInfoMap;
        foreach (var p in map)
        {
            if (heroModel.IsHeroIdValid(p.Key))
            {
                sortedListAll.Add(p.Value);
            }
        }

        sortedListAll.Sort(SortUnSelectedHeroFunc);
        this.UpdatEmptyTip(sortedListAll.Count == 0);
        OnTimeLimitCount();
        timeLimitTxt.gameObject.SetActive(timeLimit > 0);
        InitData(sortedListAll);

        CheckBottomSelectState();

        gridAll.Reposition();

        scrollView.ResetPosition();
        updateFlag = false;
    }

    /**刷新空列表的提示信息**/
    private void UpdatEmptyTip(bool isEmpty)
    {
        // Reads troopType from heroModel: type 1 shows the level-20 notice; any other type keeps
        // the label active with empty text.
        if (isEmpty)
        {
            this.emptyTxt.gameObject.SetActive(true);
            int instanceType = this.heroModel.troopType;
            switch (instanceType)
            {
                case 1:
                    emptyTxt.text = 20 + "级以上的英雄才能参加战斗";
                    break;
                default:
                    this.emptyTxt.text = string.Empty;
                    break;
            }
        }
        else
        {
            this.emptyTxt.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// List items are removed when their hero is gone from the map, their info is null, or the hero
    /// is not in the sorted valid list. They are deactivated rather than destroyed.
    /// </summary>
    void InitData(List<HeroInfo> sortedListAll)
    {
        if (heroModel == null || heroModel.heroInfoMap == null)
        {
            return;
        }

        Dictionary<long, HeroInfo> map = heroModel.heroInfoMap;

        // 删除已经不存在的item
        List<long> needDeleteIds = new List<long>();
        foreach (var p in dictAll)
        {
            if (!map.ContainsKey(p.Key) || p.Value.heroInfo == null || sortedListAll.IndexOf(p.Value.heroInfo) < 0)
            {
                p.Value.gameObject.SetActive(false);
                needDeleteIds.Add(p.Key);
            }
        }

        foreach (var p in needDeleteIds)
        {
            dictAll.Remove(p);
        }

        // 修正等待列表
        for (int i = waits.Count - 1; i >= 0; i--)
        {
            if (!map.ContainsKey(waits[i].id))
                waits.RemoveAt(i);
        }

        // Only heroes of the current tab are queued. A hero already waiting can be queued twice,
        // and its second pass in Update just refreshes the existing item.
        int ability = GetCurrTabAbility();
        foreach (var p in sortedListAll)
        {
            if (ability == 0 || p.heroTemplate.ability_category == ability)
            {
                waits.Add(p);
            }
        }

        gridAll.Reposition(); // 自动重新排序
    }

    /// <summary>
    /// Builds at most one item per frame. A new item is cloned into gridAll and wired to
    /// onBagItemClick; an existing one only gets fresh info. The select icon is set from
    /// selectedHeroIds.
    /// </summary>
    void Update()
    {
        if (waits.Count > 0)
        {
            HeroInfo info = waits[0];
            waits.RemoveAt(0);

            HeroTroopItem item = null;
            if (!dictAll.ContainsKey(info.id))
            {
                item = GameUITools.AddNewChild<HeroTroopItem>(gridAll.gameObject, heroTroopItem);
                item.showExternalInfoFlag = showExternalInfoFlag;
                item.heroInfo = info;
                UIEventListener.Get(item.gameObject).onClick = this.onBagItemClick;
                dictAll[info.id] = item;
            }
            else
            {
                item = dictAll[info.id];
                item.showExternalInfoFlag = showExternalInfoFlag;
                item.heroInfo = info;
            }

            int ability = GetCurrTabAbility();
            var isVisible = ability == 0 || ability == info.heroTemplate.ability_category;

            item.gameObject.SetActive(isVisible);
            if (isVisible) gridAll.Reposition(); // 排序
            if (info != null && info.id > 0 && heroModel.selectedHeroIds.Contains(info.id))
            {
                item.iconSelect.gameObject.SetActive(true);
            }
            else
            {
                item.iconSelect.gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// True only when the instance model's troopType is 1; passed to every item it shows.
    /// </summary>
    private bool showExternalInfoFlag
    {
        get
        {
            return instanceModel.troopType == 1;
        }
    }

    /// <summary>
    /// Decides select or unselect from whether the select icon is visible, not from the model's id
    /// list.
    /// </summary>
    void onBagItemClick(GameObject go)
    {
        HeroTroopItem item = go.GetComponent<HeroTroopItem>();
        if (item && item.iconSelect)
        {
            bool isSelected = item.iconSelect.gameObject.activeInHierarchy;
            if (!isSelected) SelecItem(item);
            else UnSelectItem(item);
        }
    }

    /// <summary>
    /// Syncs the bottom slots and the select icons of the current tab.
    /// </summary>
    void UpdateSelectItem()
    {
        CheckBottomSelectState();
        CheckTabContentState();
    }

    void CheckTabContentState()
    {
        CheckStateByTab(gridAll, GetCurrDict());
    }

    /// <summary>
    /// The index is a bottom-slot index; outside 0 to 4 (for example -1 when the id was not
    /// selected) it only resyncs the slots. Selecting flies the copy from the list item to the slot
    /// while fading in. Unselecting swaps source and target so it flies from the slot back to the
    /// list while fading out.
    /// </summary>
    void TweenItem(Transform srcTransform, int index, bool tweenToLeft)
    {
        if (index < 0 || index >= MAX_SELECTED_HERO_NUM)
        {
            CheckBottomSelectState();
            return;
        }

        tweenItem.gameObject.SetActive(true);
        tweenItem.heroInfo = srcTransform.gameObject.GetComponent<HeroTroopItem>().heroInfo;
        Transform targetTransform = selectedItemList[index].gameObject.transform;
        float alphaFrom = 0.0f;
        float alphaTo = 1.0f;
        if (tweenToLeft)
        {
            TweenToLeftItems(index);
        }
        else
        {
            alphaFrom = 1;
            alphaTo = 0;
            TweenToRightItems(index);
            Transform temp = targetTransform;
            targetTransform = srcTransform;
            srcTransform = temp;
        }

        // The copy is placed under the source's parent at the source's local position. It is then
        // moved under the target's parent before the position tween runs toward the target's local
        // position.
        GameUITools.AddChild(srcTransform.parent.gameObject, tweenItem.gameObject);
        tweenItem.transform.localPosition = srcTransform.localPosition;

        GameUITools.AddChild(targetTransform.gameObject.transform.parent.gameObject, tweenItem.gameObject);
        TweenPosition tweener1 = TweenPosition.Begin(tweenItem.gameObject, tweenDuration, targetTransform.localPosition);

        // A zero-length alpha tween sets the start alpha at once before the timed fade.
        TweenAlpha.Begin(tweenItem.gameObject, 0, alphaFrom);
        TweenAlpha tweener2 = TweenAlpha.Begin(tweenItem.gameObject, tweenDuration, alphaTo);
        // When the move ends, the slots are rebuilt from the model and a guide check follows 0.1
        // seconds later.
        tweener1.AddOnFinished(OnTweenItemFinish);
    }

    void OnTweenItemFinish()
    {
        CheckBottomSelectState();
        TimerUtils.ins.AddTask(0.1f, this.CheckGuideState);
    }

    /// <summary>
    /// Moves a slot one grid cell width left; when done, active slots snap back to their fixed
    /// positions.
    /// </summary>
    TweenPosition TweenToLeftSingle(HeroTroopItem item)
    {
        Vector3 from = item.gameObject.transform.localPosition;
        Vector3 to = new Vector3(from.x - gridAll.cellWidth, from.y, from.z);
        TweenPosition tweener = TweenPosition.Begin(item.gameObject, tweenDuration, to);
        tweener.AddOnFinished(ResetActiveSelectedItemPosition);
        return tweener;
    }

    /// <summary>
    /// Shifts every active slot from the given index to the end one cell left.
    /// </summary>
    void TweenToLeftItems(int index)
    {
        TweenPosition tweener = null;
        if (index < MAX_SELECTED_HERO_NUM)
        {
            for (int i = index; i < MAX_SELECTED_HERO_NUM; i++)
            {
                HeroTroopItem item = selectedItemList[i];
                if (item.gameObject.activeInHierarchy)
                {
                    tweener = TweenToLeftSingle(item);
                }
            }
        }
    }

    void TweenToRightSingle(HeroTroopItem item)
    {
        Vector3 from = item.gameObject.transform.localPosition;
        Vector3 to = new Vector3(from.x + gridAll.cellWidth, from.y, from.z);
        TweenPosition.Begin(item.gameObject, tweenDuration, to);
    }

    /// <summary>
    /// Hides the slot being emptied and shifts later active slots one cell right. When index is 4
    /// nothing is hidden or moved; OnTweenItemFinish clears that slot.
    /// </summary>
    void TweenToRightItems(int index)
    {
        if (index >= 0 && index + 1 < MAX_SELECTED_HERO_NUM)
        {
            selectedItemList[index].gameObject.SetActive(false);
            for (int i = index + 1; i < MAX_SELECTED_HERO_NUM; i++)
            {
                HeroTroopItem item = selectedItemList[i];
                if (item.gameObject.activeInHierarchy)
                {
                    TweenToRightSingle(item);
                }
            }
        }
    }

    // 同步左右
    void CheckBottomSelectState()
    {
        // Rebuilds the slots from scratch: hide the floating copy, snap positions, then fill slot
        // i from selectedHeroIds[i]. A slot is hidden with null info when there is no id or the id
        // is not in heroInfoMap.
        tweenItem.gameObject.SetActive(false);
        ResetSelectedItemPosition();

        HeroTroopItem item;
        List<long> idList = heroModel.selectedHeroIds;
        for (int i = 0; i < MAX_SELECTED_HERO_NUM; i++)
        {
            item = selectedItemList[i];
            if (i >= idList.Count || !heroModel.heroInfoMap.ContainsKey(idList[i]))
            {
                item.gameObject.SetActive(false);
                item.showExternalInfoFlag = showExternalInfoFlag;
                item.heroInfo = null;
            }
            else
            {
                item.gameObject.SetActive(true);
                item.showExternalInfoFlag = showExternalInfoFlag;
                item.heroInfo = heroModel.heroInfoMap[idList[i]];
            }
        }

        UpdateFightCapacity();
    }

    /// <summary>
    /// Sums power over the heroes returned by GetBattleHeroInfoList and shows the total.
    /// </summary>
    void UpdateFightCapacity()
    {
        int capacity = 0;
        List<HeroInfo> heroInfos = heroModel.GetBattleHeroInfoList();
        foreach (HeroInfo info in heroInfos)
        {
            capacity += info.power;
        }
        numFightTotal.text = capacity + string.Empty;
    }

    /// <summary>
    /// Turns the grid on for the loop so each icon's activeInHierarchy reflects its own state, then
    /// restores the grid's earlier state. Icons are set on or off to match selectedHeroIds.
    /// </summary>
    void CheckStateByTab(UIGrid grid, Dictionary<long, HeroTroopItem> dict)
    {
        bool flag = grid.gameObject.activeInHierarchy;
        grid.gameObject.SetActive(true);
        GameObject icon;
        foreach (var p in dict)
        {
            icon = p.Value.GetComponent<HeroTroopItem>().iconSelect.gameObject;
            bool selected = icon.activeInHierarchy;
            if (heroModel.selectedHeroIds.IndexOf(p.Key) >= 0)
            {
                if (!selected)
                {
                    icon.SetActive(true);
                }
            }
            else
            {
                if (selected)
                {
                    icon.SetActive(false);
                }
            }
        }
        grid.gameObject.SetActive(flag);
    }

    void UnSelectItem(HeroTroopItem item)
    {
        // The slot index must be read before removal, because afterwards IndexOf returns -1.
        int index = heroModel.selectedHeroIds.IndexOf(item.heroInfo.id);
        heroModel.RemoveSelectedHero(item.heroInfo.id);

        item.iconSelect.gameObject.SetActive(false);
        var dict = GetCurrDict();
        // The clicked item may be a bottom slot, so the matching list item is looked up by id. If
        // that hero is outside the current tab there is nothing to fly back to, and the slots are
        // resynced without animation.
        if (dict.ContainsKey(item.heroInfo.id))
        {
            HeroTroopItem targetItem = dict[item.heroInfo.id];
            TweenItem(targetItem.gameObject.transform, index, false);
            CheckTabContentState();
        }
        else
        {
            CheckTabContentState();
            CheckBottomSelectState();
        }

        SetBottomItemLighting(false);
    }

    /// <summary>
    /// With five already selected, the slots light up for lightTime seconds and IsItemSelectable
    /// refuses the hero. Otherwise the id is added and the copy flies to the slot at the hero's
    /// index in selectedHeroIds.
    /// </summary>
    void SelecItem(HeroTroopItem item)
    {
        if (heroModel.selectedHeroIds.Count >= MAX_SELECTED_HERO_NUM)
        {
            SetBottomItemLighting(true);
            StartCoroutine(WaitAndRemoveLighting(this.lightTime));
        }
        if (IsItemSelectable(item))
        {
            heroModel.AddSelectedHero(item.heroInfo.id);

            item.iconSelect.gameObject.SetActive(true);
            CheckTabContentState();
            int index = heroModel.selectedHeroIds.IndexOf(item.heroInfo.id);
            HeroTroopItem targetItem = dictAll[item.heroInfo.id];
            TweenItem(targetItem.gameObject.transform, index, true);

        }
    }

    IEnumerator WaitAndRemoveLighting(float waitingTime)
    {
        yield return new WaitForSeconds(waitingTime);
        SetBottomItemLighting(false);
    }

    /// <summary>
    /// Refuses when five are already chosen, when the item has no hero info, or when the hero's
    /// live flag is false.
    /// </summary>
    bool IsItemSelectable(HeroTroopItem item)
    {
        if (heroModel.selectedHeroIds.Count >= MAX_SELECTED_HERO_NUM || item.heroInfo == null)
        {
            return false;
        }

        if (!item.heroInfo.live)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 设置选择英雄栏的亮色显示
    /// </summary>
    /// <param name="lighting">True - Lighting on</param>
    void SetBottomItemLighting(bool lighting)
    {
        foreach (HeroTroopItem item in selectedItemList)
        {
            item.SetLighting(lighting);
        }
    }

    /// <summary>
    /// Guide targets. "FirstAvailable0" to "FirstAvailable2" give the grid child at that index, and
    /// "ItemBingNv" gives the list item whose template id is 31005. Each returns null when that
    /// item is already selected. Any other key falls back to Find.
    /// </summary>
    public GameObject GetElement(string key)
    {
        GameObject c = null;
        HeroTroopItem item;
        if (key == "FirstAvailable0")
        {
            c = GetGridChild(0);
            if (c != null)
            {
                item = c.GetComponent<HeroTroopItem>();
                if (item != null && item.iconSelect != null && item.iconSelect.gameObject.activeInHierarchy)
                {
                    return null;
                }
            }
        }
        else if (key == "FirstAvailable1")
        {
            c = GetGridChild(1);
            if (c != null)
            {
                item = c.GetComponent<HeroTroopItem>();
                if (item != null && item.iconSelect.gameObject.activeInHierarchy)
                {
                    return null;
                }
            }
        }
        else if (key == "FirstAvailable2")
        {
            c = GetGridChild(2);
            if (c != null)
            {
                item = c.GetComponent<HeroTroopItem>();
                if (item != null && item.iconSelect.gameObject.activeInHierarchy)
                {
                    return null;
                }
            }
        }
        else if (key == "ItemBingNv")
        {
            c = GetItemById(31005);

            if (c != null)
            {
                item = c.GetComponent<HeroTroopItem>();
                if (item != null && item.iconSelect.gameObject.activeInHierarchy)
                {
                    return null;
                }
            }
        }
        else
        {
            c = Find(key);
        }

        return c;
    }

    /// <summary>
    /// Returns the first grid child whose hero template id matches, or null.
    /// </summary>
    GameObject GetItemById(int id)
    {
        List<Transform> list = gridAll.GetChildList();
        foreach (Transform trans in list)
        {
            HeroTroopItem item = trans.gameObject.GetComponent<HeroTroopItem>();
            if (item != null && item.heroInfo != null && item.heroInfo.heroTemplate.template_id == id)
            {
                return item.gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns null when the grid has no child at that index.
    /// </summary>
    GameObject GetGridChild(int index)
    {
        List<Transform> list = gridAll.GetChildList();
        if (list.Count > index)
            return list[index].gameObject;
        return null;
    }

    public bool Showing()
    {
        return isShowing;
    }

    public void CheckGuideOnClose()
    {
        // Tells the guide model to check guides tied to closing.
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE));
    }

    public void CheckGuideState()
    {
        // Asks the guide model to check this panel's state, naming it as "HeroTroopPanel".
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "HeroTroopPanel"));
    }

    // 注册引导面板信息
    public void RegisterGuidePanel()
    {
        Singleton<GuideManager>.inst.SetGuidePanelByType("HeroTroopPanel", this);
    }

    private static Dictionary<string, int> pz;

    /// <summary>
    /// Destroys the floating copy and clears the list items under gridAll before the base cleanup.
    /// </summary>
    public override void Dispose()
    {
        if (tweenItem != null)
        {
            GameObject.Destroy(tweenItem.gameObject);
        }
        if (gridAll != null)
        {
            GameUITools.ClearChild(gridAll.gameObject);
        }
        base.Dispose();
    }

}
