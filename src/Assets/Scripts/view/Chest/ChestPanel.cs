/*
 * Popup for one chest type that shows single and ten-draw prices, the countdown to the next free
 * draw, the matching chest visual and a 3D model. It receives the chest model plus the system,
 * user and guide models. It then subscribes to server time ticks, chest model refreshes and user
 * info updates to keep the countdown and prices current. Setting ChestType re-runs Init, which
 * does nothing until Awake has found the widgets. Button clicks dispatch "open_chest" on the chest
 * model. OpenChest plays an animation, and Update fires the stored callback once server time has
 * moved more than 1.5 past the start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Battle;
using Interface.Base;
using UnityEngine;

/// <summary>
/// 选择宝箱类型面板
/// </summary>
public class ChestSurePanel : PopContainer, IGuideView
{
    #region  属性
    private int _chestType;

    /// <summary>
    /// Assigning the current value does nothing; a new value redraws through Init. The backing
    /// field starts at 0.
    /// </summary>
    public int ChestType
    {
        get { return _chestType; }
        set
        {
            if (_chestType == value) return;
            _chestType = value;
            Init();
        }
    }
    #endregion

    #region 数据获取

    public override int ModelId
    {
        get
        {
            return (int)EnumModel.Id.chest;
        }
    }
    public override void InjectModel(IModel modelI)
    {
        model = modelI as ChestModel;
    }

    public override int[] OtherModelId
    {
        get
        {
            return new int[] {(int)EnumModel.Id.system, (int)EnumModel.Id.user, (int)EnumModel.Id.guide };
        }
    }

    /// <summary>
    /// Indices follow the OtherModelId order: system, user, guide.
    /// </summary>
    public override void InjectOtherModels(List<IModel> modelsI)
    {
        systemModel = modelsI[0] as SystemModel;
        userModel = modelsI[1] as UserModel;
        guideModel = modelsI[2] as GuideModel;

        systemModel.AddEventListener(SystemModel.UPDATE_SERVER_TIME, OnUpdateTime);
        model.AddEventListener("refresh_model", OnUpdateTime);
        userModel.myUserInfo.AddEventListener("eventUserInfoUpdate", RefreshCost);
        // These refreshes write to widgets found in Awake, so they assume Awake has already run.
        OnUpdateTime();
        RefreshCost();
    }

    public override void Dispose()
    {
        // The chest model listener was added in the same method as the system listener, so it is
        // removed under the same check.
        if (systemModel != null)
        {
            model.RemoveEventListener("refresh_model", OnUpdateTime);
            systemModel.RemoveEventListener(SystemModel.UPDATE_SERVER_TIME, OnUpdateTime);
        }
        if (userModel != null)
        {
            userModel.myUserInfo.RemoveEventListener("eventUserInfoUpdate", RefreshCost);
        }
        base.Dispose();
    }
    #endregion

    #region 变量
    private ChestModel model;
    private UIButton btnClose;
    private UILabel lCostTen;               //十次抽取消耗数量
    private UISprite sprCostTen;            //十次消耗类型
    private UILabel lCostOne;               //单次抽取消耗数量
    private UISprite sprCostOne;            //单次消耗类型
    private UILabel lFreeOne;               //免费时的显示
    private UIButton btnOne;
    private UIButton btnTen;
    private UILabel lTimeLeft;              //距离下次时间
    private UILabel lTitle;
    //宝箱数组[元宝,免费]
    private GameObject[] chests = new GameObject[3];    //宝箱显示
    //倒计时计算值
    private SystemModel systemModel;
    private bool awaked = false;
    //载入等待表现计时器
    private int openTime = int.MaxValue;
    //元宝和金币
    private UserModel userModel;
    private GuideModel guideModel;
    private UITexture uiModel;
    #endregion

    //被外部赋值整体范围
    #region 引导相关

    private System.Action onFinishOpen;
    #endregion

    #region ========响应器=========

    /// <summary>
    /// Returns early before Awake; the countdown and prices are redrawn only for models already
    /// injected, while the chest visual is always redrawn.
    /// </summary>
    private void Init()
    {
        if (!awaked)
        {
            return;
        }
        if(systemModel != null)
        {
            OnUpdateTime();
        }
        if(userModel != null)
        {
            RefreshCost();
        }
        ChestShow();
    }

    //刷新宝箱价格
    private void RefreshCost(IEvent obj = null)
    {
        //按照消耗类型设置数值
        var tmpCost = ChestConst.COST_TYPE[ChestType];
        //获取剩余金额
        long tCost = long.MaxValue;
        // The balance starts at long.MaxValue, so a cost sprite naming neither gold nor crystal
        // never shows a red price.
        if (tmpCost.spr.Contains("jinbi"))
        {
            tCost = userModel.myUserInfo.gold;
        }
        else if (tmpCost.spr.Contains("zuanshi"))
        {
            tCost = userModel.myUserInfo.crystal;
        }

        sprCostOne.spriteName = tmpCost.spr;
        sprCostTen.spriteName = tmpCost.spr;

        //带颜色控制
        if(tCost < tmpCost.cost)
        {
            // Red color markup marks a price the balance can't cover, e.g. cost 100 with 80 gold
            // shows "[ff0000]100[-]"; an equal balance shows plain text.
            lCostOne.text = "[ff0000]" + tmpCost.cost + "[-]";
        }
        else
        {
            lCostOne.text = tmpCost.cost.ToString();
        }
        if(tCost < tmpCost.ten_cost)
        {
            lCostTen.text = "[ff0000]" + tmpCost.ten_cost + "[-]";
        }
        else
        {
            lCostTen.text = tmpCost.ten_cost.ToString();
        }
    }

    //宝箱显示控制
    private void ChestShow()
    {
        // Every chest visual is hidden first, and then only the one for ChestType is shown.
        foreach (var chest in chests)
        {
            if (chest != null)
            {
                chest.SetActive(false);
            }
        }
        if (chests[ChestType])
        {
            chests[ChestType].SetActive(true);
        }
        lTitle.text = ChestConst.chestName[ChestType];
        // The fixed model is shown in its idle state with the animator speed set to 0, so it holds
        // still until OpenChest plays an action.
        UIModelDisplay.inst.Show(this.uiModel,32007, ChestConst.POSITION, ChestConst.ROTATION, "CommonState.idle", (o) =>
        {
            o.GetComponent<Animator>().speed = 0;
        },false);
       
    }

    private void OnUpdateTime(IEvent obj = null)
    {
        // Types outside 0 to 2 show "Error" and skip the model lookup.
        if (ChestType < 0 || ChestType > 2)
        {
            lTimeLeft.text = "Error";
            return;
        }
        //单词真实倒计时值
        int timeLeft = model.NextFree[ChestType] - systemModel.serverTime;
        //是否是免费抽取次数
        lTimeLeft.gameObject.SetActive(true);
        // For type 1 with no draws left today the countdown is hidden and the paid price is shown,
        // whatever the remaining time.
        if (ChestType == 1 && model.todayLeftTime <= 0)
        {
            lTimeLeft.gameObject.SetActive(false);
            sprCostOne.gameObject.SetActive(true);
            lFreeOne.gameObject.SetActive(false);
            return;
        }
        if (timeLeft <= 0)
        {
            lTimeLeft.text = "免费抽取";
            sprCostOne.gameObject.SetActive(false);
            lFreeOne.gameObject.SetActive(true);
            lFreeOne.text = "免费抽取";
        }
        else
        {
            // Hours come from TotalHours, so a span over a day is not wrapped, e.g. 25 hours, 1
            // minute and 1 second shows "25:01:01".
            var timeSpan = TimeUtils.GetTimeSpan(timeLeft);
            string sTimeLeft = ((int) timeSpan.TotalHours).ToString("00") + ":" +
                               timeSpan.Minutes.ToString("00") + ":" +
                               timeSpan.Seconds.ToString("00");
            lTimeLeft.text = "[ff0000]" + sTimeLeft + "[-]后免费";
            sprCostOne.gameObject.SetActive(true);
            lFreeOne.gameObject.SetActive(false);
        }
    }
    #endregion

    #region ========生命周期响应=========

    void Awake()
    {
        btnClose = Find<UIButton>("btnClose");
        var goCostTen = Find("CostTen");
        goCostTen = goCostTen.transform.FindChild("sprCost").gameObject;
        sprCostTen = goCostTen.GetComponent<UISprite>();
        lCostTen = goCostTen.transform.FindChild("lCost").GetComponent<UILabel>();
        var goCostOne = Find("CostOne");
        // lFree sits beside sprCost under CostOne, so it is read before goCostOne is moved to
        // sprCost.
        lFreeOne = goCostOne.transform.FindChild("lFree").GetComponent<UILabel>();
        goCostOne = goCostOne.transform.FindChild("sprCost").gameObject;
        sprCostOne = goCostOne.GetComponent<UISprite>();
        lCostOne = goCostOne.transform.FindChild("lCost").GetComponent<UILabel>();
        btnOne = Find<UIButton>("btnOne");
        btnTen = Find<UIButton>("btnTen");
        lTimeLeft = Find<UILabel>("lTimeLeft");
        lTitle = Find<UILabel>("Title/Label");
        chests[1] = Find("Chest1");
        chests[2] = Find("Chest2");
        uiModel = Find<UITexture>("model");
        UIEventListener.Get(btnClose.gameObject).onClick = OnClose;
        UIEventListener.Get(btnOne.gameObject).onClick = OnClickOne;
        UIEventListener.Get(btnTen.gameObject).onClick = OnClickTen;

        // awaked is set before Init so the first Init call draws the panel.
        awaked = true;
        Init();
        RegisterGuidePanel();
    }

    protected  void OnClose(GameObject go = null)
    {
        // The guide check is sent under the main panel's name before the popup closes.
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "ChestMainPanel"));
        base.OnClose(null);
    }

    private void OnClickTen(GameObject go)
    {
        // The request sets times to 1; the single-draw request leaves times unset and sends a free
        // flag instead.
        model.DispatchEvent(new CustomEvent("open_chest", new ChestOpenInfo() { box_id = ChestType, times = 1 }));
    }

    private void OnClickOne(GameObject go)
    {
        // free is 1 only when the next free time is strictly before server time and draws remain
        // today, e.g. NextFree 1000, serverTime 1001, todayLeftTime 2 gives 1.
        int free = model.NextFree[ChestType] < systemModel.serverTime && model.todayLeftTime > 0 ? 1 : 0;
        model.DispatchEvent(new CustomEvent("open_chest", new ChestOpenInfo() { box_id = ChestType, free = free}));
    }

    void Update()
    {
        // With openTime 100, server time 102 gives 2 > 1.5 and fires; 101 does not. Resetting
        // openTime makes the callback run once per open.
        if (systemModel.serverTime - openTime > 1.5f)
        {
            openTime = int.MaxValue;
            if (onFinishOpen != null)
            {
                onFinishOpen();
            }
        }
    }
    #endregion

    public void OpenChest(Action callBack)
    {
        UIModelDisplay.inst.PlayAction(uiModel, "CommonState.atsk" + 100);
        // The start time and the callback are stored for Update to check.
        openTime = systemModel.serverTime;
        onFinishOpen = callBack;
    }

    private static Utils.GameObjectLoadHandler ou;

    protected override void ToShow()
    {
        // Tween and cover flags are set before base.ToShow so they apply to this show.
        isShowTweenDown = true;
        isShowCoverPanel = true;
        base.ToShow();
        if (base.isShowing)
        {
            Init();
        }
        else
        {
            // When the popup ends up hidden, the displayed model is destroyed.
            UIModelDisplay.inst.Destroy(uiModel, null);
        }
    }

    protected override void OnTweenFinish()
    {
        base.OnTweenFinish();
        // The guide state is checked only after the show tween ends and the panel is still
        // showing.
        if (base.isShowing)
        {
            CheckGuideState();
        }
    }

    #region IGuideView

    public GameObject GetElement(string key)
    {
        GameObject result = null;
        result = Find(key);
        return result;
    }

    public bool Showing()
    {
        return base.isShowing;
    }

    public void CheckGuideOnClose()
    {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE, null));
    }

    IEnumerator DelayCheckGuideState(float delay)
    {
        yield return new WaitForSeconds(delay);
        CheckGuideState();
    }

    public void CheckGuideState()
    {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, typeof(ChestSurePanel).Name));
    }

    public void RegisterGuidePanel()
    {
        // The panel is registered under its class name, the same key CheckGuideState sends.
        GuideManager.inst.SetGuidePanelByType(typeof(ChestSurePanel).Name, this);
    }

    #endregion
}
