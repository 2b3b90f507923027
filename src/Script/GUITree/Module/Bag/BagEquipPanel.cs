/*
 * Pop-up that, for one owned item, lists the compound recipes that consume it and the hero
 * equipment entries that accept it. Setting goodsInfo, injecting the bag model or injecting the
 * hero model each calls UpdateShow, and UpdateShow does nothing until the item and both models are
 * present. Each refresh destroys the entries tracked in itemList and clones the shared item
 * template into the recipe grid and then the hero grid. It then sizes each section's background by
 * its row count and hides any section with no entries. Dispose clears both grids before the base
 * teardown.
 */
using System.Collections.Generic;
using Battle;
using System;
using Interface.Base;
using UnityEngine;


public class BagEquipPanel : PopContainer
{

    BagModel model;
    HeroModel heroModel;
    UIButton btnClost;

    UIScrollView scrollView;
    UIGrid uiGrid;
    GameObject hcItem;
    UIGrid hcGrid;

    GameObject heroItem;
    UIGrid heroGrid;

    UILabel goodsName;
    UILabel goodsNum;

    BagGoodsIcon2 goodsIcon;

    UISprite hcBg;
    UISprite heroBg;

    UIContainer itemTem;

    /// <summary>
    /// Every entry cloned into either grid, kept so the next refresh can destroy them before
    /// rebuilding.
    /// </summary>
    List<GameObject> itemList = new List<GameObject>();

    void Awake()
    {
        this.btnClost = this.Find<UIButton>("btnClose");
        this.scrollView = this.Find<UIScrollView>("Scroll View");
        this.uiGrid = this.Find<UIGrid>("Scroll View/Grid");
        this.hcItem = this.Find("hcItem");
        this.hcGrid = this.Find<UIGrid>("hcItem/Grid");
        this.hcBg = this.Find<UISprite>("hcItem/Sprite");
        this.heroItem = this.Find("heroItem");
        this.heroGrid = this.Find<UIGrid>("heroItem/Grid");
        this.heroBg = this.Find<UISprite>("heroItem/Sprite"); 

        this.goodsName = this.Find<UILabel>("goodsName");
        this.goodsNum = this.Find<UILabel>("goodsNum");
        this.goodsIcon = this.Find<BagGoodsIcon2>("Child/goodsIcon");
        this.itemTem = this.Find<UIContainer>("item");
        UIEventListener.Get(this.btnClost.gameObject).onClick = OnClose;
    }

    protected override void ToShow() {
        // Flags are set before calling base.ToShow so they are already in place when it runs.
        this.isShowCoverPanel = true;
        this.isShowTweenDown = true;
        base.ToShow();
    }

    private GoodsInfo _goodsInfo;
    /// <summary>
    /// Assigning the item refreshes immediately, but the refresh only draws once both models are
    /// injected.
    /// </summary>
    public GoodsInfo goodsInfo {
        get { return this._goodsInfo; }
        set {
            this._goodsInfo = value;
            UpdateShow();
        }
    }

