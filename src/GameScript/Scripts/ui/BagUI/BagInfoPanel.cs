/*
 * Popup showing details of one selected bag item and routing its use and sell buttons. Setting
 * goodsInfo, or a bagGoodsUpdateList event from the bag model, refreshes the labels and the use
 * button's caption and visibility, and hides the panel once the owned amount drops to zero. The
 * use button dispatches on the item template category. Categories 4 and any unlisted ones go to
 * OnBtnInfo, 5 opens the combine panel, and 3 opens the gain panel of the hero whose soul_stone
 * matches. During the guided exp-item flow, when the bag model's heroUseExpIndex is 2, it
 * highlights the use button and, after the show tween, asks the guide model to check this panel.
 */
using System.Collections;
using System.Collections.Generic;
using Battle;
using Interface.Base;
using UnityEngine;

public class BagInfoPanel : PopContainer, IGuideView
{
    // model
    private BagModel model;
    private HeroModel heroModel;
    private GuideModel guideModel;

    private UIButton btnSell;
    private UIButton btnUse;
    private UILabel btnUseLab;
    private UILabel tipLab;
    private UIGrid gridBtn;

    private UILabel goodsName;
    private UILabel goodsNum;
    private UILabel price;
    private UILabel infoLab;
    private UILabel useLab;
    private UIScrollView infoScrollView;
    private UIScrollView useScrollView;
    private BagGoodsIcon2 goodsIcon;
    private UIEffectDisplay btnUseEffect;

    /// <summary>
    /// Backing field; the public setter repaints the panel on every assignment.
    /// </summary>
    private GoodsInfo _goodsInfo;
    public GoodsInfo goodsInfo
    {
        get { return _goodsInfo; }
        set
        {
            _goodsInfo = value;
            UpdateShow();
        }
    }

    
    private void Awake()
    {
        btnSell = Find<UIButton>("btnSell");
        btnUse = Find<UIButton>("btnUse");
        btnUseLab = Find<UILabel>("btnUse/Label");
        tipLab = Find<UILabel>("btnUse/Sprite/tipLab");
        gridBtn = Find<UIGrid>("gridBtn");

        goodsName = Find<UILabel>("goodsName");
        goodsNum = Find<UILabel>("goodsNum");
        price = Find<UILabel>("onePrice");
        infoLab = Find<UILabel>("infoLab");
        useLab = Find<UILabel>("useLab");
        infoScrollView = Find<UIScrollView>("infoScrollView");
        useScrollView = Find<UIScrollView>("useScrollView");
        goodsIcon = Find<BagGoodsIcon2>("goodsIcon");
        btnUseEffect = Find<UIEffectDisplay>("btnUseEffect");
        UIEventListener.Get(btnSell.gameObject).onClick = OnBtnSell;
        UIEventListener.Get(btnUse.gameObject).onClick = OnBtnUse;
        // Registers under the name "BagInfoPanel" so the guide system can reach this panel and its
        // children through GetElement.
        RegisterGuidePanel();
    }

    private void OnBtnUse(GameObject go)
    {
        int category = goodsInfo.itemTemplate.category;
        if (category == 4)
        {
            OnBtnInfo();
        }
        else if (category == 5)
        {
            OnBtnHc();
        }
        else if (category == 3)
        {
            // Linear scan of all hero templates; the first whose soul_stone equals this item's
            // template id opens its gain panel, and with no match nothing happens.
            var dic = heroModel.GetHeroTemplateMap();
            foreach (HeroTemplate heroTemplate in dic.Values)
            {
                if (heroTemplate.soul_stone == goodsInfo.templateId)
                {
                    heroModel.OpenGainPanel(heroTemplate.template_id);
                    break;
                }
            }
        }
        else
        {
            OnBtnInfo();
        }
    }

    protected override void ToShow()
    {
        isShowTweenDown = true;
        base.ToShow();
        ShowBtnUseEffect();
    }

    /// <summary>
    /// The highlight is shown and played only while the panel is showing and heroUseExpIndex is 2,
    /// and destroyed when hidden; returns early until the bag model is injected.
    /// </summary>
    private void ShowBtnUseEffect()
    {
        if (model == null)
        {
            return;
        }
        if (isShowing)
        {
            btnUseEffect.gameObject.SetActive(model.heroUseExpIndex == 2);
            if (model.heroUseExpIndex == 2)
            {
                btnUseEffect.PlayEffect(16507, new Vector3(0, 0, 1));
            }
        }
        else
        {
            btnUseEffect.DestroyEffect();
        }
    }

    protected override void OnTweenFinish()
    {
        base.OnTweenFinish();
        // The guide check waits for the show tween to finish and runs only at step 2 of the
        // exp-item flow.
        if (isShowing && model.heroUseExpIndex == 2)
        {
            CheckGuideState();
        }
    }

    IEnumerator DelayCheckGuideState(float delay)
    {
        yield return new WaitForSeconds(delay);
        CheckGuideState();
    }

    private void OnBtnHc()
    {
        int hcTempId = model.GetHcGoods(goodsInfo.templateId);
        model.OpenHcPanel(hcTempId);
    }

