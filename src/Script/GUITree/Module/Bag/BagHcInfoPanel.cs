/*
 * Pop-up detailing one item for the hero and equip slot stored on the bag model. The player can
 * equip it or open the compound or source panel. The templateId setter and model injection both
 * call UpdateShow, which waits for the bag model and its equipHeroInfo. It then fills the name,
 * count, description and tips, and chooses buttons from the owned amount and whether the slot is
 * filled. The panel registers with the guide manager in Awake and dispatches guide checks after
 * its show tween and from BaseShow.
 */
using System.Collections.Generic;
using Battle;
using Interface.Base;
using UnityEngine;


public class BagHcInfoPanel : PopContainer, IGuideView
{

    BagModel model;
    UIButton btnClost;  
    UIButton btnHc;
    UILabel btnHcLabel;
    UIButton btnEquip;


    UILabel goodsName;
    UILabel goodsNum;
    UILabel infoLab;
    UILabel tipLab;
    UILabel useLab;
    BagGoodsIcon2 goodsIcon;

    GuideModel guideModel;
    UIScrollView infoScrollView;
    UIScrollView useScrollView;
    void Awake()
    {

        this.btnClost = this.Find<UIButton>("btnClose");
        this.btnHc = this.Find<UIButton>("btnHc");
        this.btnHcLabel = this.Find<UILabel>("btnHc/Label");
        this.btnEquip = this.Find<UIButton>("btnEquip");
        this.goodsName = this.Find<UILabel>("goodsName");
        this.goodsNum = this.Find<UILabel>("goodsNum");
        this.infoLab = this.Find<UILabel>("infoLab");
        this.infoScrollView = this.Find<UIScrollView>("infoScrollView");
        this.useLab = this.Find<UILabel>("useLab");
        this.useScrollView = this.Find<UIScrollView>("useScrollView");
        this.tipLab = this.Find<UILabel>("tipLab");
        this.goodsIcon = this.Find<BagGoodsIcon2>("goodsIcon");
        UIEventListener.Get(this.btnClost.gameObject).onClick = OnClose;
        UIEventListener.Get(this.btnHc.gameObject).onClick= OnBtnHc;
        UIEventListener.Get(this.btnEquip.gameObject).onClick = OnBtnEquip;

       
        // Registered in Awake under the key BagHcInfoPanel, so the guide manager can reach this
        // panel.
        RegisterGuidePanel();
    }
    void OnBtnEquip(GameObject go) {
        // Equips to the hero template and slot held on the bag model; this panel's templateId is
        // not passed.
        this.model.ClothEquip(this.model.equipHeroInfo.heroTemplate.template_id, this.model.equipPlace);

    }
    void OnBtnHc(GameObject go)
    {
        // Opens the compound panel for the displayed item; the label on this button is chosen at
        // the end of UpdateShow.
        this.model.OpenHcPanel(this.templateId);

    }
    private int _templateId;
    public int templateId {
        get {
            return this._templateId;
        }
        set {
            this._templateId = value;
            this.UpdateShow();
        }
    }

    private ItemTemplate itemTemplate;