    void UpdateShow(IEvent obj = null) {
        // Reached from the goodsInfo setter, the bag update event and hero model injection, in any
        // order, so it waits until all three values exist.
        if(this.goodsInfo == null || this.model == null || this.heroModel == null) {
            return;
        }
        this.goodsIcon.templateId = this.goodsInfo.itemTemplate.template_id;
        this.goodsName.text = this.goodsInfo.itemTemplate.name;
        int num = this._goodsInfo.itemInfo.amount;
        this.goodsNum.text = "拥有 [FF5200]" + num + "[-] 件";
        // An amount of zero or less hides the panel, but the lists below are still rebuilt.
        if(num <= 0) {
            Show(false);
        }
        // Entries from the previous refresh are destroyed so repeated updates do not stack
        // duplicates in either grid.
        foreach(var v in itemList) {
            v.SetActive(false);
            GameObject.Destroy(v);
        }
        itemList = new List<GameObject>();
        // j counts the entries added to the section currently being built and sizes its background
        // afterwards.
        int j = 0;
        // Scans every compound recipe. required_items is parsed into rows whose first column is an
        // item template id, and a recipe qualifies when any row names this item.
        foreach(ItemCompoundTemplate v in model.itemCompoundTemplateDic.Values) {
            string[,] list = TemplateUtil.ParseFieldTo2DArray(v.required_items);
            for(int i = 0; i<list.GetLength(0); i++) {
                // Null or empty ids are skipped before int.Parse is reached.
                if(list[i,0]!=null && list[i, 0] != string.Empty && int.Parse(list[i, 0])== goodsInfo.templateId) {
                    
                    UIContainer item = GameUITools.AddNewChild<UIContainer>(hcGrid.gameObject,itemTem.gameObject);
                    ItemTemplate template = BagModel.GetItemTemplate(v.template_id);

                    UISprite icon = item.Find<UISprite>("icon");
                    IconUtils.LoadItemIcon(icon, template.template_id);

                    UISprite color = item.Find<UISprite>("color");
                    color.spriteName = ResConst.COMMON_NAME_DIC["color_" + template.quality];
                    UILabel name = item.Find<UILabel>("Label");
                    name.text = template.name;
                    this.itemList.Add(item.gameObject);
                    j++;
                    // Stops scanning this recipe's rows, so a recipe that names the item in
                    // several rows is still listed once.
                    break;
                }
            }
        }
        hcGrid.Reposition();
        // Height is a 56 base plus 70 per row of three. For example, 4 recipes give
        // CeilToInt(4/3f) = 2 rows, so 56 + 140 = 196.
        int height = 56 + UnityEngine.Mathf.CeilToInt(j / 3f) * 70;
        hcBg.height = height;
        // The recipe section shows only when at least one recipe uses the item.
        this.hcItem.SetActive(j > 0);


        j = 0;
        Dictionary<string, object> dic = heroModel.GetHeroEquipTemplateMap();
        foreach(HeroEquipTemplate v in dic.Values) {
            // The template id is turned into a string for the Contains test against equip_list.
            if(v.equip_list.Contains(goodsInfo.templateId + string.Empty)) {
                HeroTemplate template = heroModel.GetHeroTemplate(v.template_id);
                int quality_lv = v.quality_lv;
                UIContainer item = GameUITools.AddNewChild<UIContainer>(heroGrid.gameObject, itemTem.gameObject);
                UISprite icon = item.Find<UISprite>("icon");
                // Hero entries reuse the item template but load a hero head icon and turn on the
                // over sprite. The frame, overlay and name color all follow the entry's
                // quality_lv.
                IconUtils.LoadIcon(icon, "Icon_HeroHead", template.icon + string.Empty);
                UISprite color = item.Find<UISprite>("color");
                UISprite over = item.Find<UISprite>("over");
                over.gameObject.SetActive(true);
                color.spriteName = ResConst.COMMON_NAME_DIC["quality_rect_" + quality_lv];
                over.spriteName = ResConst.COMMON_NAME_DIC["quality_over_" + quality_lv];

                UILabel name = item.Find<UILabel>("Label");
                // The hero name is wrapped in the quality color tag, closed by [-], and followed
                // by the quality level text.
                name.text = PirateBattleHeroItem.GetHeroColor(quality_lv) + template.name + "[-]" + HeroHelper.GetQualityLevelText(quality_lv);
                this.itemList.Add(item.gameObject);
                j++;
            }
        }

        heroGrid.Reposition();
        height = 56 + UnityEngine.Mathf.CeilToInt(j / 3f) * 70;
        heroBg.height = height;
        this.heroItem.SetActive(j > 0);
        // The outer grid's cell height is the recipe background plus 15. It is set after both
        // section heights, then the grid is repositioned and the scroll view reset.
        uiGrid.cellHeight = hcBg.height+15;
        uiGrid.Reposition();
        scrollView.ResetPosition();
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
        model.AddEventListener("bagGoodsUpdateList", UpdateShow);
    }

    override public int[] OtherModelId
    {
        get
        {
            // The single id requested here is why InjectOtherModels reads modelsI[0] as the hero
            // model.
            return new int[] { (int)EnumModel.Id.hero };
        }
    }

    override public void InjectOtherModels(List<IModel> modelsI)
    {
        // A non-HeroModel entry leaves heroModel null, and UpdateShow then keeps returning early.
        this.heroModel = modelsI[0] as HeroModel;
        UpdateShow();
    }

    /// Panel最终注销
    public override void Dispose()
    {
        // Cloned entries are removed from both grids before the base teardown.
        if(hcGrid != null) {
            GameUITools.ClearChild(hcGrid.gameObject);
        }
        if(heroGrid!=null) {
            GameUITools.ClearChild(heroGrid.gameObject);
        }
        base.Dispose();
    }

    #endregion
}
