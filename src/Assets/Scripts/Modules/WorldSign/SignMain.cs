/*
 * Main monthly sign-in board. It lists one SignGoodsIcon per configured day, shows the month, the
 * signed-in count and the monthly hero, and turns clicks into sign-in, double-reward or detail
 * requests. The panel reaches the rest of the module only through SignModel. It redraws on the
 * model's "updateMainPanel" and "eventUpdateWeekHero" events, and dispatches "openGoodsInfo",
 * "openHeroInfo", "closeInfoPanel" and close events for the other panels. clickTime toggles
 * between 0 and 1 to track whether a detail card is open, so the next click on a slot, the monthly
 * hero or the background closes it. It also implements IGuideView, so the guide system can find
 * its widgets and is told when the panel redraws or closes.
 */
using Interface.Base;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class SignMain : PopContainer, IGuideView
{

    UILabel txt_title;

    UILabel txtsignTime;

    UILabel txtTitle;

    UILabel monthLabel;//月签到英雄名字

    UILabel monthHeroLabel;//月签到几次可领取

    UISprite Item_mengbu;

    UISprite Item_bg;

    UISprite monthHeroIcon;//月签到英雄icon

    UISprite reward_bg;  
    UIButton btnHelp;
    UIButton btnClose;


    UIGrid rewardgrid;

    GameObject bg;

    SignModel signModel;

    SystemModel systemModel;

    UserModel userModel;

    GuideModel guideModel;

    private bool isInit = false;

    /// <summary>
    /// Number of configured sign-in day templates, read once in Init.
    /// </summary>
    int count;

    /// <summary>
    /// Compared with the model's MonthHeroSignTime before the monthly hero label is rewritten. It
    /// is never assigned in this class, so it stays 0 and the label is rewritten whenever the model
    /// value is non-zero.
    /// </summary>
    int monthHeroSignTime;

    GameObject MonthHero;

    SignGoodsIcon signGoods;
    /// <summary>
    /// One GoodsInfo and one item_info are shared by every goods click. Each SignItem built in
    /// OnClickBtn points at these same objects, so a later click overwrites the data of an earlier
    /// one.
    /// </summary>
    GoodsInfo goods;
    pb.item_info itemInfo;

    HeroInfo heroInfo1;

    /// <summary>
    /// 0 means no detail card is open from this panel; 1 means one is open and the next click
    /// should close it.
    /// </summary>
    int clickTime;

    /// <summary>
    /// Set to 1 when a slot click starts a sign-in, a double reward or a VIP tip instead of a card.
    /// The next slot click resets both flags to 0 first, so that click is handled as a fresh open
    /// rather than as a close.
    /// </summary>
    public int InVip = 0;

    void Awake()
    {
        this.txt_title = this.Find<UILabel>("txt_title");
        this.txtsignTime = this.Find<UILabel>("txt_signTime");
        // Template object that UpdateShow clones once for every day slot.
        this.signGoods = this.Find<SignGoodsIcon>("reward_item");
        this.rewardgrid = this.Find<UIGrid>("gridall");
        this.reward_bg = this.Find<UISprite>("bg_reward");
        this.bg = Find("Bg");
        this.goods = new GoodsInfo();
        this.itemInfo = new pb.item_info();
        this.monthHeroIcon = this.Find<UISprite>("weekHeroIcon");
        this.monthLabel = this.Find<UILabel>("HeroName");
        this.monthHeroLabel = this.Find<UILabel>("txt_weekHero");
        this.MonthHero = Find("weekHero");
        this.InVip = 0;
        // Registered in Awake so the guide manager can reach this panel as "SignMain" even before
        // it is first shown.
        RegisterGuidePanel();
    }

    /// <summary>
    /// First-show setup, called from ToShow. It needs signModel to be injected already, since it
    /// reads the day template count and requests the sign-in state.
    /// </summary>
    void Init()
    {
        if (isInit) return;

        isInit = true;

        base.Start();

        btnHelp = this.Find<UIButton>("btn_help");
        btnClose = this.Find<UIButton>("btn_close");


        count = signModel.signItemTemplateDic.Count;

        clickTime = 0;

        // Asks the model for the sign-in state. The grid itself is drawn by UpdateShow, which is
        // subscribed to the model's "updateMainPanel" event.
        signModel.RequiredSignInfo();

        if (signModel.MontHeroTemplate != null)
        {
            IconUtils.LoadIcon(monthHeroIcon, "Icon_HeroHead", signModel.MontHeroTemplate.icon + string.Empty);
            monthLabel.text = signModel.MontHeroTemplate.name;
        }

        UIEventListener.Get(bg).onClick = OnClickBg;

        EventDelegate.Add(btnHelp.onClick, OnClick);
        EventDelegate.Add(btnClose.onClick, Onclose);
        UIEventListener.Get(MonthHero).onClick = OnClickWeekHero;
    }

    protected override void ToShow()
    {
        // Set before base.ToShow so the base logic applies a cover panel.
        isShowCoverPanel = true;

        base.ToShow();

        if (isShowing)
        {
            Init();
        }
        else
        {
            // Hiding tells the model that the main panel closed.
            signModel.DispatchEvent(new CustomEvent("eventCloseMainPanel"));
        }
    }

    void OnClick()
    {
        switch (UIButton.current.name)
        {
        case "btn_help":
            signModel.OpenHelpPanel();
            break;
        }
    }
    /// <summary>
    /// 打开英雄详情
    /// </summary>
    void OnClickWeekHero(GameObject go)
    {
        // The monthly hero toggles: the first click opens its hero card, and the next click closes
        // whatever card is open.
        if (clickTime == 1)
        {

            signModel.DispatchEvent(new CustomEvent("closeInfoPanel"));
            this.clickTime = 0;
        }
        else
        {

            this.clickTime = 1;
            // Builds the card from the model's monthly hero template, using the model's quality
            // and star levels. goods_id carries the sign-in count needed to earn the hero.
            heroInfo1 = new HeroInfo(signModel.MontHeroTemplate.template_id, signModel.MontHeroTemplate, 0);
            heroInfo1.qualityLv = signModel.HeroQualityLv;
            heroInfo1.starLv = signModel.StarLv;
            SignItem hero = new SignItem();
            hero.hero = heroInfo1;
            hero.goods_id = signModel.MonthHeroSignTime;
            openHeroInfo(hero);
        }
    }
    /// <summary>
    /// A background click only closes an open card; with no card open it does nothing.
    /// </summary>
    void OnClickBg(GameObject go)
    {
        if (this.clickTime == 1)
        {
            signModel.DispatchEvent(new CustomEvent("closeInfoPanel"));
            this.clickTime = 0;
        }
    }
    /// <summary>
    /// 打开信息卡或物品详情
    /// </summary>
    void OnClickBtn(GameObject go)
    {
        SignGoodsIcon signGoodsIcon = go.GetComponent<SignGoodsIcon>();
        if (InVip == 1)
        {
            this.clickTime = 0;
            this.InVip = 0;
        }
        // With no card open, the click is handled by slot type. With a card open (clickTime 1),
        // any slot click only closes it.
        if (clickTime == 0)
        {
            
            if (signGoodsIcon.Is_hero == 0)
            {
                goods.itemTemplate = signGoodsIcon.itemTemplate;
                itemInfo.amount = signGoodsIcon.num;
                goods.itemInfo = itemInfo;
                SignItem tempgoods = new SignItem();
                tempgoods.goods = goods;
                tempgoods.goods_id = signGoodsIcon.good_id;

                // Not yet signed today: the next day's slot (SignedTime + 1) claims its reward
                // through the reward panel, and any other slot opens its card. For example, with
                // SignedTime 4, slot 5 signs in and slot 3 shows details.
                if (signModel.Is_sign_today == 0)
                {
                    if (signGoodsIcon.good_id == signModel.SignedTime + 1)
                    {
                        if (signModel.Is_sign_today == 0)
                        {
                            this.InVip = 1;
                            OnReward(signGoodsIcon.itemId);
                            
                        }
                        
                    }
                    else
                    {
                        openGoodsInfo(tempgoods);
                    }
                }
                else
                {
                    // Already signed today: only today's slot (SignedTime) can offer the double
                    // reward, and only while item_vip_get is false. A double slot claims it when
                    // vipLevel reaches double_lv, otherwise the VIP tip opens. A non-double slot
                    // opens the tip when vipLevel is below double_lv, otherwise its card. Every
                    // other slot opens its card.
                    if (signGoodsIcon.good_id == signModel.SignedTime)
                    {
                        if (signModel.Is_sign_today == 1)
                        {
                            if (!signModel.item_vip_get)
                            {
                                if (signGoodsIcon.is_double == 1)
                                {
                                    if (userModel.myUserInfo.vipLevel >= signGoodsIcon.double_lv)
                                    {
                                        this.InVip = 1;
                                        GetSecondReward(signGoodsIcon.itemId);
                                       
                                    }
                                    else
                                    {
                                        this.InVip = 1;
                                        signModel.OpenSignTip(signGoodsIcon.double_lv);
                                    }
                                }
                                else
                                {
                                    if (userModel.myUserInfo.vipLevel < signGoodsIcon.double_lv)
                                    {
                                        this.InVip = 1;
                                        signModel.OpenSignTip(signGoodsIcon.double_lv);
                                    }
                                    else
                                    {
                                        openGoodsInfo(tempgoods);
                                    }
                                }
                            }
                            else
                            {
                                openGoodsInfo(tempgoods);
                            }

                        }
                    }
                    else
                    {
                        openGoodsInfo(tempgoods);
                    }
                }
            }
            else if (signGoodsIcon.Is_hero == 1)
            {
                // Hero slots take their star and quality levels from the model, not from the slot.
                HeroInfo info = new HeroInfo(signGoodsIcon.heroTemplate.template_id, signGoodsIcon.heroTemplate, 0);
                info.starLv = signModel.StarLv;
                info.qualityLv = signModel.HeroQualityLv;
                SignItem hero = new SignItem();
                hero.hero = info;
                hero.goods_id = signGoodsIcon.good_id;

                // Before today's sign-in, the next day's hero slot requests the hero from the
                // model. Any other case opens the hero card.
                if (signModel.Is_sign_today == 0)
                {
                    if (signGoodsIcon.good_id == signModel.SignedTime + 1)
                    {
                        this.InVip = 1;
                        signModel.RequireHeroAdd(info);
                    }
                    else
                    {
                        openHeroInfo(hero);
                    }
                }
                else
                {
                    openHeroInfo(hero);
                }

            }
            // Every branch counts as an open, so clickTime becomes 1 even when a sign-in or tip
            // was started instead of a card. InVip lets the next click undo that.
            this.clickTime++;
            
        }
        else if (this.clickTime == 1)
        {
            clickTime = 0;
            signModel.DispatchEvent(new CustomEvent("closeInfoPanel"));
        }

    }

    /// <summary>
    /// 领取双倍奖励
    /// </summary>
    void GetSecondReward(int itemid)
    {
        // The item id travels as event data for whichever listener grants the double reward.
        signModel.DispatchEvent(new CustomEvent("eventSecondSign", itemid));
    }

    void OnReward(int goodId)//打开领奖界面
    {
        signModel.OpenRewardPanel(goodId);
    }
    /// <summary>
    /// Both listeners added here are removed in Dispose.
    /// </summary>
    public override void InjectModel(IModel modelI)
    {
        signModel = modelI as SignModel;
        signModel.AddEventListener("updateMainPanel", UpdateShow);
        signModel.AddEventListener("eventUpdateWeekHero", UpadateWeekHero);
    }

    public override int ModelId
    {
        get
        {
            return (int)EnumModel.Id.sign;
        }
    }

    public override int[] OtherModelId
    {
        get
        {
            // Order matters: InjectOtherModels reads index 0 as the user model and index 1 as the
            // guide model.
            return new int[] {
				(int)EnumModel.Id.user,
                (int)EnumModel.Id.guide
			};
        }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        userModel = modelsI[0] as UserModel;
        guideModel = modelsI[1] as GuideModel;
    }


    /// <summary>
    /// Rebuilds the whole grid. It clears the old slots, then clones the template for each day from
    /// 1 to 31 that has a template, so days without one leave no gap. Each slot gets good_id set to
    /// its day and OnClickBtn as its click handler.
    /// </summary>
    public void UpdateShow(IEvent obj = null)
    {
        if (signModel == null) return;

        GameUITools.ClearChild(rewardgrid.gameObject);

        this.txt_title.text = this.signModel.Month + "月签到奖励";

        this.txtsignTime.text = "[e8b864]本月已累计签到[-]" + "[ff5400]" +
            this.signModel.SignedTime + "[-]" + "[e8b864]次[-]";

        for (int i = 1; i <= 31; i++)
        {
            if (this.signModel.GetItemTemplate(i) == null)
                continue;

            SignGoodsIcon goods = GameUITools.AddNewChild<SignGoodsIcon>(this.rewardgrid.gameObject, signGoods.gameObject);
            goods.good_id = i;
            goods.UpdateShow(null);
            UIEventListener.Get(goods.gameObject).onClick = OnClickBtn;
        }

        this.rewardgrid.Reposition();

        if (signModel.MontHeroTemplate != null)
        {
            IconUtils.LoadIcon(monthHeroIcon, "Icon_HeroHead", signModel.MontHeroTemplate.icon + string.Empty);
            monthLabel.text = signModel.MontHeroTemplate.name;
        }

        // Same monthly hero refresh as UpadateWeekHero. It runs again here because every grid
        // redraw also refreshes the header.
        if (this.monthHeroSignTime != signModel.MonthHeroSignTime)
        {
            this.monthHeroLabel.text = "[e8b864]累计签到[-]" + "[ff5400]" +
            this.signModel.MonthHeroSignTime + "[-]" + "[e8b864]次即可获得！[-]";
        }

        Show(true);

        // Asks the guide system to recheck this panel 0.3 seconds after each redraw.
        TimerUtils.ins.AddTask(0.3f, CheckGuideState);       
    }

    private void openGoodsInfo(SignItem goodsInfo)//打开详情
    {
        signModel.DispatchEvent(new CustomEvent("openGoodsInfo", goodsInfo));
    }
    private void openHeroInfo(SignItem hero)
    {
        signModel.DispatchEvent(new CustomEvent("openHeroInfo", hero));
    }
    /// <summary>
    /// Closes any detail card and announces the main panel's closing before the guide check and the
    /// base close.
    /// </summary>
    void Onclose()
    {
        signModel.DispatchEvent(new CustomEvent("closeGoodsInfo"));
        signModel.DispatchEvent(new CustomEvent("eventCloseMainPanel"));

        CheckGuideOnClose();

        base.OnClose(null);
    }

    IEnumerator DelayCheckGuideState(float delay)
    {
        yield return new WaitForSeconds(delay);
        CheckGuideState();
    }

    #region InjectGuide

    /// <summary>
    /// "FirstItem" resolves to the first grid slot whose signRing is active in the hierarchy, or
    /// null if none is. That slot is given a 111×111 UIWidget if it lacks one. Any other key is
    /// looked up by name with Find.
    /// </summary>
    public GameObject GetElement(string key)
    {
        GameObject obj = null;

        if (key == "FirstItem")
        {
            List<Transform> childList = rewardgrid.GetChildList();

            foreach (var child in childList)
            {
                SignGoodsIcon item = child.gameObject.GetComponent<SignGoodsIcon>();

                if (item != null
                && item.signRing != null
                && item.signRing.gameObject.activeInHierarchy)
                {
                    UIWidget widget = item.gameObject.GetComponent<UIWidget>();
                    if (widget == null)
                    {
                        widget = item.gameObject.AddComponent<UIWidget>();
                        widget.width = 111;
                        widget.height = 111;
                    }
                    return child.gameObject;
                }
            }

            return null;
        }
        else
        {
            obj = Find(key);
            return obj;
        }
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
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "SignMain"));
    }

    public void RegisterGuidePanel()
    {
        Battle.Singleton<GuideManager>.inst.SetGuidePanelByType("SignMain", this);
    }

    #endregion

    /// <summary>
    /// Refreshes only the monthly hero header and label, without rebuilding the grid.
    /// </summary>
    void UpadateWeekHero(IEvent e)
    {
        if (signModel == null) return;

        if (signModel.MontHeroTemplate != null)
        {
            IconUtils.LoadIcon(monthHeroIcon, "Icon_HeroHead", signModel.MontHeroTemplate.icon + string.Empty);
            monthLabel.text = signModel.MontHeroTemplate.name;
        }

        if (this.monthHeroSignTime != signModel.MonthHeroSignTime)
        {
            this.monthHeroLabel.text = "[e8b864]累计签到[-]" + "[ff5400]" +
            this.signModel.MonthHeroSignTime + "[-]" + "[e8b864]次即可获得！[-]";
        }
    }

    /// <summary>
    /// Clears the cloned slots and unsubscribes from the model before the base disposal. signModel
    /// is then set to null, so later model-driven handlers such as UpdateShow return early.
    /// </summary>
    public override void Dispose()
    {
        if (rewardgrid != null)
        {
            GameUITools.ClearChild(rewardgrid.gameObject);
        }
        if (signModel != null)
        {
            signModel.RemoveEventListener("updateMainPanel", UpdateShow);
            signModel.RemoveEventListener("eventUpdateWeekHero", UpadateWeekHero);
            signModel = null;
        }
        base.Dispose();
       
    }
}
