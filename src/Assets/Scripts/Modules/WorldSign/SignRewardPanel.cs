/*
 * Result panel shown after a sign-in claim. It displays the claimed item and, when it applies, the
 * VIP double copy. UpdateShow reads the reward from the day template through SignModel and picks
 * one of three layouts: a single reward, a reward plus the VIP double, or the VIP double alone
 * once item_vip_get is set. It runs when the extra models are injected and on every ToShow. The
 * ensure button reopens the main sign panel and hides this one.
 */
using Interface.Base;
using UnityEngine;
using System.Collections.Generic;


public class SignRewardPanel : PopContainer
{
    UIButton btnEnsure;

    UILabel add;


    UISprite IconOrigin;//领取的奖励

    UISprite IconVip;//双倍奖励

    bool isInit = false;

    SignModel signModel;

    BagModel bagModel;//缓存model

    UserModel userModel;

    UISprite bg_quality;

    UILabel txtOrigin;

    UILabel txtVip;

    UISprite IconOriginQuality;

    UISprite IconOriginType;

    UISprite IconVipQuality;

    UISprite IconVipType;
    
    void Awake()
    {
        btnEnsure = this.Find<UIButton>("btn_ensure");
        this.IconOrigin = this.Find<UISprite>("Icon_origin");
        this.IconOriginQuality = this.Find < UISprite > ("Icon_origin_quality");
        this.IconOriginType = this.Find < UISprite > ("Icon_origin_type");
        this.IconVip = this.Find<UISprite>("Icon_vip");
        this.IconVipQuality = this.Find < UISprite > ("Icon_vip_quality");
        this.IconVipType = this.Find < UISprite > ("Icon_vip_type");
        add = this.Find<UILabel>("jiahao");
        bg_quality = this.Find<UISprite>("quality");
        txtOrigin = this.Find<UILabel>("txt_origin");
        txtVip = this.Find<UILabel>("txt_vip");
        EventDelegate.Add(btnEnsure.onClick, OnClick);
    }
    public void Init()
    {
        if (isInit) return;

        isInit = true;
    }

    /// <summary>
    /// Hides the VIP icon and plus sign as a default before showing; UpdateShow then decides their
    /// final visibility from the model flags.
    /// </summary>
    public void ShowRewardPanel()
    {
        Init();
        IconVip.gameObject.SetActive(false);
        add.gameObject.SetActive(false);
        Show(true);

    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;

        // Both flags are set before base.ToShow so the base logic applies a cover panel and the
        // downward tween.
        isShowTweenDown = true;
        base.ToShow();

        // There is no isShowing check, so the contents are refreshed on both show and hide.
        UpdateShow();
    }

    void OnClick()
    {
        signModel.OpenMainPanel();
        Show(false);
    }

    public override void InjectModel(IModel modelI)
    {
        signModel = modelI as SignModel;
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
            // Order matters: InjectOtherModels reads index 0 as the bag model and index 1 as the
            // user model.
            return new int[] {
				(int)EnumModel.Id.bag,
				 (int)EnumModel.Id.user 
			};
        }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        bagModel = modelsI[0] as BagModel;
        userModel = modelsI[1] as UserModel;
        UpdateShow();
    }

    void UpdateShow()
    {
        // Waits until all three models are injected; whichever of InjectOtherModels or ToShow
        // comes last does the drawing.
        if (signModel == null || userModel == null || bagModel == null) return;

        // Before the claim is recorded, the reward belongs to the next day, so with SignedTime 4
        // this reads day 5's template. A missing template throws on the next line.
        SignItemTemplate itemTemplate = signModel.GetItemTemplate(signModel.SignedTime + 1);

        // Only the first row of award_item is used: entry 0 is the item id and entry 1 the count,
        // so the row ["2001","5"] means item 2001 ×5.
        List<string[]> dropItem = TemplateUtil.ParseFieldTo2DList(itemTemplate.award_item);
        int itemid = int.Parse(dropItem[0][0]);//领取奖励物品id
        int itemNum = int.Parse(dropItem[0][1]);//领取奖励物品数量
        int doubleItem = itemTemplate.is_double;

        ItemTemplate goodTemplate = BagModel.GetItemTemplate(itemid);

        IconUtils.LoadItemIcon(this.IconOrigin, this.IconOriginQuality,this.IconOriginType, goodTemplate.template_id);
        // Both icons load the same item, since the double reward is a second copy of it.
        IconUtils.LoadItemIcon(this.IconVip, this.IconVipQuality, this.IconVipType, goodTemplate.template_id);

        if (!signModel.item_vip_get)
        {
            IconOrigin.gameObject.SetActive(true);
            txtOrigin.gameObject.SetActive(true);
            // Without a double, the plus sign and VIP copy are hidden. The icon sits at x -50 and
            // the count at x 50, both at half the quality background's height.
            if (!signModel.item_double)
            {
                IconVip.gameObject.SetActive(false);
                add.gameObject.SetActive(false);
                txtOrigin.text = "X" + itemNum;
                IconOrigin.gameObject.transform.localPosition = new Vector3(-50, bg_quality.height / 2, IconOrigin.gameObject.transform.localPosition.z);

                txtOrigin.gameObject.transform.localPosition = new Vector3(50, bg_quality.height / 2, IconOrigin.gameObject.transform.localPosition.z);
                txtVip.gameObject.SetActive(false);
            }
            else
            {
                IconVip.gameObject.SetActive(true);
                add.gameObject.SetActive(true);
                txtVip.gameObject.SetActive(true);
                txtOrigin.text = "X" + itemNum;
                txtVip.text = "X" + itemNum;
            }
        }
        else
        {
            // Once the VIP double has been taken, today's reward (SignedTime) is shown as the VIP
            // copy alone. The icon is centred at x 0, and the count sits 100 to the right and 30
            // lower.
            itemTemplate = signModel.GetItemTemplate(signModel.SignedTime);

            dropItem = TemplateUtil.ParseFieldTo2DList(itemTemplate.award_item);
            itemid = int.Parse(dropItem[0][0]);//领取奖励物品id
            itemNum = int.Parse(dropItem[0][1]);//领取奖励物品数量

            goodTemplate = BagModel.GetItemTemplate(itemid);
            IconUtils.LoadItemIcon(this.IconVip, this.IconVipQuality, this.IconVipType, goodTemplate.template_id);   
            this.IconVip.gameObject.SetActive(true);
            this.IconOrigin.gameObject.SetActive(false);
            add.gameObject.SetActive(false);
            txtVip.text = "X" + itemNum;
            IconVip.gameObject.transform.localPosition = new Vector3(0, bg_quality.height / 2, IconVip.gameObject.transform.localPosition.z);
            txtVip.gameObject.transform.localPosition = new Vector3(100, bg_quality.height / 2 - 30, IconVip.gameObject.transform.localPosition.z);
            txtVip.gameObject.SetActive(true);
            txtOrigin.gameObject.SetActive(false);
        }
    }
}