    void UpdateShow(IEvent obj = null) {
        if(this.model == null || this.model.equipHeroInfo == null) {
            return;
        }

        itemTemplate = BagModel.GetItemTemplate(templateId);
        this.goodsIcon.templateId = templateId;
        this.goodsName.text = itemTemplate.name;
        this.useLab.text = itemTemplate.tips;
        // The usage label stays visible only when the template's attribute string is non-empty.
        this.useLab.gameObject.SetActive(itemTemplate.attribute != string.Empty);
        infoScrollView.ResetPosition();
        useScrollView.ResetPosition();
        int num = this.model.GetGoodsNum(this.templateId);
        this.goodsNum.text = "拥有 " + num + " 件";


        // The equipment already in the hero's current slot, or null when the slot is empty.
        HeroEquipInfo place = this.model.equipHeroInfo.GetEquipInfo(this.model.equipPlace);
        this.infoLab.text = BagModel.GetItemDescribe(this.templateId, 0);
        // With an empty slot, equip shows if the item is owned and the compound button shows
        // otherwise. With a filled slot, only the compound button shows.
        if(place == null) {
            this.btnHc.gameObject.SetActive(num <= 0);
            this.btnEquip.gameObject.SetActive(num > 0);
        }else if(place != null) {
            this.btnHc.gameObject.SetActive(true);
            this.btnEquip.gameObject.SetActive(false);
            // A positive enchant level on the slot replaces the level-0 description set above.
            if(place.enchantLevel > 0) {
                this.infoLab.text = BagModel.GetItemDescribe(this.templateId, place.enchantLevel);
            }
        }
        // tipLab is rewritten only when the item is owned; with none owned it keeps its earlier
        // text.
        if(num > 0) {
            // A red warning appears when the hero's level is below the item's hero_level;
            // otherwise a green note says equipping binds it to this hero.
            if(this.model.equipHeroInfo.level < itemTemplate.hero_level) {
                this.tipLab.text = "[ff0000]英雄到达" + itemTemplate.hero_level+ "级可装备[-]";
            } else {
                this.tipLab.text = "[00ff00]装备后与该英雄绑定[-]";
            }
        }

        // Recipes are looked up by the id as a string. A found recipe labels the button as the
        // formula, otherwise as the way to obtain the item.
        ItemCompoundTemplate compoundTemplate = model.GetItemCompoundTemplate(templateId + string.Empty);
        if(compoundTemplate != null) {
            btnHcLabel.text = "合成公式";
        } else {
            btnHcLabel.text = "获取途径";
        }
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        isShowTweenDown = true;
        tweenDownType = 1;
        base.ToShow();
    }

    protected override void OnTweenFinish()
    {
        base.OnTweenFinish();
        // Guide state is checked only once the show tween ends and the panel is still showing.
        if (isShowing)
        {
            CheckGuideState();
        }
    }
    protected override void BaseShow()
    {
        base.BaseShow();
        // When BaseShow leaves the panel hidden, the guide recheck is sent with the HeroInfoPanel
        // key rather than this panel's own key.
        if (!isShowing && guideModel != null)
        {
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "HeroInfoPanel"));
        }
    }

    #region 基础设置
    /// 所有Panel的Awake执行完毕后执行
    public override void Start()
    {
        base.Start();
    }

    override public int ModelId
    {
        get
        {
            return (int)EnumModel.Id.bag;
        }

    }
    /// 界面初始化, controller 传递 Model 进来
    public override void InjectModel(IModel modelI)
    {
        this.model = modelI as BagModel;
        // Subscribes to bag updates and draws at once; guideModel may still be null here, which
        // CheckGuideState and BaseShow test for.
        model.AddEventListener("bagGoodsUpdateList", UpdateShow);
        this.UpdateShow();
    }
    override public int[] OtherModelId
    {
        get
        {
            // The single id requested here is why InjectOtherModels reads modelsI[0] as the guide
            // model.
            return new int[] { (int)EnumModel.Id.guide };
        }
    }

    override public void InjectOtherModels(List<IModel> modelsI)
    {
        this.guideModel = modelsI[0] as GuideModel;
    
    }

    System.Collections.IEnumerator DelayCheckGuideState(float delay)
    {
        // Waits delay seconds of scaled game time before running the guide check.
        yield return new WaitForSeconds(delay);
        CheckGuideState();
    }
    #endregion

    #region 引导

    public UnityEngine.GameObject GetElement(string key)
    {

        GameObject element = null;

        // Guide elements are found by child path under this panel; the result is null when no
        // child matches.
        element = Find(key);


        return element;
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
        if (guideModel != null)
        {
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "BagHcInfoPanel"));
        }
    }

    public void RegisterGuidePanel()
    {
        Singleton<GuideManager>.inst.SetGuidePanelByType("BagHcInfoPanel", this);
    }
    #endregion
}