    private void OnBtnSell(GameObject go)
    {
        model.OpenSellPanel(goodsInfo);
    }

    private void OnBtnInfo()
    {
        //英雄使用经验道具
        if (model.heroUseExpIndex == 2)
        {
            model.heroUseExpIndex++;
            btnUseEffect.gameObject.SetActive(false);
        }
        ItemTemplate itemTemplate = goodsInfo.itemTemplate;
        int category = itemTemplate.category;
        if (category == 4) //英雄使用
        {
            string useEffect = itemTemplate.use_effect;
            // The second element of the parsed use_effect is itself parsed as a 2D list; its first
            // row is read as attribute name then amount.
            string attribute = (string)TemplateUtil.ParseFiledToObject(useEffect, 1)[1];
            var attributes = TemplateUtil.ParseFieldTo2DList(attribute)[0];
            // The "hero" and "team" checks are independent, so a use_effect containing both opens
            // the use panel and also applies the team effect.
            if (useEffect.Contains("hero"))
            {
                model.usePanelItemId = goodsInfo.itemInfo.item_id;
                model.OpenUsePanel();
            }
            if (useEffect.Contains("team"))
            {
                // Vigour items ask for confirmation, with the amount in the message; other team
                // items are used at once, one unit.
                if (attributes[0] == "vigour")
                {
                    AlertContainer.ShowAlert("是否确定使用[25fb06]" + goodsInfo.itemTemplate.name + "[-]增加[ff5400]" + attributes[1] + "点体力[-]？", OnAddVigour, null, true);
                }
                else
                {
                    model.UseGoods(0, goodsInfo.itemInfo.item_id, 1);
                }
            }
        }
        else
        {
            // Reached for categories other than 3, 4 and 5, which open the equip panel.
            model.OpenEquipPanel(goodsInfo);
        }
    }

    private void OnAddVigour()
    {
        model.UseGoods(0, goodsInfo.itemInfo.item_id,1);
    }

    private void UpdateShow(IEvent obj = null)
    {
        if (goodsInfo == null)
        {
            return;
        }
        if (goodsInfo.itemTemplate.category == 4) //英雄
        {
            btnUseLab.text = "使用";
        }
        else if (goodsInfo.itemTemplate.category == 5) //合成
        {
            btnUseLab.text = "合成";
        }
        else if (goodsInfo.itemTemplate.category == 3) //神将碎片
        {
            btnUseLab.text = "来源";
        }
        else //其他
        {
            btnUseLab.text = "详情";
        }

        // The caption is set for every category, but the button shows only when can_use is 1.
        btnUse.gameObject.SetActive(goodsInfo.itemTemplate.can_use == 1);

        // Requests a grid relayout because the use button's visibility may have changed.
        gridBtn.repositionNow = true;
        tipLab.text = "英雄最低使用等级：" + goodsInfo.itemTemplate.hero_level + "级"; 
        // The level tip shows by default and is hidden for category 3 and for category 4 items
        // whose use_effect contains "exp".
        tipLab.parent.gameObject.SetActive(true);
        if (goodsInfo.itemTemplate.category == 3)
        {
            tipLab.parent.gameObject.SetActive(false);
        }
        if (goodsInfo.itemTemplate.category == 4)
        {
            string useEffect = goodsInfo.itemTemplate.use_effect;
            if (useEffect.Contains("exp")) //使用英雄经验道具
            {
                tipLab.parent.gameObject.SetActive(false);
            }
        }

        goodsIcon.templateId = goodsInfo.templateId;
        goodsName.text = goodsInfo.itemTemplate.name;
        infoLab.text = BagModel.GetItemDescribe(goodsInfo.templateId);
        useLab.text = goodsInfo.itemTemplate.tips;
        // The text comes from tips, but visibility depends on attribute being non-empty.
        useLab.gameObject.SetActive(goodsInfo.itemTemplate.attribute != string.Empty);
        infoScrollView.ResetPosition();
        useScrollView.ResetPosition();
        price.text = _goodsInfo.itemTemplate.sell_price + "";
        int num = _goodsInfo.itemInfo.amount;
        goodsNum.text = "拥有 [FF5200]" + num + "[-] 件";
        // Closes the panel once the last unit is gone, e.g. after using or selling the final one.
        if (num <= 0 && isShowing)
        {
            Show(false);
        }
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
        // Bag list updates repaint the current item, which keeps the owned count and auto-close
        // current.
        model.AddEventListener("bagGoodsUpdateList", UpdateShow);
        ShowBtnUseEffect();
    }

    public override int[] OtherModelId
    {
        get { return new[] { (int)EnumModel.Id.hero, (int)EnumModel.Id.guide }; }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        heroModel = modelsI[0] as HeroModel;
        guideModel = modelsI[1] as GuideModel;
    }
    public GameObject GetElement(string key)
    {
        GameObject element = null;
        element = Find(key);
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
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "BagInfoPanel"));
        }
    }
    public void RegisterGuidePanel()
    {
        Singleton<GuideManager>.inst.SetGuidePanelByType("BagInfoPanel", this);
    }
}
