/*
 * Detail popup for the goods selected in the shop. It shows the item's name, description, owned
 * count and price, and offers a buy button. The selection comes from infoGoodsId and infoShopType
 * on the shop model, which the goods cell sets before opening the panel. UpdateShow refreshes the
 * panel when it is shown, after injection, and whenever the bag raises "bagGoodsUpdateList". It
 * also caches the affordability flag and cost type that OnBtnBuy later uses to choose between
 * sending a purchase and reacting to a shortfall in a specific currency.
 */
using System;
using System.Collections.Generic;
using pb;
using Interface.Base;
using UnityEngine;
using Object = UnityEngine.Object;

public class ShopInfoPanel : PopContainer
{
    private ShopModel model;
    private BagModel bagModel;
    private UserModel userModel;
    private ShakeModel shakeModel;
    private RuneModel runeModel;

    private UIButton btnClose;
    private UIButton btnBuy;

    private BagGoodsIcon2 goodsIcon;
    private UISprite icon;
    private UISprite color;
    private UILabel labName;
    private UILabel labNum;
    private UILabel labInfo;
    private UILabel labBuyNum;
    private UILabel labPrice;
    private UISprite costType;

    /// <summary>
    /// Both fields are written by UpdateShow and read by OnBtnBuy, so a click acts on the values
    /// from the most recent refresh.
    /// </summary>
    private bool isEnough;
    private int currCostType;

    void Awake()
    {
        btnClose = Find<UIButton>("btnClose");
        btnBuy = Find<UIButton>("btnBuy");

        goodsIcon = Find<BagGoodsIcon2>("goodsIcon");
        icon = Find<UISprite>("icon");
        color = Find<UISprite>("color");
        labName = Find<UILabel>("goodsName");
        labNum = Find<UILabel>("goodsNum");
        labInfo = Find<UILabel>("infoLab");
        labBuyNum = Find<UILabel>("buyNum");
        labPrice = Find<UILabel>("price");
        costType = Find<UISprite>("costType");

        // The handlers are wired in Awake, before any model is injected.
        UIEventListener.Get(btnClose.gameObject).onClick = OnClose;
        UIEventListener.Get(btnBuy.gameObject).onClick = OnBtnBuy;
    }

    void OnBtnBuy(GameObject go)
    {
        // When the player can afford the item, the request goes out through the shop model. The
        // reply arrives in ShopController.handleSocketMsg as code 15003.
        if (isEnough)
        {
            model.RequiredBuy(model.infoShopType, model.infoGoodsId);
        }
        else
        {
            // Each currency reacts in its own way. For gold and crystal, the alert is given a
            // callback that opens the shake panel or the pay view; the other currencies only show
            // a message. A cost type that matches none of these checks does nothing.
            if (currCostType == UserConst.GOLD)
            {
                AlertContainer.ShowAlert("[ff0000]金币不够了！[-]\n立即使用[25fb06]摇一摇[-]获得[25fb06]海量金币[-]？", () =>
                {
        
                    shakeModel.OpenMainPanel(true);
                });
            }
            if (currCostType == UserConst.CRYSTAL)
            {
                AlertContainer.ShowAlert("[ff5400]水晶不够了[-]，此时不充更待何时？", () =>
                {
                    PlatformSdkManager.OpenPayView(0);
                });
            }
            if (currCostType == UserConst.PIRATE_GOLD)
            {
                GameUITools.ShowMsg("噬魂币不足");
            }
            if (currCostType == UserConst.DRAGON_GOLD)
            {
                GameUITools.ShowMsg("龙魂币不足");
            }
            if (currCostType == UserConst.HONOUR_MEDAL)
            {
                GameUITools.ShowMsg("荣誉勋章不足");
            }
        }
    }

    protected override void ToShow()
    {
        // The flags are set before base.ToShow. The content is refreshed only if the panel ends up
        // visible.
        isShowCoverPanel = true;
        isShowTweenDown = true;
        base.ToShow();
        if (isShowing)
        {
            UpdateShow();
        }
    }

