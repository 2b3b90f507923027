/*
 * Main shake popup. It shows the crystal cost and gold reward of the next shake and the daily
 * shakes left. The single and triple buttons first check crystals against the cost templates, then
 * set model.currShakeTimes and arm shake detection. While armed, Update polls the accelerometer,
 * and a jump larger than 2 between frames sends one RequiredShake and disarms. When the award
 * arrives, an effect and a model action play; 3.5 seconds later the effect resets and the award
 * panel opens. The armed state is stored only as the active state of the shakeLab object.
 */
using UnityEngine;
using System.Collections.Generic;
using Interface.Base;

public class ShakeMainPanel : PopContainer
{
    ShakeModel model;
    UserModel userModel;
    UIButton btnClose;
    UIButton btnHelp;

    UITexture effectTexture;
    UIEffectDisplay effect2;
    /// <summary>
    /// Previous accelerometer sample, compared frame to frame. It is zeroed while disarmed, so the
    /// first armed frame compares against zero.
    /// </summary>
    Vector3 oldV = Vector3.zero;
    UILabel labJewel;
    UILabel labGold;
    UILabel labTimes;
    GameObject effectLab;
    GameObject shakeLab;
    UIButton btnShake;
    UIButton btnShake3;
    UISprite btnShake3Cover;

    void Awake()
    {
        btnClose = this.Find<UIButton>("btnClose");
        btnHelp = this.Find<UIButton>("btnHelp");
        effectTexture = this.Find<UITexture>("effect");
        effect2 = this.Find<UIEffectDisplay>("effect2");
        labJewel = this.Find<UILabel>("jewel");
        labGold = this.Find<UILabel>("gold");
        labTimes = this.Find<UILabel>("times");
        effectLab = Find("effectLab");
        // The panel starts disarmed: the effect label is visible and shakeLab, which holds the
        // armed flag, is hidden.
        effectLab.SetActive(true);
        btnShake = this.Find<UIButton>("btnShake");
        btnShake3 = this.Find<UIButton>("btnShake3");
        btnShake3Cover = this.Find<UISprite>("btnShake3Cover");
        // The cover starts hidden; UpdateShow shows it when fewer than three shakes remain.
        btnShake3Cover.gameObject.SetActive(false);
        shakeLab = Find("shakeLab");
        shakeLab.SetActive(false);

        UIEventListener.Get(btnClose.gameObject).onClick = OnClose;
        UIEventListener.Get(btnHelp.gameObject).onClick = OnHelp;
        UIEventListener.Get(btnShake.gameObject).onClick = OnBtnShake;
        UIEventListener.Get(btnShake3.gameObject).onClick = OnBtnShake3;
        UIEventListener.Get(btnShake3Cover.gameObject).onClick = OnBtnShake3Cover;
        ResetEffect();
    }

    void OnBtnShake3Cover(GameObject go)
    {
        GameUITools.ShowMsg("当前可摇次数小于三次");
    }

    void OnBtnShake(GameObject go)
    {
        // The next shake's cost comes from template times + 1; a missing template counts as zero
        // crystals.
        ShakeCostTemplate shakeCost = model.GetShakeCostTemplate(model.times + 1);
        int jewelGet = 0;
        if (shakeCost != null)
        {
            jewelGet += shakeCost.crsytal;
        }
        if (userModel.myUserInfo.crystal < jewelGet)
        {
            AlertContainer.ShowAlert("[ff5400]水晶不够了[-]，此时不充更待何时？",
                        delegate { PlatformSdkManager.OpenPayView(); return; }
                        , isShowTween: true);
            return;
        }

        // Arms detection for a single shake; the actual request waits for a physical shake in
        // Update.
        model.currShakeTimes = 1;
        isCanShake = true;
        effectLab.SetActive(false);
    }

