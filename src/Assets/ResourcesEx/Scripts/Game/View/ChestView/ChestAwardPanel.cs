/*
 * Shows the rewards of a chest opening as a popup. After the models are injected, Refresh sets the
 * repeat-draw cost and label, and OpenChest starts the chest model's open animation and records
 * the server time. Update fires the stored callback about two seconds later; OnOpen then plays an
 * effect and flies each award icon in from the start point, one after another. Award icons are
 * built by RefreshAward whenever ItemList is assigned, and they stay hidden until their turn. When
 * the queue empties, the cost and buttons reappear and guide events are sent.
 */
using System;
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;
using Battle;

public class ChestAwardPanel : PopContainer, IGuideView
{
    /// <summary>
    /// Raw award entries from the server. Assigning them through ItemList rebuilds the icons at
    /// once.
    /// </summary>
    List<pb.boxitem_get> itemList;

    /// <summary>
    /// Icons that RefreshAward creates under awardGrid, in award order. This order is also the
    /// order in which they are revealed.
    /// </summary>
    private List<ChestItemIcon> itemsInsList = new List<ChestItemIcon>();

    private GuideModel guideModel;
    public List<pb.boxitem_get> ItemList
    {
        get { return itemList; }
        set { itemList = value;RefreshAward(); }
    }

    private UITexture startTarget;

    private UISprite sprCostContainer, sprCost;
    private UILabel lCost;

    private UIButton btnSure, btnOnceMore;
    private GameObject itemPre;

    ChestModel model;

    private UIEffectDisplay effect;

    /// <summary>
    /// Icons still waiting to be revealed. It is null until InitShowInfo runs, so ShowNext must not
    /// be called before that.
    /// </summary>
    Queue<GameObject> waitShowList;

    private UIGrid awardGrid;
    private UserModel userModel;
    UITexture uiModel;
    private SystemModel systemModel;
    /// <summary>
    /// Callback that OpenChest stores. Update runs it once when the open delay has passed.
    /// </summary>
    Action onFinishOpen;
    private HeroModel heroModel;
    void Awake()
    {
        btnOnceMore = Find<UIButton>("btnOnceMore");
        btnSure = Find<UIButton>("btnSure");
        itemPre = Find("goodsIcon");

        sprCost = Find<UISprite>("sprCost");
        lCost = Find<UILabel>("lCost");
        sprCostContainer = Find<UISprite>("Cost");

        awardGrid = Find<UIGrid>("AwardGrid");
        startTarget = Find<UITexture>("StartPoint");

        effect = Find<UIEffectDisplay>("StartPoint");

        uiModel = Find<UITexture>("model");
        itemPre.SetActive(false);
        
        // Both buttons are hidden by SetSubUIsActive(false) while awards are revealed, so they can
        // only be clicked after the last icon has shown.
        UIEventListener.Get(btnSure.gameObject).onClick = OnClose;
        UIEventListener.Get(btnOnceMore.gameObject).onClick = OnceMore;

        RegisterGuidePanel();

    }