    public override void Start()
    {
        base.Start();
    }

    protected override void OnCoverPanel(GameObject go)
    {
        Show(false);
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
        get { return new int[] { (int)EnumModel.Id.bag, (int)EnumModel.Id.user, (int)EnumModel.Id.shake, (int)EnumModel.Id.rune }; }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        bagModel = modelsI[0] as BagModel;
        userModel = modelsI[1] as UserModel;
        shakeModel = modelsI[2] as ShakeModel;
        runeModel = modelsI[3] as RuneModel;
    
        // Listening for bag updates keeps the owned count current while the panel stays open.
        bagModel.AddEventListener("bagGoodsUpdateList", UpdateShow);
        UpdateShow();
    }

    void UpdateShow(IEvent obj = null)
    {
        // Returns until both the shop model and the bag model are injected.
        if (model == null || bagModel == null)
        {
            return;
        }

        // The template is looked up with the selection stored on the model, infoShopType. The
        // branches below that choose the owned-count source and the frame use the model's current
        // shopType instead.
        ShopItemTemplate shopItemTemplate = model.GetShopItemTemplate(model.infoGoodsId,model.infoShopType);
        int icon = int.Parse(TemplateUtil.ParseFieldTo2DList(shopItemTemplate.item_list)[0][0]);
        ItemTemplate itemTemplate = BagModel.GetItemTemplate(icon);

        labName.text = itemTemplate.name + string.Empty;
        labInfo.text = BagModel.GetItemDescribe(itemTemplate.template_id);
       
        labBuyNum.text = "购买" + TemplateUtil.ParseFieldTo2DList(shopItemTemplate.item_list)[0][1] + "件";
        costType.spriteName = ResConst.COMMON_NAME_DIC["cost_" + shopItemTemplate.cost_type];
        if (model.shopType == 5)
        {
            // For shop type 5, the owned count comes from the rune model: the code finds the first
            // rune template whose icon equals the item id. If no rune template matches, labNum
            // keeps its previous text.
            foreach (RuneTemplate key in runeModel.runeTemplateDict.Values)
            {
                if (key.icon == icon)
                {
                    labNum.text = "拥有 [00ff00]" + runeModel.GetRuneCount(key.rune_id) + "[-] 件";
                    break;
                }
            }
        }
        else
        {
           labNum.text = "拥有 [00ff00]" + bagModel.GetGoodsNum(icon) + "[-] 件";
        }


        isEnough = false;
        currCostType = shopItemTemplate.cost_type;
        // Example: cost_num 20 and quantity 5 give a cost of 100. If the player holds 80 crystal,
        // isEnough is false and a buy click shows the crystal alert.
        int cost = shopItemTemplate.cost_num * int.Parse(TemplateUtil.ParseFieldTo2DList(shopItemTemplate.item_list)[0][1]);
        if (currCostType == UserConst.GOLD)
        {
            isEnough = userModel.myUserInfo.gold >= cost;
        }
        if (currCostType == UserConst.CRYSTAL)
        {
            isEnough = userModel.myUserInfo.crystal >= cost;
        }
        if (currCostType == UserConst.PIRATE_GOLD)
        {
            isEnough = userModel.myUserInfo.pirateGold >= cost;
        }
        if (currCostType == UserConst.DRAGON_GOLD)
        {
            isEnough = userModel.myUserInfo.dragonGold >= cost;
        }
        if (currCostType == UserConst.HONOUR_MEDAL)
        {
            isEnough = userModel.myUserInfo.honourMedal >= cost;
        }
        labPrice.text = (isEnough ? "[ffffff]" : "[ff0000]") + cost + "[-]";


        goodsIcon.templateId = itemTemplate.template_id;

        // This is the same frame rule as in the goods cell: shop type 5 gets a smaller icon and a
        // fixed frame, other types get a frame chosen by quality.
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
}