    void OnBtnShake3(GameObject go)
    {
        // A triple shake sums the costs of the next three templates. For example, costs of 10, 20
        // and 30 need 60 crystals, and with 50 the alert appears and nothing is armed.
        ShakeCostTemplate shakeCost = model.GetShakeCostTemplate(model.times + 1);
        ShakeCostTemplate shakeCost2 = model.GetShakeCostTemplate(model.times + 2);
        ShakeCostTemplate shakeCost3 = model.GetShakeCostTemplate(model.times + 3);
        int jewelGet = 0;
        if (shakeCost != null)
        {
            jewelGet += shakeCost.crsytal;
        }
        if (shakeCost2 != null)
        {
            jewelGet += shakeCost2.crsytal;
        }
        if (shakeCost3 != null)
        {
            jewelGet += shakeCost3.crsytal;
        }
        if (userModel.myUserInfo.crystal < jewelGet)
        {
            AlertContainer.ShowAlert("[ff5400]水晶不够了[-]，此时不充更待何时？",
                        delegate { PlatformSdkManager.OpenPayView(); return; }
                        , isShowTween: true);
            return;
        }
        model.currShakeTimes = 3;
        isCanShake = true;
        effectLab.SetActive(false);
    }

    void OnClosePanel(GameObject go = null)
    {
        model.OpenMainPanel(false);
    }

    /// <summary>
    /// Stored as shakeLab's active state; activeInHierarchy also reads false while the panel itself
    /// is inactive.
    /// </summary>
    bool isCanShake
    {
        get
        {
            return shakeLab.activeInHierarchy;
        }
        set
        {
            shakeLab.SetActive(value);
        }
    }

    void Shake()
    {
        if (isCanShake)
        {
            // Disarms before sending, so each arming sends at most one request.
            isCanShake = false;
            this.model.RequiredShake();
        }
    }

    void Update()
    {
        if (isCanShake)
        {
            Vector3 curV = Input.acceleration;
            // Threshold is the change between consecutive samples: going from (0,-1,0) to
            // (0,1.5,0) gives 2.5 and fires.
            if ((oldV - curV).magnitude > 2)
            {
                Shake();
            }
            oldV = curV;
        }
        else
        {
            // Resetting while disarmed stops a stale sample from triggering immediately after
            // re-arming.
            oldV = Vector3.zero;
        }

    }

    void OnHelp(GameObject go)
    {
        model.isStopShake = true;
        HelpInfoPanel.ShowHelpInfo("1.玩家金币不足时，可使用此功能摇动手机，花费水晶随机获得一定数量的金币；" +
            "\n2.获得金币数量与战队等级相关。" +
            "PS:人品同样重要哦！" +
            "\n3.摇动次数越多，花费水晶越多，获得金币也越多；" +
            "\n4.金币不足了吗？还在等什么，快去摇钱吧~~~",OnCloseHelp);

    }

    void OnCloseHelp()
    {
        model.isStopShake = true;
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        base.ToShow();
        // After base.ToShow, isShowing tells whether the panel is opening or closing, so the 3D
        // model is shown or destroyed to match.
        if (isShowing)
        {
            effectTexture.width = 450;
            effectTexture.height = 450;
            Battle.Singleton<UIModelDisplay>.inst.Show(effectTexture, 32022, new Vector3(0, -0.55f, 1.33f), Vector3.zero, "CommonState.idle");
        }
        else
        {
            Battle.Singleton<UIModelDisplay>.inst.Destroy(effectTexture);
        }
    }

    public override void Start()
    {
        base.Start();
    }

    #region IModuleView
    public override int ModelId { get { return (int)EnumModel.Id.shake; } }

    public override void InjectModel(IModel modelI)
    {
        this.model = modelI as ShakeModel;
    }
    #endregion

