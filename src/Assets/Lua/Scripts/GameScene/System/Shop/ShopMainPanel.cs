/*
 * Full-screen shop popup that draws one shop, chosen by ShopModel.shopType, from server data
 * cached in model.shopInfoDic. Once InjectOtherModels has received the extra models, the panel
 * draws itself and shows a 3D character on modelTexture. It redraws through UpdateShow whenever
 * the model raises UPDATE_SHOP_INFO. UpdateShow copies the refresh count and refresh time into
 * fields that Update checks every frame; when server time reaches refreshTime, Update asks for new
 * shop data, and that data comes back through UpdateShow. The refresh button and the talk bubble
 * are separate click paths that read model and user data.
 */
using UnityEngine;
using Interface.Base;
using System.Collections.Generic;

public class ShopMainPanel : PopContainer {
    private ShopModel model;
    private SystemModel systemModel;
    private HeroModel heroModel;
    private UserModel userModel;
    private ShakeModel shakeModel;
    private RuneModel runeModel;

    private UIButton btnClose;
    private PirateBattleTopPanel topPanel;
    private UIContainer topPanel2;
    private UISprite spType;
    private GameObject refresh;
    private UILabel labRefreshText;
    private UILabel labRefresh;
    private UIButton btnRefresh;
    private ShopGoodsItem goodsItemTem;
    private UIScrollView scrollView;
    private UIGrid uiGrid;
    private UITexture modelTexture;
    private GameObject talkGameObject;
    private UILabel talkLabel;
    private UISprite talkSprite;

    /// <summary>
    /// Turns on the automatic refresh check in Update. UpdateShow sets it when shop data arrives,
    /// and Update clears it once a request has been sent, so only one request goes out per refresh
    /// time.
    /// </summary>
    private System.Boolean isRefresh = false;  //自动刷新
    /// <summary>
    /// Server time of the next scheduled refresh, copied from proto.refresh_time; 0 means no
    /// refresh is scheduled, and Update skips the check.
    /// </summary>
    private int refreshTime = 0;               //刷新时间
    /// <summary>
    /// Number of refreshes already used, copied from proto.refresh_cnt; the next paid refresh is
    /// looked up as refreshTimes + 1.
    /// </summary>
    private int refreshTimes = 0;              //刷新次数
    /// <summary>
    /// True while the talk bubble is visible; it blocks further clicks until HideLeftTime runs.
    /// </summary>
    private System.Boolean IsTalking = false;

    private void Awake() {
        btnClose = Find<UIButton>("btnClose");
        topPanel = Find<PirateBattleTopPanel>("topPanel");
        topPanel2 = Find<UIContainer>("topPanel2");
        spType = Find<UISprite>("spType");
        refresh = Find("refresh");
        labRefreshText = Find<UILabel>("labRefreshText");
        labRefresh = Find<UILabel>("labRefresh");
        btnRefresh = Find<UIButton>("btnRefresh");
        goodsItemTem = Find<ShopGoodsItem>("goodsItem");
        scrollView = Find<UIScrollView>("Scroll View");
        uiGrid = Find<UIGrid>("Scroll View/Grid");

        UIEventListener.Get(btnClose.gameObject).onClick = OnClose;
        UIEventListener.Get(btnRefresh.gameObject).onClick = OnBtnRefresh;
        modelTexture = Find<UITexture>("model");
        UIEventListener.Get(modelTexture.gameObject).onClick = OnClickTalk;
        talkGameObject = Find("talkobject");
        talkLabel = GameUITools.FindChild<UILabel>(talkGameObject, "talking");
        talkSprite = GameUITools.FindChild<UISprite>(talkGameObject, "talkingquality");
    }

    protected override void OnClose(GameObject go = null) {
        // Leaving the rune shop reopens the rune panel before the base close runs.
        if (model.shopType == ShopModel.TYPE_RUNE_SHOP) {
            runeModel.OpenRunePanel();
        }
        base.OnClose(go);
    }