    protected void OnClose(GameObject go = null)
    {
        // Before closing, asks the guide to re-check its state against ChestMainPanel, the panel
        // that stays open underneath.
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "ChestMainPanel"));
        base.OnClose();
    }
   
    public override int ModelId
    {
        get
        {
            return (int)EnumModel.Id.chest;
        }
    }

    public override void InjectModel(Interface.Base.IModel modelI)
    {
        model = modelI as ChestModel;
    }

    public override int[] OtherModelId
    {
        get
        {
            // The order here must match the indexes read in InjectOtherModels: user, guide,
            // system, hero.
            return new int[] { (int)EnumModel.Id.user, (int)EnumModel.Id.guide, (int)EnumModel.Id.system, (int)EnumModel.Id.hero };
        }
    }
    public override void InjectOtherModels(List<Interface.Base.IModel> modelsI)
    {
        userModel = modelsI[0] as UserModel;
        guideModel = modelsI[1] as GuideModel;
        systemModel = modelsI[2] as SystemModel;
        heroModel = modelsI[3] as HeroModel;
        // Refresh and OpenChest need systemModel and userModel. This is the earliest point at
        // which both are set, which is why opening starts here.
        Refresh();
        OpenChest(OnOpen);
    }

    void OnceMore(GameObject go)
    {
        if (model.LastOpenInfo == null)
        {
            DebugUtil.LogError("LastOpenInfo is null");
            return;
        }
        // Clears the free flag on the previous request and re-sends that same request as a new
        // "open_chest" event on the chest model.
        model.LastOpenInfo.free = 0;
        model.DispatchEvent(new CustomEvent("open_chest", model.LastOpenInfo));
    }

    /// <summary>
    /// int.MaxValue marks "no opening pending". With it, serverTime minus openTime is negative, so
    /// Update never fires.
    /// </summary>
    int openTime = int.MaxValue;
    void Update()
    {
        // serverTime is an int, so pass only exceeds 1.5 once two whole units have passed. For
        // example, openTime 1000 and serverTime 1002 gives pass 2 and fires, while 1001 does not.
        int pass = systemModel.serverTime - openTime;
       
        if (pass > 1.5f)
        {
            // The timer is reset before the callback runs, so the callback fires only once per
            // OpenChest.
            openTime = int.MaxValue;
            if (onFinishOpen != null)
            {
                onFinishOpen();
            }
        }
    }
    protected override void ToShow()
    {
        // Must be set before base.ToShow so the cover panel applies to this show.
        isShowCoverPanel = true;
        base.ToShow();
        if (!isShowing)
        {
            // When the panel ends up hidden, the chest effect and 3D model are released so they do
            // not linger behind other views.
            effect.DestroyEffect();
            UIModelDisplay.inst.Destroy(uiModel);
        }
    }
    /// <summary>
    /// Replays the whole sequence for a new result. It clears the old effect and model, refreshes
    /// cost and icons, then restarts the open timer.
    /// </summary>
    public void PlayChestAnim()
    {
      
        effect.DestroyEffect();
        UIModelDisplay.inst.Destroy(uiModel);
        Refresh();
        RefreshAward();
        OpenChest(OnOpen);
    }

    void OnOpen()
    {
        effect.PlayEffect(16001, new Vector3(0, 0, 5));
        StartShow();
    }
    public  void OpenChest(Action callBack)
    {
        if (systemModel == null)
        {
            return;
        }
        // Shows the chest model with the open-animation state and records when it started. The
        // callback runs from Update after the delay.
        UIModelDisplay.inst.Show(uiModel, 32007, ChestConst.POSITION, ChestConst.ROTATION, "CommonState.atsk" + 100, null, true);
        openTime = systemModel.serverTime;
        onFinishOpen = callBack;
    }
    void StartShow()
    {
        InitShowInfo();
        ShowAnimation();
    }

    /// <summary>
    /// Builds the reveal queue from itemsInsList in list order.
    /// </summary>
    void InitShowInfo()
    {
        waitShowList = new Queue<GameObject>();
        foreach (ChestItemIcon itemIcon in itemsInsList)
        {
            waitShowList.Enqueue(itemIcon.gameObject);
        }
    }
    void ShowAnimation()
    {
        ShowNext();
    }

    void ChestShowNext(GameObject go)
    {
        ChestItemIcon itemIcon = go.GetComponent<ChestItemIcon>();
        if (itemIcon == null)
        {
            DebugUtil.LogError("Chest Award Show is null ");
            ShowNext();
            return;
        }
        // Icons with a nonzero heroId open the hero panel first and pass ShowNext as its callback.
        // The next icon then waits until that panel is done.
        if (itemIcon.heroId != null && 0 != itemIcon.heroId)
        {
            heroModel.OpenNewPanel((int)itemIcon.heroId, (int)itemIcon.soul_num, ShowNext);
        }
        else
        {
            ShowNext();
        }

    }

    /// <summary>
    /// An icon counts as a hero reward if its template category is 6, or category 3 with amount at
    /// least 7. A null template is never a hero.
    /// </summary>
    bool IsHero(ChestItemIcon itemIcon)
    {
        if (itemIcon.Template == null)
        {
            return false;
        }
        if (itemIcon.Template.category == 6)
        {
            return true;
        }
        if (itemIcon.Template.category == 3 && itemIcon.Num >= 7)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reveals one icon per call. The tween's finish handler calls ChestShowNext, which calls
    /// ShowNext again, so the icons reveal strictly one after another.
    /// </summary>
    void ShowNext()
    {
        if (waitShowList.Count > 0)
        {
            GameObject go = waitShowList.Dequeue();
            // Sprites become visible at the start of the flight, but labels only after it ends.
            SetSpriteAlpha(go, 1);
            // The grid position is read before the icon is moved to the start point, because the
            // tween returns the icon to that position.
            Vector3 to = go.transform.localPosition;
            go.transform.position = startTarget.transform.position;

            TweenPosition tp = TweenPosition.Begin(go, 0.22f, to);
            tp.SetOnFinished(() =>
            {
                go.GetComponent<ChestItemIcon>().ShowEffect();
                ChestShowNext(go);
                SetLabelAlpha(go, 1);
            });

            // Over 0.22 seconds the icon scales from 0.1 to full size and spins 720 degrees on z,
            // matching the position tween.
            go.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            TweenScale.Begin(go, 0.22f, new Vector3(1f, 1f, 1f));

            TweenRotation tr = NGUITools.AddMissingComponent<TweenRotation>(go);
            tr.from = new Vector3(0, 0, 0);
            tr.to = new Vector3(0, 0, 720);
            tr.ResetToBeginning();
            tr.PlayForward();
            tr.duration = 0.22f;
            tr.enabled = true;

        }
        else
        {
            // Queue is empty, so every award has been shown. The cost and buttons return and the
            // guide is notified.
            SetSubUIsActive(true);

            CheckGuideState();

            if (guideModel != null)
            {
                guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_SHOWING_GUIDE,null));
            }
        }
    }

    /// <summary>
    /// Hides every icon's effect and makes its sprites and labels transparent. It also hides the
    /// cost and buttons until the reveal finishes.
    /// </summary>
    void SetUIsInvisible()
    {
        foreach (ChestItemIcon itemIcon in itemsInsList)
        {
            itemIcon.HideEffect();
            SetAlpha(itemIcon.gameObject, 0);
        }
        SetSubUIsActive(false);
    }
    void SetLabelAlpha(GameObject go, float alpha)
    {
        // Passing true includes inactive children, so hidden labels still get the alpha.
        UILabel[] labels = go.GetComponentsInChildren<UILabel>(true);
        foreach (UILabel label in labels)
        {
            label.alpha = alpha;
        }
    }
    void SetSpriteAlpha(GameObject go, float alpha)
    {
        UISprite[] sprs = go.GetComponentsInChildren<UISprite>(true);
        foreach (UISprite spr in sprs)
        {
            spr.alpha = alpha;
        }
    }
    void SetAlpha(GameObject o, float alpha)
    {
        SetSpriteAlpha(o, alpha);
        SetLabelAlpha(o, alpha);
    }
    void SetSubUIsActive(bool active)
    {
        sprCostContainer.gameObject.SetActive(active);
        lCost.gameObject.SetActive(active);
        btnSure.gameObject.SetActive(active);
        btnOnceMore.gameObject.SetActive(active);
    }
    /// <summary>
    /// Does nothing while the panel is not showing. ItemList can be assigned before showing, and
    /// PlayChestAnim calls this again later.
    /// </summary>
    public void RefreshAward()
    {
        if (!isShowing)
        {
            return;
        }

        ClearItemInsList();

        // Highest template quality among the awards. Only icons at this quality, plus hero
        // rewards, keep their effect.
        int maxQualit = 0;

        foreach (pb.boxitem_get awardItem in ItemList)
        {
            ChestItemIcon itemIcon = GameUITools.AddNewChild<ChestItemIcon>(awardGrid.gameObject, itemPre);
            if (itemIcon == null)
            {
                DebugUtil.LogError("itemGo NULL  " + awardItem.template_id);
                continue;
            }
            itemIcon.templateId = (int)awardItem.template_id;
            itemIcon.Num = awardItem.amount;
            itemIcon.heroId = awardItem.hero_id;
            itemIcon.soul_num = awardItem.num;
            itemsInsList.Add(itemIcon);
            if (itemIcon.Template.quality > maxQualit)
            {
                maxQualit = itemIcon.Template.quality;
            }
        }

        foreach (ChestItemIcon itemIcon in itemsInsList)
        {
            if (itemIcon.Template.quality != maxQualit && !IsHero(itemIcon))
            {
                // For example, with awards of quality 2, 3 and 4, only the quality-4 icon and any
                // hero icons still show an effect.
                itemIcon.IsShowEffect = false;
            }
        }

        // Asks the grid to lay out the new children. ShowNext then reads each icon's local
        // position as its flight target.
        awardGrid.repositionNow = true;

        // Every freshly built icon starts invisible and waits for ShowNext.
        SetUIsInvisible();
    }

    void ClearItemInsList()
    {
        foreach (ChestItemIcon go in itemsInsList)
        {
            DestroyHelper.Destroy(go.gameObject);
        }
        itemsInsList.Clear();

    }

    /// <summary>
    /// Sets the repeat-draw cost and button label from LastOpenInfo. It returns early without a
    /// model, without a last opening, or when box_id is outside 1 to 2.
    /// </summary>
    public void Refresh()
    {
        if (model == null)
        {
            return;
        }

        if (model.LastOpenInfo == null)
        {
            return;
        }

        int times = model.LastOpenInfo.times;
        int chestId = model.LastOpenInfo.box_id;

        if (chestId <= 0 || chestId >= 3)
        {
            return;
        }

        ChestConst.ChestCostType costType = ChestConst.COST_TYPE[chestId];

        // Starts at long.MaxValue so the cost is never shown in red when the sprite name matches
        // neither currency.
        long userValue = long.MaxValue;

        // The currency is chosen by substring of the sprite name: "jinbi" reads gold and "zuanshi"
        // reads crystal.
        if (costType.spr.Contains("jinbi"))
        {
            userValue = userModel.myUserInfo.gold;
        }
        if (costType.spr.Contains("zuanshi"))
        {
            userValue = userModel.myUserInfo.crystal;
        }

        // times 0 picks the single-draw label and cost. Any other value picks the ten-draw label
        // and ten_cost.
        string label = times == 0 ? "再抽一次" : "再抽十次";
        int needCost = times == 0 ? costType.cost : costType.ten_cost;
        // Cost is wrapped in red color markup when unaffordable. For example, needCost 300 with
        // 200 gold gives "[ff0000]300[-]".
        string costColor = needCost > userValue ? "[ff0000]" + needCost.ToString() + "[-]" : needCost.ToString();

        sprCost.spriteName = ChestConst.COST_TYPE[chestId].spr;
        lCost.text = costColor;
        try
        {
            // Looks up the button's child "Label" at runtime. A missing child is logged, not
            // thrown.
            btnOnceMore.transform.FindChild("Label").GetComponent<UILabel>().text = label;
        }
        catch (Exception exc)
        {
            DebugUtil.LogError(exc);
        }

    }

    /// <summary>
    /// Lets the guide locate any named child of this panel.
    /// </summary>
    public GameObject GetElement(string key)
    {
        GameObject ele = null;
        ele = Find(key);
        return ele;
    }

    public bool Showing()
    {
        return isShowing;
    }
    public void CheckGuideOnClose()
    {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE, null));
    }
    public void CheckGuideState()
    {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "ChestAwardPanel"));
    }
    public void RegisterGuidePanel()
    {
        GuideManager.inst.SetGuidePanelByType("ChestAwardPanel", this);
    }

    public override void Dispose()
    {
        // Icons can only exist if ItemList was assigned, so clearing is skipped otherwise.
        if (itemList != null)
        {
            ClearItemInsList();
        }
        base.Dispose();
    }
}