    #region IModuleView implementation
    public override int[] OtherModelId { get { return new int[] { (int)EnumModel.Id.user }; } }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        userModel = modelsI[0] as UserModel;
        // Fills the labels once, then subscribes; the shake model must already be injected.
        UpdateShow();
        this.model.AddEventListener(ShakeModel.UPDATE_SHAKE_INFO, UpdateShow);
        this.model.AddEventListener(ShakeModel.EVENT_CLOSE_AWARD_PANEL, OnCloseAwardPanel);
        this.model.AddEventListener(ShakeModel.EVENT_SHAKE_STATE, OnShakeState);
        userModel.myUserInfo.AddEventListener(MyUserInfo.EVENT_USER_INFO_UPDATE, UpdateShow);
        this.model.AddEventListener(ShakeModel.UPDATE_SHAKE_AWARD, OnUpdateShakeAward);
    }

    void OnShakeState(IEvent obj)
    {
        // The effect label and the armed flag are kept opposite, both driven by model.isStopShake.
        effectLab.SetActive(model.isStopShake);
        isCanShake = !model.isStopShake;
    }
    void OnUpdateShakeAward(IEvent obj)
    {
        // Once the effect is loaded, the model plays its action and OnModelPlayEnd is scheduled
        // 3.5 seconds later.
        effect2.PlayEffect(16515, new Vector3(0, -0.5f, 1.83f), delegate(GameObject go)
            {
                Battle.Singleton<UIModelDisplay>.inst.PlayAction(effectTexture, "CommonState.atsk100");
                //动画时间结束
                TimerUtils.ins.AddTask(3.5f, OnModelPlayEnd);
            });
    }

    void ResetEffect()
    {
        effect2.DestroyEffect();
        Battle.Singleton<UIModelDisplay>.inst.PlayAction(effectTexture, "CommonState.idle");
    }

    void OnModelPlayEnd()
    {
        ResetEffect();
        // Only after the animation does the award panel open, through the model, which
        // ShakeController then routes.
        model.OpenAwardPanel();
    }

    void OnCloseAwardPanel(IEvent obj)
    {
        ResetEffect();
    }
    void UpdateShow(IEvent obj = null)
    {
        if (this.model != null && this.userModel != null)
        {
            int vipLevel = (int)userModel.myUserInfo.vipLevel;
            // midas_hand_times is the daily cap for this VIP level; GetVipTemplate must return a
            // template for every level, since no null check follows.
            int timesVip = model.GetVipTemplate(vipLevel).midas_hand_times;
            ShakeCostTemplate shakeCost = model.GetShakeCostTemplate(model.times + 1);
            if (shakeCost != null)
            {
                labJewel.text = shakeCost.crsytal + string.Empty;
                labGold.text = (20000 + shakeCost.coin_ele * userModel.myUserInfo.teamLevel) + string.Empty;
            }
            else
            {
                GameUITools.ShowMsg("整个人萌萌哒");
            }
            // Remaining over cap: a cap of 10 with 3 shakes used shows "7/10".
            labTimes.text = "今日可摇次数：" + "[00ff00]" + (timesVip - model.times) + "/" + timesVip + "[-]";
            // With fewer than three shakes left, the cover is shown; clicking it gives a message
            // instead of a triple shake.
            btnShake3Cover.gameObject.SetActive((timesVip - model.times) < 3);
        }
    }

    public override void Dispose()
    {
        if (this.model != null)
        {
            this.model.RemoveEventListener(ShakeModel.UPDATE_SHAKE_INFO, UpdateShow);
            this.model.RemoveEventListener(ShakeModel.EVENT_CLOSE_AWARD_PANEL, OnCloseAwardPanel);
            this.model.RemoveEventListener(ShakeModel.EVENT_SHAKE_STATE, OnShakeState);
            this.model.RemoveEventListener(ShakeModel.UPDATE_SHAKE_AWARD, OnUpdateShakeAward);
        }
        if (this.userModel != null)
        {
            userModel.myUserInfo.RemoveEventListener(MyUserInfo.EVENT_USER_INFO_UPDATE, UpdateShow);
            // Nulling userModel makes any later UpdateShow call do nothing.
            userModel = null;
        }
        base.Dispose();
    }
    #endregion

}
