/*
 * Lists every hero from the hero model as a tappable item so that one bag item can be used on the
 * chosen hero, and drives a guide step around that list. UpdateShow rebuilds the grid and
 * remembers the item for the model's heroIdUseExp. ShowItemEffect then highlights that item and
 * scrolls to it when the model's heroUseExpIndex is 3. Clicking an item moves that index past 3,
 * asks the bag model to use one of usePanelItemId on the hero, and checks the guide state again
 * shortly after. The panel registers with the guide manager in Awake and answers guide lookups
 * through its IGuideView members.
 */
using pb;
using Interface.Base;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BagUsePanel : PopContainer, IGuideView
{
    private BagModel model;
    private HeroModel heroModel;
    private GuideModel guideModel;

    private UIButton btnClost;

    private BagUseItem itemTem;
    private UIScrollView scrollView;
    private UIGrid uiGrid;
    private UIEffectDisplay itemEffect;

    /// <summary>
    /// Item for the hero whose id matched model.heroIdUseExp in the last UpdateShow; the effect and
    /// the scroll target are placed relative to it.
    /// </summary>
    private BagUseItem tagUseHero;

    void Awake()
    {
        btnClost = Find<UIButton>("btnClose");

        itemTem = Find<BagUseItem>("item");
        scrollView = Find<UIScrollView>("Scroll View");
        uiGrid = Find<UIGrid>("Scroll View/Grid");
        itemEffect = Find<UIEffectDisplay>("itemEffect");

        UIEventListener.Get(btnClost.gameObject).onClick = OnClose;

        RegisterGuidePanel();
    }

    /// <summary>
    /// Shows effect 16507 over the tracked item only while the panel is showing and heroUseExpIndex
    /// is 3; when the panel is hidden it destroys the effect instead.
    /// </summary>
    private void ShowItemEffect()
    {
        if (model == null)
        {
            return;
        }

        if (isShowing)
        {
            itemEffect.gameObject.SetActive(model.heroUseExpIndex == 3);
            if (model.heroUseExpIndex == 3 && tagUseHero != null)
            {
                itemEffect.PlayEffect(16507, new Vector3(0, 0, 1));
                // The effect sits 210 units above the item in the grid's local space.
                itemEffect.transform.localPosition = tagUseHero.transform.localPosition + new Vector3(0, 210, 0);

                float offset = tagUseHero.transform.localPosition.y;
                // The scroll is deferred 0.1 seconds, so it runs after the Reposition and
                // ResetPosition in UpdateShow. It moves the panel by one amount and the clip
                // offset by the opposite amount. For example, an item at y = -200 gives a position
                // y of 184 and a clip offset y of -184.
                TimerUtils.ins.AddTask(0.1f, () =>
                {
                    scrollView.transform.localPosition = new Vector3(0, -16 - offset, 0);
                    scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, -(-16 - offset));
                    scrollView.ResetPosition();
                });
            }
        }
        else
        {
            itemEffect.DestroyEffect();
        }
    }

    public void UpdateShow()
    {
        if (model == null || heroModel == null)
        {
            return;
        }
        // Each call rebuilds the list from scratch: old items are removed, then one item is cloned
        // from the template for each key of heroInfoMap, so an empty map leaves the grid empty.
        GameUITools.ClearChild(uiGrid.gameObject);
        foreach (long heroId in heroModel.heroInfoMap.Keys)
        {
            BagUseItem item = GameUITools.AddNewChild<BagUseItem>(uiGrid.gameObject, itemTem.gameObject);
            item.heroId = heroId;
            UIEventListener.Get(item.gameObject).onClick = OnClickItem;
            // for use effect...
            if (heroId == model.heroIdUseExp)
            {
                tagUseHero = item;
            }
        }
        // Repositioning lays out the new children first, so ShowItemEffect reads the tracked
        // item's final position.
        uiGrid.Reposition();
        scrollView.ResetPosition();
        ShowItemEffect();
    }

    protected override void OnTweenFinish()
    {
        base.OnTweenFinish();
        if (isShowing)
        { // 确保 引导 按钮存在
            CheckGuideState();
        }
    }

    /// <summary>
    /// Moving the index from 3 to 4 ends the highlight, so ShowItemEffect keeps the effect hidden
    /// until the index is 3 again.
    /// </summary>
    void OnClickItem(GameObject go)
    {
        BagUseItem item = go.GetComponent<BagUseItem>();

        if (model.heroUseExpIndex == 3)
        {
            model.heroUseExpIndex++;
            itemEffect.gameObject.SetActive(false);

            float offset = tagUseHero.transform.localPosition.y;
            TimerUtils.ins.AddTask(0.1f, () =>
            {
                scrollView.transform.localPosition = new Vector3(0, -16 - offset, 0);
                scrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, -(-16 - offset));
                scrollView.ResetPosition();
            });
        }

        // One unit of the item the panel was opened for is used on the clicked hero; the guide
        // check waits 0.2 seconds after this request.
        model.UseGoods(item.heroId, model.usePanelItemId, 1);

        TimerUtils.ins.AddTask(0.2f, CheckGuideState);
    }

    /// <summary>
    /// The cover and tween flags are set before base.ToShow so they apply to this show. Showing
    /// rebuilds the list, which ends in ShowItemEffect; hiding goes straight to ShowItemEffect,
    /// which then destroys the effect.
    /// </summary>
    protected override void ToShow()
    {
        isShowCoverPanel = true;
        isShowTweenDown = true;
        base.ToShow();
        if (isShowing)
        {
            UpdateShow();
        }
        else
        {
            ShowItemEffect();
        }
    }

    /// <summary>
    /// Coroutine form of the guide check: it waits delay seconds, then calls CheckGuideState.
    /// </summary>
    IEnumerator DelayCheckGuideState(float delay)
    {
        yield return new WaitForSeconds(delay);
        CheckGuideState();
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
    }
    public override int[] OtherModelId
    {
        get
        {
            return new int[] {
                (int)EnumModel.Id.hero,
                (int)EnumModel.Id.guide,
            };
        }
    }
    /// <summary>
    /// The order of modelsI follows OtherModelId: hero model first, guide model second. UpdateShow
    /// returns early until both the bag model and the hero model are set.
    /// </summary>
    public override void InjectOtherModels(List<IModel> modelsI)
    {
        heroModel = modelsI[0] as HeroModel;
        guideModel = modelsI[1] as GuideModel;
        UpdateShow();
    }

    // interface IGuideView ... 
    public GameObject GetElement(string key)
    {
        GameObject element = null;
        if (key == "ItemBingNv")
        {
            BagUseItem[] uties = uiGrid.gameObject.GetComponentsInChildren<BagUseItem>();
            if (uties != null && uties.Length > 0)
            {
                foreach (BagUseItem uti in uties)
                {
                    long heroId = uti.heroId;
                    HeroInfo hi = heroModel.heroInfoMap.ContainsKey(heroId) ? heroModel.heroInfoMap[heroId] : null;
                    if (hi != null && hi.heroTemplate.template_id == 31005)
                    {
                        return uti.gameObject;
                    }
                }
            }
        }
        else
        {
            element = Find(key);
        }
        return element;
    }
    public bool Showing()
    {
        return this.isShowing;
    }

    public void CheckGuideOnClose()
    {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE));
    }

    /// <summary>
    /// Asks the guide model to check its state for "BagUsePanel", the name the panel is registered
    /// under; it does nothing before the guide model is injected.
    /// </summary>
    public void CheckGuideState()
    {
        if (guideModel != null)
        {
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "BagUsePanel"));
        }
    }

    public void RegisterGuidePanel()
    {
        Battle.Singleton<GuideManager>.inst.SetGuidePanelByType("BagUsePanel", this);
    }

    /// <summary>
    /// Clones in the grid are removed before base disposal; the null check skips this when the grid
    /// was never found.
    /// </summary>
    public override void Dispose()
    {
        if (uiGrid != null)
        { 
            GameUITools.ClearChild(uiGrid.gameObject);
        }
        base.Dispose();
    }
}
