/*
 * Popup panel showing the server's current time, today's energy purchases against the VIP limit,
 * and countdowns to the next energy point and to full energy. It redraws whenever SystemModel
 * reports a new server time or EnergyModel reports new energy info. When a countdown reaches its
 * target, it requests fresh server time and energy info. Tapping the panel or its near-invisible
 * cover hides it.
 */
using Interface.Base;
using UnityEngine;

public class EnergyInfoPanel : PopContainer
{
    private EnergyModel model;
    private SystemModel systemModel;

    private UILabel currTimeLab;
    private UILabel buyTimesLab;
    private UILabel nextTimeLab;
    private UILabel allTimeLab;
    private UILabel spaceTimeLab;
    private UserModel userModel;
    private MyUserInfo myUserInfo;
    /// <summary>
    /// Time at which the next point is due; 0 when energy is at the cap.
    /// </summary>
    private int nextTime;
    /// <summary>
    /// OnUpdateEnergyInfo sets this whenever it shows a countdown; OnUpdateServerTime clears it
    /// when it sends a refresh request.
    /// </summary>
    private bool isRequestEnergy;
    private void Awake()
    {
        currTimeLab = this.Find<UILabel>("info/currTimeLab");        //当前时间
        buyTimesLab = this.Find<UILabel>("info/buyTimesLab");        //购买次数

        nextTimeLab = this.Find<UILabel>("info/nextTimeLab");        //下一点体力回复
        allTimeLab = this.Find<UILabel>("info/allTimeLab");        //体力全部回满
        spaceTimeLab = this.Find<UILabel>("info/spaceTimeLab");        //体力回复间隔

        spaceTimeLab.text = "6分钟";

        UIEventListener.Get(gameObject).onClick = OnPanelClick;//启动界面显示面板监听
    }

    private void OnPanelClick(GameObject go)
    {
        Show(false);
    }

    public override void Start()
    {
        base.Start();
    }
    private void OnHover(bool show)
    {
    }

    private void OnTooltip(bool show)
    {
    }
    /// <summary>
    /// Turns on the cover at alpha 0.001, which is effectively invisible. Taps on the cover go to
    /// OnCoverPanel and close the panel.
    /// </summary>
    protected override void ToShow()
    {
        isShowCoverPanel = true;
        coverPanel.alpha = 0.001f;
        base.ToShow();
    }
    protected override void OnCoverPanel(GameObject go)
    {
        Show(false);
    }
    public override int ModelId
    {
        get { return (int)EnumModel.Id.energy; }

    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as EnergyModel;
    }

    public override int[] OtherModelId
    {
        get { return new int[] { (int)EnumModel.Id.user, (int)EnumModel.Id.system }; }
    }

    /// <summary>
    /// Needs model from InjectModel and the labels from Awake, since both handlers use them. Each
    /// handler runs once right away so the labels are filled before the first event.
    /// OnUpdateEnergyInfo also reads vipTemplateDic, which EnergyController.InjectManager fills on
    /// its EnergyModel.
    /// </summary>
    public override void InjectOtherModels(System.Collections.Generic.List<IModel> modelsI)
    {
        userModel = modelsI[0] as UserModel;
        myUserInfo = userModel.myUserInfo;
        systemModel = modelsI[1] as SystemModel;
        systemModel.AddEventListener(SystemModel.UPDATE_SERVER_TIME, OnUpdateServerTime);
        OnUpdateServerTime();

        model.AddEventListener(EnergyModel.UPDATE_ENERGY_INFO, OnUpdateEnergyInfo);
        OnUpdateEnergyInfo();
    }

    /// <summary>
    /// Redraws the energy labels on each server time update, so the countdowns follow the server
    /// clock.
    /// </summary>
    private void OnUpdateServerTime(IEvent obj = null)
    {
        var currTime = systemModel.serverTime;
        currTimeLab.text = string.Empty+TimeUtils.GetToday(currTime);
        OnUpdateEnergyInfo();
        // OnUpdateEnergyInfo has just recomputed nextTime and the flag in this same call, so a
        // request is sent only while a countdown is running and has reached its target.
        if (currTime >=nextTime && isRequestEnergy)
        {
            isRequestEnergy = false;
            systemModel.RequestServerTime();
            model.RequestEnergyInfo();
        }
    }

    public void DoShow(Vector3 position)
    {
        Show();
        // The position is applied only if the panel reports itself as showing after Show().
        if (isShowing)
        {
            gameObject.transform.localPosition = position;
        }
    }

    /// <summary>
    /// Three cases. If energy is at or above the team-level cap, zero times are shown and nextTime
    /// is reset. If a last use time is recorded (vigour_use_time &gt; 0), countdowns start.
    /// Otherwise zero times are shown and nextTime is left as it was.
    /// </summary>
    private void OnUpdateEnergyInfo(IEvent obj = null)
    {
        var vip_template = model.vipTemplateDic[myUserInfo.vipLevel + string.Empty] as VipTemplate;
        var buyTimesLimit = vip_template.vigour_buy_times;
        buyTimesLab.text = string.Empty+model.buy_times + "/" + buyTimesLimit;
        var team_template = model.GetTeamTemplate(myUserInfo.teamLevel.ToString());
        var vigourLimit = team_template.vigour;
        int SpaceTime = 360;
        if (myUserInfo.energy >= vigourLimit)
        {
            nextTime = 0;
            allTimeLab.text = string.Empty + TimeUtils.GetToday(0);
            nextTimeLab.text = string.Empty + TimeUtils.GetToday(0);
        }
        else if (model.vigour_use_time > 0)
        {
            // Example: vigour_use_time 1000, cap 120 and energy 100 give nextTime 1360 and allTime
            // 1000 + 360 × 20 = 8200. Each label shows its value minus the current server time.
            nextTime = model.vigour_use_time + SpaceTime;
            var allTime = model.vigour_use_time +
           SpaceTime * (int)Mathf.Ceil(vigourLimit - myUserInfo.energy);
            allTimeLab.text = string.Empty + TimeUtils.Time2String(allTime - systemModel.serverTime);
            nextTimeLab.text = string.Empty + TimeUtils.Time2String(nextTime - systemModel.serverTime);
            isRequestEnergy = true;
        }
        else
        {
            allTimeLab.text = string.Empty + TimeUtils.GetToday(0);
            nextTimeLab.text = string.Empty + TimeUtils.GetToday(0);
        }
    }
}
