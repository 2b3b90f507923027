/*
 * Shows a hero's equipment slots for a given hero template and quality level. For each slot listed
 * in HeroConst.EQUIP_PLACE, it reads an item id from the hero equip template's equip_list. It
 * loads that item's icon, sets the quality frame, and shows the owned count from the bag. Drawing
 * needs the hero and bag models, injected in OtherModelId order, plus a non-zero template id and
 * quality level. InjectOtherModels and UpdateEquipItem each try to draw, so whichever supplies the
 * last missing piece triggers the redraw.
 */
using Interface.Base;
using System.Collections.Generic;
using UnityEngine;

public class HeroGatherEquipItem : UIContainer
{
    #region items

    HeroModel heroModel;
    private HeroGatherModel model;
    BagModel bagModel;
    
    private int heroTemnplateId;
    private int heroQualityLv;

	private UILabel equipLabel;
    private UISprite equip_item_1;
    private UISprite equipIcon_1;

    private UISprite equip_item_2;
    private UISprite equipIcon_2;
        
    private UISprite equip_item_3;
    private UISprite equipIcon_3;

    private UISprite equip_item_4;
    private UISprite equipIcon_4;

    private UISprite equip_item_5;
    private UISprite equipIcon_5;

    private UISprite equip_item_6;
    private UISprite equipIcon_6;
    #endregion

    void Awake()
    {
		equipLabel = Find<UILabel>("equipLabel");
        equip_item_1 = Find<UISprite>("equip_item_1");
        equip_item_2 = Find<UISprite>("equip_item_2");
        equip_item_3 = Find<UISprite>("equip_item_3");
        equip_item_4 = Find<UISprite>("equip_item_4");
        equip_item_5 = Find<UISprite>("equip_item_5");
        equip_item_6 = Find<UISprite>("equip_item_6");
        equipIcon_1 = Find<UISprite>("icon_1");
        equipIcon_2 = Find<UISprite>("icon_2");
        equipIcon_3 = Find<UISprite>("icon_3");
        equipIcon_4 = Find<UISprite>("icon_4");
        equipIcon_5 = Find<UISprite>("icon_5");
        equipIcon_6 = Find<UISprite>("icon_6");

    }
    public override void Start()
    {
        base.Start();
    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.heroGather; }
    }
    public override void InjectModel(IModel modelI)
    {
        model = modelI as HeroGatherModel;
    }

    public override int[] OtherModelId
    {
        get
        {
            return new int[]{
                (int)EnumModel.Id.hero,
                (int)EnumModel.Id.bag,
            };
        }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        // Indices follow the order of OtherModelId: 0 is the hero model, 1 is the bag model.
        heroModel = modelsI[0] as HeroModel;
        bagModel = modelsI[1] as BagModel;
        
        ShowEquipPanel();
    }

    public void UpdateEquipItem(int heroTempId,int heroQuaLv)
    {
        heroTemnplateId = heroTempId;
        heroQualityLv = heroQuaLv;

        ShowEquipPanel();
    }

    private void ShowEquipPanel()
    {
        // Returns quietly until both models are injected and UpdateEquipItem has given non-zero
        // ids; zero counts as not set.
        if (heroModel == null || heroTemnplateId == 0 || heroQualityLv == 0||bagModel==null)
        {
            return;
        }

        HeroInfo heroInfo = heroModel.GetHeroInfoByTemplateId(heroTemnplateId);
        int quality = 0;
        if (heroInfo!=null)
        {
            quality = heroInfo.qualityLv;
        }

		// The label shows the requested quality level passed to UpdateEquipItem, not the owned
		// hero's quality.
		equipLabel.text = HeroHelper.GetQualityNameColor(heroQualityLv);
        HeroEquipTemplate hetTmp= heroModel.GetHeroEquipTemplate(heroTemnplateId, heroQualityLv);
        // Column 1 of each parsed row is read as the item id, as in the sample format in the
        // trailing comment.
        string[,] equipTmp = TemplateUtil.ParseFieldTo2DArray(hetTmp.equip_list);//"1;40000:2;40001:3;40002:4;40003:5;40004:6;40005";
        // Row i of the table is matched to slot EQUIP_PLACE[i] by position, so equip_list needs at
        // least as many rows as EQUIP_PLACE has entries or the index throws.
        for (int i = 0, count = HeroConst.EQUIP_PLACE.Length; i < count; i++)
        {
            int eqId = HeroConst.EQUIP_PLACE[i];
            int itemId = int.Parse(equipTmp[i, 1]);
            ItemTemplate itemTmp = heroModel.GetItemTemplate(itemId);

            // Widgets are looked up by slot number, e.g. eqId 3 gives "icon_3", "equip_item_3" and
            // "txtNum_3", so the prefab names must use the same numbers.
            UISprite iconSprite = this.Find<UISprite>("icon_" + eqId);
            UISprite itemSprite = this.Find<UISprite>("equip_item_" + eqId);
            UILabel txtNumLabel = this.Find<UILabel>("txtNum_" + eqId);
            // The count shows only when at least one is owned: 3 in the bag shows "X3", and 0
            // hides the label.
            if (bagModel.GetGoodsNum(itemId) >= 1)
            {
                txtNumLabel.text = "X" + bagModel.GetGoodsNum(itemId).ToString();
                txtNumLabel.gameObject.SetActive(true);
            }
            else
            {
                txtNumLabel.gameObject.SetActive(false);
            }
            IconUtils.LoadItemIcon(iconSprite, itemTmp.template_id);
            itemSprite.spriteName=ResNameUtil.GetItemQualityIcon(itemTmp.quality);
        }
    }
}