    private void OnBtnRefresh(GameObject go) {
        // Templates are keyed by shop type and the ordinal of the next refresh. With 2 refreshes
        // used this asks for refresh 3; null means no further paid refresh exists.
        ShopRefreshTemplate shopRefreshTemplate = model.GetShopRefreshTemplate(model.shopType, refreshTimes + 1);
        if (shopRefreshTemplate == null) {
            GameUITools.ShowMsg("刷新次数达到上限");
            return;
        }
        Dictionary<int, string> costTypeDic = new Dictionary<int, string>();
        costTypeDic[UserConst.GOLD] = "金币";
        costTypeDic[UserConst.CRYSTAL] = "水晶";
        costTypeDic[UserConst.PIRATE_GOLD] = "噬魂币";
        costTypeDic[UserConst.DRAGON_GOLD] = "龙魂币";
        costTypeDic[UserConst.HONOUR_MEDAL] = "荣誉勋章";
        // cost_type must be one of the five keys above, otherwise the indexer throws
        // KeyNotFoundException.
        string costTypeStr = costTypeDic[shopRefreshTemplate.cost_type];
        int cost = shopRefreshTemplate.cost_num;
        int currCostType = shopRefreshTemplate.cost_type;
        string msg = "是否花费[ff5400]" + cost + costTypeStr + "[-][25fb06]刷新商店[-]？（今日已刷新[ff5400]" + refreshTimes + "[-]次）";
        // The balance is checked only when the player confirms, against the current values in
        // userModel.myUserInfo.
        AlertContainer.ShowAlert(msg,
            delegate() {
                bool isEnough = false;
                if (currCostType == UserConst.GOLD) {
                    isEnough = userModel.myUserInfo.gold >= cost;
                }
                if (currCostType == UserConst.CRYSTAL) {
                    isEnough = userModel.myUserInfo.crystal >= cost;
                }
                if (currCostType == UserConst.PIRATE_GOLD) {
                    isEnough = userModel.myUserInfo.pirateGold >= cost;
                }
                if (currCostType == UserConst.DRAGON_GOLD) {
                    isEnough = userModel.myUserInfo.dragonGold >= cost;
                }
                if (currCostType == UserConst.HONOUR_MEDAL) {
                    isEnough = userModel.myUserInfo.honourMedal >= cost;
                }
                // Example: a cost of 50 gold with 40 gold on hand leaves isEnough false, which
                // leads to the gold prompt below.
                if (isEnough) {
                    // The panel does not change refreshTimes itself; the value is reloaded from
                    // proto.refresh_cnt the next time UpdateShow runs.
                    model.RequiredRefresh(model.shopType);
                } else {
                    // Gold and crystal shortfalls offer a follow-up screen (the shake panel or the
                    // pay view); the other currencies only show a message.
                    if (currCostType == UserConst.GOLD) {
                        AlertContainer.ShowAlert("[ff0000]金币不够了！[-]\n立即使用[25fb06]摇一摇[-]获得[25fb06]海量金币[-]？",
                            delegate() { //金币不够，跳转
                                shakeModel.OpenMainPanel(true);
                            }, null, true);
                    }
                    if (currCostType == UserConst.CRYSTAL) {
                        AlertContainer.ShowAlert("[ff5400]水晶不够了[-]，此时不充更待何时？",
                            delegate() { //水晶不够，跳转
                                PlatformSdkManager.OpenPayView(0);
                            }, null, true);
                    }
                    if (currCostType == UserConst.PIRATE_GOLD) {
                        GameUITools.ShowMsg("噬魂币不足");
                    }
                    if (currCostType == UserConst.DRAGON_GOLD) {
                        GameUITools.ShowMsg("龙魂币不足");
                    }
                    if (currCostType == UserConst.HONOUR_MEDAL) {
                        GameUITools.ShowMsg("荣誉勋章不足");
                    }
                }
            }, null, true);
    }

    //瞎扯点什么
    private void OnClickTalk(GameObject go) {
        if (IsTalking == false) {
            talkGameObject.SetActive(true);
            IsTalking = true;
            ShopTemplate shopTemplate = model.GetShopTemplate(model.shopType);
            string[] talkStrArr = TemplateUtil.ParseFieldToArray(shopTemplate.talking);
            int arrLenth = talkStrArr.Length;
            // Random.Range with int arguments excludes the upper bound, so i runs from 0 to
            // arrLenth - 1.
            int i = Random.Range(0, arrLenth);
            talkLabel.text = talkStrArr[i];
            // The bubble grows with the text, with 40 pixels of padding.
            talkSprite.width = talkLabel.width + 40;
            // Hides the bubble again after 3 seconds through HideLeftTime.
            TimerUtils.ins.AddTask(3.0f, HideLeftTime, 1);
        }
    }

