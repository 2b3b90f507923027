/*
 * One day cell in the sign-in calendar. good_id holds the day number; after model injection the
 * cell subscribes to SignModel events and draws itself in UpdateShow. UpdateShow reads the first
 * award entry of that day's SignItemTemplate and renders it as an item or a hero. A hero entry is
 * also copied into SignModel and announced with eventUpdateWeekHero. The checkmark and the
 * animated ring depend on SignedTime and Is_sign_today, and close events from the model stop the
 * ring.
 */
using System.Collections.Generic;
using UnityEngine;
using Interface.Base;

public class SignGoodsIcon : UIContainer {
    private SignModel model;
    private BagModel bagModel;
    private HeroModel heroModel;
    /// <summary>
    /// Day number of this cell; it serves as the template key and is compared with
    /// model.SignedTime.
    /// </summary>
    public int good_id;
    public int double_lv;
    public int is_double;
    public int itemId;
    public int num;
    public int Is_hero;
    public int starlv;
    public int qualitylv;
    public ItemTemplate itemTemplate;
    public HeroTemplate heroTemplate;
    private bool is_signed;

    private UILabel txt_title;
    private UISprite icon;
    private UISprite icon_quality;
    private UISprite icon_type;
    private UISprite checkmark;
    private UISprite vip_sprite;
    private UILabel txt_vip;
    private UIButton btn_item;
    private UILabel goodsNum;
    private GameObject goodNumGameObject;

    public UIEffectDisplay signRing;

    private pb.goods_info _goodsInfo;

    private void Awake() {
        Is_hero = 0;
        btn_item = Find<UIButton>("btn_item");
        icon_quality = Find<UISprite>("Icon_quality");
        icon_type = Find<UISprite>("type");
        icon = Find<UISprite>("Icon");
        checkmark = Find<UISprite>("checkmark");
        vip_sprite = Find<UISprite>("Vip_sprite");
        txt_vip = Find<UILabel>("Vip_txt");
        txt_title = Find<UILabel>("txt_title");

        goodNumGameObject = Find("goods");
        goodsNum = Find<UILabel>("goodsNum");
        signRing = Find<UIEffectDisplay>("ringSign");

        // Starts with an empty template so heroTemplate is not null before a hero award is drawn.
        heroTemplate = new HeroTemplate();
    }

    public override void Start() {
        base.Start();
    }

    public override int ModelId {
        get { return (int)EnumModel.Id.sign; }
    }

    public override void InjectModel(IModel modelI) {
        model = modelI as SignModel;
    }

    public override int[] OtherModelId {
        get { return new int[] {(int)EnumModel.Id.bag,(int)EnumModel.Id.hero }; }
    }

    /// <summary>
    /// Positions follow OtherModelId: bag, hero.
    /// </summary>
    public override void InjectOtherModels(List<IModel> modelsI) {
        bagModel = modelsI[0] as BagModel;
        heroModel = modelsI[1] as HeroModel;
        model.AddEventListener("eventCloseMainPanel", onCloseIcon);
        model.AddEventListener("eventCloseRing", onCloseIcon);
        model.AddEventListener(SignModel.UPDATE_SIGN_GOODS_ICON, UpdateShow);
        UpdateShow();
    }

    public override void Dispose() {
        base.Dispose();
        if (model != null) {
            model.RemoveEventListener(SignModel.UPDATE_SIGN_GOODS_ICON, UpdateShow);
        }
    }

    public void UpdateShow(IEvent obj = null) {
        // Both models are needed; the call does nothing until injection is done.
        if (model == null || bagModel == null) {
            return;
        }
        SignItemTemplate item = model.GetItemTemplate(good_id);

        // Only the first award entry is used. Its fields are id, count or quality, star level and
        // hero flag, so it needs at least four fields.
        List<string[]> tmp1 = TemplateUtil.ParseFieldTo2DList(item.award_item);
        itemId = int.Parse(tmp1[0][0]);
        int awardNum = int.Parse(tmp1[0][1]);
        Is_hero = int.Parse(tmp1[0][3]);
        if (Is_hero == 0) {
            itemTemplate = BagModel.GetItemTemplate(itemId);
            IconUtils.LoadItemIcon(icon, icon_quality, icon_type, itemId);
            // An entry with count 5 shows the label "5"; a count of 1 shows no label.
            if (awardNum > 1) {
                goodsNum.text = awardNum + string.Empty;
                goodNumGameObject.SetActive(true);
            } else {
                goodNumGameObject.SetActive(false);
            }
        } else {
            int itemQuality;
            // For heroes, field 1 is the quality, which picks the quality_rect_ frame sprite.
            itemQuality = int.Parse(tmp1[0][1]);
            starlv = int.Parse(tmp1[0][2]);
            heroTemplate = heroModel.GetHeroTemplate(itemId, starlv);
            IconUtils.LoadIcon(icon, "Icon_HeroHead", heroTemplate.icon + string.Empty);
            icon_quality.spriteName = ResConst.COMMON_NAME_DIC["quality_rect_" + itemQuality];
            icon_type.gameObject.SetActive(false);
            // Hero data is copied into the shared model; if several cells hold heroes, the last
            // one drawn wins.
            model.MontHeroTemplate = heroTemplate;
            model.MonthHeroSignTime = good_id;
            model.HeroQualityLv = itemQuality;
            model.StarLv = starlv;
            model.DispatchEvent(new CustomEvent("eventUpdateWeekHero", null));
            goodNumGameObject.SetActive(false);
        }
        btn_item.gameObject.SetActive(true);


        double_lv = item.double_lv;
        is_double = item.is_double;
        num = bagModel.GetGoodsNum(itemId);
        // is_double 1 shows the VIP badge with the required level, for example V3 when double_lv
        // is 3.
        if (item.is_double == 1) {
            vip_sprite.gameObject.SetActive(true);
            txt_vip.gameObject.SetActive(true);
            txt_vip.text = "[ff5400]V" + item.double_lv + "[-]";
        } else {
            vip_sprite.gameObject.SetActive(false);
            txt_vip.gameObject.SetActive(false);
        }

        // Days up to SignedTime are already signed: with SignedTime 4, cells 1 to 4 get the
        // checkmark.
        if (good_id <= model.SignedTime) {
            checkmark.gameObject.SetActive(true);
        }
        // The ring marks only the next day to claim, and only while today is unsigned: SignedTime
        // 4 with Is_sign_today 0 rings cell 5.
        if (model.Is_sign_today == 0 && good_id == model.SignedTime + 1) {
            showRing(true);
        } else {
            showRing(false);
        }
    }

    public pb.goods_info goodsInfo {
        get { return _goodsInfo; }
        set {
            _goodsInfo = value;
        }
    }

    public void showRing(bool show) {
        // Returns quietly when the cell has no ringSign child.
        if (signRing == null || signRing.gameObject == null) {
            return;
        }

        if (show) {
            signRing.gameObject.SetActive(show);
            // Sizes the render target to 120 by 120 before the effect plays.
            signRing.targetTexture.width = 120;
            signRing.targetTexture.height = 120;
            signRing.PlayEffect(16012, new Vector3(0, 0, 0.9f), null);
        } else {
            signRing.DestroyEffect();
        }
    }
    private void onCloseIcon(IEvent e) {
        showRing(false);
    }
}
