/*
 * Full-screen bag panel that lists owned items as icons in a scrolling grid, filtered by category
 * tab, and opens the info panel for a clicked item. Icons are created once per item_id on bag
 * updates, kept in goodsIconDic and reused. ShowGoods rebuilds activeGoodIcons for the current
 * tab, and Update activates the visible window of them at most four per frame. Bag updates are
 * debounced through a 0.1 second timer. The bag model's heroUseExpIndex drives an exp-item guide
 * mode: from 1 up only items whose use_effect mentions both hero and exp are listed and the tabs
 * are hidden; at exactly 1 icons show a ring, and clicking an item advances it to 2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Battle;
using Interface.Base;
using UnityEngine;

public class BagMainPanel : PopContainer, IGuideView
{
    //model
    private BagModel model;
    private GuideModel guideModel;

    private UIButton btnClost;

    private List<UIButton> tabs;

    private UIScrollView scrollView;
    private UIGrid uiGrid;
    private BagGoodsIcon goodsIconTem;
    private TweenPosition mainTween;
    /// <summary>
    /// Selected tab index; 0 lists every category, any other value must equal the item template's
    /// category.
    /// </summary>
    private int currType;

    //分类显示的goodsicon
    private List<BagGoodsIcon> activeGoodIcons = new List<BagGoodsIcon>();
    //当前这个界面显示的goodsicon
    private List<BagGoodsIcon> currActiveGoodIcons = new List<BagGoodsIcon>(); 

    /// <summary>
    /// One icon per item_id; entries are only dropped in Dispose, so icons whose amount falls to
    /// zero stay and are hidden by the filter.
    /// </summary>
    private Dictionary<long, BagGoodsIcon> goodsIconDic = new Dictionary<long, BagGoodsIcon>();

    public int addGoodsId;
    /// <summary>
    /// Id of the pending debounce timer; 0 means none is pending.
    /// </summary>
    private int taskId;
    /// <summary>
    /// Window start used on the previous frame; -1 forces the window to be rebuilt.
    /// </summary>
    private int oldIndex = -1;
    /// <summary>
    /// Window size; because the check is i &gt; index + showCount, indices index through index+60
    /// are kept, 61 icons.
    /// </summary>
    private int showCount = 6 * 10;
    /// <summary>
    /// Activation budget per frame, refilled to 4 at the end of each Update; ShowGoods zeroes it so
    /// activation starts on the following Update.
    /// </summary>
    private int updateCount = 4;
    /// <summary>
    /// Set by ShowGoods; makes Update restart the window at 0 and snap the scroll view to the top
    /// once, then clears itself.
    /// </summary>
    private bool isResetPosition;
    private bool isMainForward;
    private void Awake()
    {
        btnClost = Find<UIButton>("btnClose");
        tabs = Find<UIButton>("btnTab", 0, 5);
        scrollView = Find<UIScrollView>("Scroll View");
        uiGrid = Find<UIGrid>("Scroll View/Grid");
        goodsIconTem = Find<BagGoodsIcon>("goodsItem");
        mainTween = Find<TweenPosition>("main");
        mainTween.enabled = false;
        UIEventListener.Get(btnClost.gameObject).onClick = OnClose;
        foreach (var tab in tabs)
        {
            UIEventListener.Get(tab.gameObject).onClick = OnClickType;
        }

        // Inactive icons keep their grid cells, and the custom sort puts listed icons first so
        // they fill the top cells.
        uiGrid.hideInactive = false;
        uiGrid.onCustomSort = SortGridGoodsIcon;
        uiGrid.sorting = UIGrid.Sorting.Custom;
        RegisterGuidePanel();
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        coverPanel.alpha = 1;
        base.ToShow();
        // isShowing is false after the base call when the panel is closing: reset the guide step,
        // close the info panel, retract the slide and hide every icon.
        if (!isShowing)
        {
            model.heroUseExpIndex = 0;
            model.OpenInfoPanel(false);////让打开信息面板，不解锁，判断出是之前打开过还是本次新打开的
            ShowMainTween(false);
            activeGoodIcons = new List<BagGoodsIcon>();
            foreach (var goodsicon in goodsIconDic.Values)
            {
                goodsicon.gameObject.SetActive(false);
            }
        }
        else if (model != null)
        {
            // On opening, selects the tab the bag model asks for.
            ClickType(model.openItemType);
        }
    }

    private void OnClickType(GameObject go)
    {
        ClickType(tabs.IndexOf(go.GetComponent<UIButton>()));
    }

    private void ClickType(int type)
    {
        currType = type;
        UIButton btn = tabs[type];
        // Every tab is re-enabled, then the chosen one is disabled to mark it selected.
        foreach (var button in tabs)
        {
            button.isEnabled = true;
            button.SetState(UIButtonColor.State.Normal, false);
        }
        btn.isEnabled = false;
        btn.SetState(UIButtonColor.State.Disabled, false);
        ShowGoods();
    }

    public override void Start()
    {
        base.Start();
    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.bag; }
    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as BagModel;
        model.AddEventListener("bagGoodsUpdateList", BagGoodsUpdate);
        // BagGoodsUpdate defers its work, so ClickType first lists existing icons and the timer
        // lists again once icons are built.
        BagGoodsUpdate();
        ClickType(model.openItemType);
    }

    public override int[] OtherModelId
    {
        get { return new[] { (int)EnumModel.Id.guide }; }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        guideModel = modelsI[0] as GuideModel;
    }

    //背包数据更新
    private void BagGoodsUpdate(IEvent obj = null)
    {
        // Debounce: a pending rebuild is cancelled and rescheduled, so several updates within 0.1
        // seconds cause one rebuild.
        if (taskId != 0)
        {
            TimerUtils.ins.DelTask(taskId);
        }
        taskId = TimerUtils.ins.AddTask(0.1f, delegate()
        {
            taskId = 0;
            //实例化全部icon
            foreach (GoodsInfo goodsInfo in model.goodsDic.Values)
            {
                long item_id = goodsInfo.itemInfo.item_id;
                if (!goodsIconDic.ContainsKey(item_id))
                {
                    // New items with zero amount get no icon; items that already have one only
                    // refresh it.
                    if (goodsInfo.itemInfo.amount > 0)
                    {
                        BagGoodsIcon goodsIcon = GameUITools.AddNewChild<BagGoodsIcon>(uiGrid.gameObject, goodsIconTem.gameObject);
                        goodsIcon.goodsInfo = goodsInfo;
                        UIEventListener.Get(goodsIcon.gameObject).onClick = OnClickGoods;
                        goodsIconDic[item_id] = goodsIcon;
                        goodsIcon.gameObject.SetActive(false);
                    }
                }
                else
                {
                    goodsIconDic[item_id].UpdateShow();
                }
            }
            ShowGoods();
            //新手教学判断
            if (model.heroUseExpIndex > 0)
            {
                // In guide mode, the guide check runs 0.2 seconds after the rebuild.
                TimerUtils.ins.AddTask(0.2f, CheckGuideState);
            }
        });
    }

    //显示全部物品
    private void ShowGoods()
    {
        // The y of -101 and clip offset of 97 put the list at its top; Update's index formula
        // measures from the same -101.
        scrollView.transform.localPosition = new Vector3(scrollView.transform.localPosition.x, -101);
        scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, 97);
        scrollView.ResetPosition();
        ShowGoodsIconRing(model.heroUseExpIndex == 1);
        tabs[0].transform.parent.gameObject.SetActive(model.heroUseExpIndex < 1);//英雄使用道具的时候隐藏掉顶部分类按钮
        //类型过滤
        activeGoodIcons = new List<BagGoodsIcon>();
        foreach (var goodsIcon in goodsIconDic.Values)
        {
            int amount = goodsIcon.goodsInfo.itemInfo.amount;
            bool show = false;
            // An icon is listed when its category matches the tab and it has a positive amount; in
            // guide mode its use_effect must also contain both "hero" and "exp".
            if (currType == 0 || goodsIcon.goodsInfo.itemTemplate.category == currType)
            {
                if (amount > 0)
                {
                    show = true;
                    //使用英雄经验道具
                    if (model.heroUseExpIndex >= 1)
                    {
                        string useEffect = goodsIcon.goodsInfo.itemTemplate.use_effect;
                        if (useEffect.Contains("hero") && useEffect.Contains("exp"))
                        {
                            show = true;
                        }
                        else
                        {
                            show = false;
                        }
                    }
                }
            }
            if (show)
            {
                activeGoodIcons.Add(goodsIcon);
            }
            else
            {
                // Only unlisted icons are hidden here; listed ones are turned on later by Update.
                if (goodsIcon.gameObject.activeInHierarchy)
                {
                    goodsIcon.gameObject.SetActive(false);
                }
            }
        }
        //按物品id倒序排列
        activeGoodIcons.Sort(SortGoodsIcon);
        uiGrid.Reposition();

        isResetPosition = true;
        updateCount = 0;
    }

    /// <summary>
    /// Returns 1 when y is larger, so larger item_ids sort first.
    /// </summary>
    private int SortGoodsIcon(BagGoodsIcon iconX, BagGoodsIcon iconY)
    {
        long x = iconX.goodsInfo.itemInfo.item_id;
        long y = iconY.goodsInfo.itemInfo.item_id;
        if (y > x)
        {
            return 1;
        }
        if (y < x)
        {
            return -1;
        }
        return 0;
    }

    //按模型优先显示
    private int SortGridGoodsIcon(Transform x, Transform y)
    {
        BagGoodsIcon iconX = x.GetComponent<BagGoodsIcon>();
        BagGoodsIcon iconY = y.GetComponent<BagGoodsIcon>();
        bool isX = activeGoodIcons.Contains(iconX);
        bool isY = activeGoodIcons.Contains(iconY);
        if (isY && !isX)
        {
            return 1;
        }
        if (!isY && isX)
        {
            return -1;
        }
        return SortGoodsIcon(iconX, iconY);
    }

    // 分帧加载模型
    void Update()
    {
        //计算当前展示的开始索引
        int index = ((int) scrollView.transform.localPosition.y - -101)/95*4;
        //位置重置
        if (isResetPosition)
        {
            oldIndex = -1;
            index = 0;
        }
        //索引改变，设置切换前后的模型的显示隐藏，满足当前显示数量的模型会排队加载显示
        if (oldIndex != index)
        {
            currActiveGoodIcons.Clear();
            int i = 0;
            foreach (var icon in activeGoodIcons)
            {
                // Icons outside the window are hidden; those inside are queued for activation.
                if (i < index || i > index + showCount)
                {
                    icon.gameObject.SetActive(false);
                }
                else
                {
                    currActiveGoodIcons.Add(icon);
                }
                i++;
            }
        }
        //模型即将显示，先将新显示的模型插入队列，然后分批次加载
        while (currActiveGoodIcons.Count > 0 && updateCount > 0)
        {
            BagGoodsIcon icon = currActiveGoodIcons[0];
            currActiveGoodIcons.RemoveAt(0);
            if (!icon.gameObject.activeInHierarchy)
            {
                icon.gameObject.SetActive(true);
                updateCount--;
            }
            // The snap to top runs after the first queued icon, then the flag clears so later
            // frames keep the user's scroll.
            if (isResetPosition)
            {
                scrollView.transform.localPosition = new Vector3(scrollView.transform.localPosition.x, -101);
                scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, 97);
                scrollView.ResetPosition();
                isResetPosition = false;
            }
        }
        updateCount = 4;
    }

    private void OnClickGoods(GameObject go)
    {
        BagGoodsIcon icon = go.GetComponent<BagGoodsIcon>();
        //第一次打开的信息面板
        if (model.heroUseExpIndex == 1)
        {
            model.heroUseExpIndex++;
            ShowGoodsIconRing(false);
        }
        model.OpenInfoPanel(true, icon.goodsInfo);//true表示解锁函数
        ShowMainTween(true);
    }

    //设置可使用物品的闪光
    private void ShowGoodsIconRing(bool isShow)
    {
        foreach (var icon in goodsIconDic.Values)
        {
            icon.goodsIcon.ring.gameObject.SetActive(isShow);
        }
    }

    private void ShowMainTween(bool forward)
    {
        //防止点击快速闪动
        if (forward == isMainForward)
        {
            return;
        }
        isMainForward = forward;
        if (isMainForward)
        {
            mainTween.PlayForward();
            mainTween.enabled = true;
        }
        else
        {
            mainTween.ResetToBeginning();
        }
    }

    /// <summary>
    /// Stops listening to the bag model, destroys every icon and drops the dictionary.
    /// </summary>
    public override void Dispose()
    {
        if (model != null)
        {
            model.RemoveEventListener("bagGoodsUpdateList", BagGoodsUpdate);
        }
        if (goodsIconDic != null)
        {
            foreach (var goodsIcon in goodsIconDic.Values)
            {
                Destroy(goodsIcon.gameObject);
            }
            goodsIconDic = null;
        }
        base.Dispose();
    }

    protected override bool fullScreen
    {
        get { return true; }
    }

    IEnumerator DelayCheckGuideState(float delay)
    {
        yield return new WaitForSeconds(delay);
        CheckGuideState();
    }
    public GameObject GetElement(string key)
    {
        GameObject element = null;
        // A key such as "item_25" returns the first icon with template id 25, activating it; other
        // "item" ids give null, and int.Parse throws on a non-numeric suffix.
        if (key.StartsWith("item"))
        {
            var keys = key.Split('_');
            var id = int.Parse(keys[1]);
            foreach (BagGoodsIcon goodsIcon in goodsIconDic.Values)
            {
                if (goodsIcon.goodsInfo.templateId == id)
                {
                    goodsIcon.gameObject.SetActive(true);
                    return goodsIcon.gameObject;
                }
            }
            return null;
        }
        return element;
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
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "BagMainPanel"));
        }
    }
    public void RegisterGuidePanel()
    {
        Singleton<GuideManager>.inst.SetGuidePanelByType("BagMainPanel", this);
    }
}