    private void HideLeftTime()
    {
        IsTalking = false;
        talkGameObject.SetActive(false);
    }

    protected override void ToShow() {
        isShowCoverPanel = true;
        base.ToShow();
        // Clears talk state left over from an earlier display so the bubble starts hidden.
        IsTalking = false;
        if (talkGameObject != null)
        {
            talkGameObject.SetActive(false);
        }
        // Passes the base class's isShowing state, so the character is built or destroyed to
        // match.
        ShowModel(isShowing);
    }

    public override void Start() {
        base.Start();
    }

    public override int ModelId {
        get { return (int)EnumModel.Id.shop; }
    }

    public override void InjectModel(IModel modelI) {
        model = modelI as ShopModel;
    }

    public override int[] OtherModelId {
        // The order matters: InjectOtherModels reads the list by position in this same order.
        get { return new int[] { (int)EnumModel.Id.system, (int)EnumModel.Id.hero, (int)EnumModel.Id.user, (int)EnumModel.Id.shake, (int)EnumModel.Id.rune }; }
    }

    public override void InjectOtherModels(List<IModel> modelsI) {
        systemModel = modelsI[0] as SystemModel;
        heroModel = modelsI[1] as HeroModel;
        userModel = modelsI[2] as UserModel;
        shakeModel = modelsI[3] as ShakeModel;
        runeModel = modelsI[4] as RuneModel;

        // Draws once with the current data, then again on every UPDATE_SHOP_INFO. ShowModel comes
        // after heroModel is set because it returns early without it.
        UpdateShow();
        model.AddEventListener(ShopModel.UPDATE_SHOP_INFO, UpdateShow);
        ShowModel(true);
    }

    private void UpdateShow(IEvent obj = null) {
        if (model == null && userModel == null) {
            return;
        }
        // Shop types start at 1, so type 1 picks the first sprite name and type 5 the last; a type
        // outside 1 to 5 throws IndexOutOfRangeException.
        spType.spriteName = new string[] { "word-heishi", "word-dijingshangren", "word-gonghuishangdian", "word-haidaomibao", "word-fuwensd" }[model.shopType - 1] + string.Empty;
        spType.MakePixelPerfect();
        refresh.SetActive(model.shopType != ShopModel.TYPE_RUNE_SHOP);
        // Types 1 and 2 use topPanel; every other type shows topPanel2, which displays one
        // currency balance chosen by shop type.
        if (model.shopType != 2 && model.shopType != 1) {
            topPanel.gameObject.SetActive(false);
            topPanel2.gameObject.SetActive(true);
            int costType = 0;
            if (model.shopType == ShopModel.TYPE_LEAGUE) {
                costType = UserConst.DRAGON_GOLD;
            }
            if (model.shopType == ShopModel.TYPE_MYSTERY) {
                costType = UserConst.PIRATE_GOLD;
            }
            if (model.shopType == ShopModel.TYPE_RUNE_SHOP) {
                costType = UserConst.HONOUR_MEDAL;
            }
            long costValue = 0L;
            if (costType == UserConst.DRAGON_GOLD) {
                costValue = userModel.myUserInfo.dragonGold;
            }
            if (costType == UserConst.PIRATE_GOLD) {
                costValue = userModel.myUserInfo.pirateGold;
            }
            if (costType == UserConst.HONOUR_MEDAL) {
                costValue = userModel.myUserInfo.honourMedal;
            }
            UISprite spCostType = topPanel2.Find<UISprite>("costType");
            spCostType.spriteName = ResConst.COMMON_NAME_DIC["cost_" + costType];
            UILabel labCost = topPanel2.Find<UILabel>("Label");
            labCost.text = costValue + string.Empty;
        } else {
            topPanel.gameObject.SetActive(true);
            topPanel2.gameObject.SetActive(false);
        }
        // Without cached data for this shop, the header is drawn but the goods list and the
        // refresh fields keep their previous values.
        if (!model.shopInfoDic.ContainsKey(model.shopType)) {
            return;
        }
        pb.sc_15001 proto = model.shopInfoDic[model.shopType];
        // Type 2 shows a countdown that Update rewrites every frame, so labRefresh is not set
        // here; other types show the absolute refresh time.
        if (model.shopType == 2) {
            labRefreshText.text = "地精商人离开时间";
        } else {
            //刷新倒计时
            labRefreshText.text = "下次自动刷新时间";
            labRefresh.text = TimeUtils.GetToday(proto.refresh_time) + string.Empty;
        }
        refreshTimes = proto.refresh_cnt;
        // Turns the automatic refresh check in Update back on for the new refresh time.
        isRefresh = true;
        refreshTime = proto.refresh_time;
        // Sorts the cached list in place, so model.shopInfoDic also ends up in goods_id order.
        proto.goods_info.Sort(OnSortGoodsInfo);
        // Old items are removed before new ones are cloned from the goodsItem template; the grid
        // then lays them out.
        GameUITools.ClearChild(uiGrid.gameObject);
        foreach (pb.goods_info g in proto.goods_info) {
            ShopGoodsItem shopGoodsItem = GameUITools.AddNewChild<ShopGoodsItem>(uiGrid.gameObject, goodsItemTem.gameObject);
            shopGoodsItem.shopType = model.shopType;
            shopGoodsItem.goodsInfo = g;
        }
        uiGrid.Reposition();
    }

