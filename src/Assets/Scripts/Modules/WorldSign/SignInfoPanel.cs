/*
 * Detail card for one sign-in reward slot, showing either a hero or an item depending on isGoods.
 * A caller sets isGoods and signItem. The panel then refreshes when InjectOtherModels runs or when
 * ToShow leaves it visible; both paths call UpdateShow, which runs ShowGoods and ShowHero, and
 * only the one matching isGoods passes its first guard. Nothing is drawn while the bag model, the
 * hero model or the relevant part of signItem is null. For soul-stone items, the name label also
 * shows how many stones the player holds against how many the matching hero needs.
 */
using Interface.Base;
using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// 物品详情
/// </summary> 

public class SignInfoPanel : PopContainer
{
    private UILabel goldLabel;

    private UILabel descLabel;

    private UILabel txtSignLabel;//签到提示

    private UILabel textName;

    private GameObject goldGameObject;

    private UISprite iconSprite;

    private UISprite iconQuality;

    private UISprite iconType;

    private BagModel bagModel;//缓存model

    private HeroModel heroModel;

    private SignModel signModel;

    private int goodsType;

    /// <summary>
    /// Template id of the hero whose soul stone matches the shown item. If no hero matches, it
    /// keeps the value from an earlier item.
    /// </summary>
    private int heroStoneId;

    /// <summary>
    /// Selects whether ShowGoods or ShowHero fills the card; the caller sets it before showing.
    /// </summary>
    public bool isGoods;

    /// <summary>
    /// goods_id carries the sign-in count at which this reward can be claimed. Both show methods
    /// put it into the "本月第N次签到可领取" line.
    /// </summary>
    public SignItem signItem;

    public override int ModelId
    {
        get
        {
            return (int)EnumModel.Id.sign;
        }
    }

    public override void InjectModel(IModel modelI)
    {
        signModel = modelI as SignModel;
    }
    public override int[] OtherModelId
    {
        get
        {
            // Order matters: InjectOtherModels reads index 0 as the hero model and index 1 as the
            // bag model.
            return new int[] {
				(int)EnumModel.Id.hero,
				(int)EnumModel.Id.bag
			};
        }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        heroModel = modelsI[0] as HeroModel;
        bagModel = modelsI[1] as BagModel;

        // Refreshes on injection because isGoods and signItem may already be set before the models
        // arrive.
        UpdateShow();
    }

    void Awake()
    {
        textName = this.Find<UILabel>("txt_name");
        goldGameObject = Find("gold");
        goldLabel = this.Find<UILabel>("txt_gold");
        descLabel = this.Find<UILabel>("txt_desc");
        iconSprite = this.Find<UISprite>("goodsIcon");
        iconQuality = this.Find<UISprite>("quality");
        iconType = this.Find<UISprite>("type");
        this.txtSignLabel = this.Find<UILabel>("txt_sign");
    }

    public void UpdateShow()
    {
        ShowGoods();
        ShowHero();
    }

    public void ShowHero()
    {
        // Goods cards are left to ShowGoods, so the two show methods never both draw.
        if (isGoods) return;

        if (bagModel == null || heroModel == null || signItem == null || signItem.hero == null)
            return;


        HeroInfo heroInfo = signItem.hero;
        int goodsId = signItem.goods_id;

        this.textName.text = heroInfo.heroTemplate.name;
        this.goldGameObject.SetActive(false);
        this.descLabel.text = heroInfo.heroTemplate.introduction;
        // Hero cards hide the gold row and the type icon, which only apply to items.
        this.iconType.gameObject.SetActive(false);
        IconUtils.LoadIcon(this.iconSprite, "Icon_HeroHead", heroInfo.heroTemplate.icon + string.Empty);
        // The quality frame is looked up by key, so qualityLv 2 reads "quality_rect_2". A level
        // with no entry in COMMON_NAME_DIC throws KeyNotFoundException.
        this.iconQuality.spriteName = ResConst.COMMON_NAME_DIC["quality_rect_" + heroInfo.qualityLv];
        this.txtSignLabel.text = "本月第" + goodsId + "次签到可领取!";

        Show(true);
    }

    public void ShowGoods()
    {
        if (!isGoods) return;

        if (bagModel == null || heroModel == null || signItem == null || signItem.goods == null)
            return;

        GoodsInfo goodsInfo = signItem.goods;

        goodsType = goodsInfo.itemTemplate.category;

        int goodsId = signItem.goods_id;

        this.textName.text = goodsInfo.itemTemplate.name;
        this.goldLabel.text = goodsInfo.itemTemplate.sell_price + string.Empty;

        this.descLabel.text = goodsInfo.itemTemplate.tips;
        this.iconType.gameObject.SetActive(true);

        IconUtils.LoadItemIcon(this.iconSprite, this.iconQuality, this.iconType, goodsInfo.templateId);
        this.txtSignLabel.text = "本月第" + goodsId + "次签到可领取!";

        this.goldGameObject.SetActive(true);

        // Soul-stone items (category 3) get the held/needed suffix on the name.
        if (goodsType == 3)//灵魂石
        {
            List<HeroTemplate> list = signModel.getHeroTemplateList();
            // Scans every template without breaking, so if several heroes share this stone, the
            // last match wins.
            foreach (HeroTemplate ht in list)
            {
                if (ht.soul_stone == goodsInfo.itemTemplate.template_id)
                {
                    heroStoneId = ht.template_id;
                }
            }

            // For an owned hero, the needed stones come from the star-up table keyed
            // "templateId_starLv", such as "1001_3". Otherwise they come from the hero template's
            // own stone_amount.
            HeroInfo heroInfo = heroModel.GetHeroInfoByTemplateId(heroStoneId);

            int stoneNum = 0;

            if (heroInfo != null)
            {
                Dictionary<string, object> dic = signModel.getHeroStarUpDic();
                HeroStarUpTemplate hsu = dic[heroStoneId + "_" + heroInfo.starLv] as HeroStarUpTemplate;
                stoneNum = hsu.stone_amount;
            }
            else
            {
                HeroTemplate heroTemplate = heroModel.GetHeroTemplate(heroStoneId);
                stoneNum = heroTemplate.stone_amount;
            }

            // Appends the held and needed counts, such as " (5/30)", with the held count wrapped
            // in an NGUI color tag.
            textName.text += " ([ff0000]" + bagModel.GetGoodsNum(goodsInfo.templateId) + "[-]/" + stoneNum + ")";

        }
        Show(true);
    }


    protected override void ToShow()
    {
        base.ToShow();
        if (isShowing)
        {
            UpdateShow();
        }
    }
}
