/*
 * Draws one goods cell in a shop list and opens the detail panel when the cell is clicked. Setting
 * goodsInfo and injecting the bag and user models both call UpdateShow, which draws nothing until
 * the shop model, the bag model and the goods data are all present. UpdateShow looks up the shop
 * item template, takes the item id and quantity from the first row of item_list, and prices the
 * cell as unit cost times quantity. It then colours that price by whether the player can afford
 * it. A click hands the selection to the info panel through the shared shop model.
 */
using System;
using System.Collections.Generic;
using pb;
using Interface.Base;
using UnityEngine;
using Object = UnityEngine.Object;

public class ShopGoodsItem : UIContainer
{
    private ShopModel model;
    private BagModel bagModel;
    private UserModel userModel;

    private UILabel labName;
    private UILabel labNum;
    private UILabel labPrice;
    private BagGoodsIcon2 goodsIcon;

    private UISprite icon;
    private UISprite color;
    private UISprite costType;
    private GameObject buyOver;

    pb.goods_info _goodsInfo;
    public int shopType = 0;
    private bool isEnough;

    void Awake()
    {
        labName = Find<UILabel>("name");
        labNum = Find<UILabel>("num");
        labPrice = Find<UILabel>("price");
        goodsIcon = Find<BagGoodsIcon2>("goodsIcon");
        icon = Find<UISprite>("icon");
        color = Find<UISprite>("color");
        costType = Find<UISprite>("costType");
        buyOver = Find("buyOver");
    }

    void OnClick()
    {
        // can_sale false marks the item as sold out; UpdateShow also shows the buyOver overlay in
        // that case.
        if (goodsInfo.can_sale)
        {
            // The selection is written to the shared model before the panel opens, because the
            // info panel reads infoShopType and infoGoodsId from the model instead of from this
            // cell.
            model.infoShopType = shopType;
            model.infoGoodsId = goodsInfo.goods_id;
            model.OpenInfoPanel(true);
        }
        else
        {
            GameUITools.ShowMsg("物品已售完");
        }
    }

    public override void Start()
    {
        base.Start();
    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.shop; }
    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as ShopModel;
    }

    public override int[] OtherModelId
    {
        get { return new int[] { (int)EnumModel.Id.bag, (int)EnumModel.Id.user }; }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        // The list order matches OtherModelId: bag, then user.
        bagModel = modelsI[0] as BagModel;
        userModel = modelsI[1] as UserModel;
        UpdateShow();
    }

    void UpdateShow(IEvent obj = null)
    {
        // Both the goodsInfo setter and injection call this method, so whichever of the two
        // completes the data does the drawing.
        if (model == null || bagModel == null || goodsInfo == null)
        {
            return;
        }
        ShopItemTemplate shopItemTemplate = model.GetShopItemTemplate(goodsInfo.goods_id, model.shopType);
        // item_list parses to rows of strings. In the first row, column 0 is the item id passed to
        // GetItemTemplate and column 1 is the quantity shown after "X".
        int icon = int.Parse(TemplateUtil.ParseFieldTo2DList(shopItemTemplate.item_list)[0][0]);
        ItemTemplate itemTemplate = BagModel.GetItemTemplate(icon);

        labName.text = itemTemplate.name + string.Empty;
        labNum.text = "X" + int.Parse(TemplateUtil.ParseFieldTo2DList(shopItemTemplate.item_list)[0][1]);
        costType.spriteName = ResConst.COMMON_NAME_DIC["cost_" + shopItemTemplate.cost_type];
        buyOver.SetActive(!goodsInfo.can_sale);

        isEnough = false;
        // The total price is unit cost times quantity. For example, cost_num 50 and quantity 3
        // give 150; with 120 gold the price shows as "[ff0000]150[-]", which is red.
        int cost = shopItemTemplate.cost_num * int.Parse(TemplateUtil.ParseFieldTo2DList(shopItemTemplate.item_list)[0][1]);
        // isEnough is reset just above, so a cost type that matches none of these checks shows its
        // price in red.
        if (shopItemTemplate.cost_type == UserConst.GOLD)
        {
            isEnough = userModel.myUserInfo.gold >= cost;
        }
        if (shopItemTemplate.cost_type == UserConst.CRYSTAL)
        {
            isEnough = userModel.myUserInfo.crystal >= cost;
        }
        if (shopItemTemplate.cost_type == UserConst.PIRATE_GOLD)
        {
            isEnough = userModel.myUserInfo.pirateGold >= cost;
        }
        if (shopItemTemplate.cost_type == UserConst.DRAGON_GOLD)
        {
            isEnough = userModel.myUserInfo.dragonGold >= cost;
        }
        if (shopItemTemplate.cost_type == UserConst.HONOUR_MEDAL)
        {
            isEnough = userModel.myUserInfo.honourMedal >= cost;
        }
        // The bracket codes are NGUI colour tags: white when the player can afford the item, red
        // when they cannot. "[-]" ends the colour.
        labPrice.text = (isEnough ? "[ffffff]" : "[ff0000]") + cost + "[-]";

        goodsIcon.templateId = itemTemplate.template_id;

        // Shop type 5 scales the icon to 0.75 and uses a fixed frame sprite. Every other shop type
        // uses a full-size icon and a frame chosen by item quality.
        if (model.shopType == 5)
        {
            this.icon.transform.localScale = new Vector3(0.75f, 0.75f, 0);
            IconUtils.LoadIcon(color, "ShopViewAtlas", "panel_fuwenk");
        }
        else
        {
            this.icon.transform.localScale = new Vector3(1f, 1f, 0);
            IconUtils.LoadIcon(color, "CommonViewAtlas", ResConst.COMMON_NAME_DIC["color_" + itemTemplate.quality]);
        }

    }

    public goods_info goodsInfo
    {
        get { return _goodsInfo; }

        // Assigning the value redraws the cell at once, so the caller only has to set goodsInfo.
        set
        {
            _goodsInfo = value;
            UpdateShow();
        }
    }
}