    /// <summary>
    /// Sorts ascending by goods_id: for x=7 and y=3 it returns 1, which places x after y.
    /// </summary>
    private int OnSortGoodsInfo(pb.goods_info x, pb.goods_info y) {
        if (y.goods_id < x.goods_id) {
            return 1;
        } else if (y.goods_id > x.goods_id) {
            return -1;
        } else {
            return 0;
        }
    }

    private void ShowModel(bool isShow) {
        if (isShow) {
            if (heroModel == null) {
                return;
            }
            // The shop template names a hero, whose show_arg field supplies the placement for the
            // display.
            int modelId = model.GetShopTemplate(model.shopType).model;
            HeroTemplate heroTemplate = heroModel.GetHeroTemplate(modelId);
            string[,] objPosition = TemplateUtil.ParseFieldTo2DArray(heroTemplate.show_arg);
            // Row 0 supplies the x and y values, with y lowered by 1.2 and z fixed at 2.8; for row
            // 0 values 0 and 1.5 the vector is (0, 0.3, 2.8). Row 1 supplies the three rotation
            // angles.
            Vector3 vScale = new Vector3(float.Parse(objPosition[0, 0]), float.Parse(objPosition[0, 1]) - 1.2F, 2.8000002f); // 坐标&&大小
            Vector3 vRotation = new Vector3(float.Parse(objPosition[1, 0]), float.Parse(objPosition[1, 1]), float.Parse(objPosition[1, 2])); // 角度
            Battle.Singleton<UIModelDisplay>.inst.Show(modelTexture, heroTemplate.model, vScale, vRotation, "CommonState.idle", null, false);
        } else {
            // Hiding releases the displayed character from modelTexture.
            Battle.Singleton<UIModelDisplay>.inst.Destroy(modelTexture, null);
        }
    }

    void Update() {
        // Type 2 countdown: the remaining time is refresh_time minus the current server time,
        // formatted anew every frame.
        if (model.shopType == 2 && systemModel != null) {
            if (model.shopInfoDic.ContainsKey(model.shopType)) {
                pb.sc_15001 proto = model.shopInfoDic[model.shopType];
                labRefresh.text = TimeUtils.Time2Str(proto.refresh_time - systemModel.serverTime) + string.Empty;
            }
        }

        if (isRefresh) {
            if (refreshTime == 0) {
                return; 
            }
            // Type 2 and the rune shop are never refreshed automatically here.
            if (model.shopType == 2 || model.shopType == ShopModel.TYPE_RUNE_SHOP) {
                return;
            }
            if (systemModel.serverTime >= refreshTime) {
                // Cleared first so the request goes out only once; UpdateShow sets it again when
                // the new data arrives.
                isRefresh = false;
                systemModel.RequestServerTime();
                model.RequiredShopInfo(model.shopType);
            }
        }
    }

    protected override bool fullScreen {
        get {
            return true;
        }
    }

    public override void Dispose() {
        // Removes the cloned goods items before the base dispose runs.
        if (uiGrid != null) {
            GameUITools.ClearChild(uiGrid.gameObject);
        }
        base.Dispose();
    }
}
