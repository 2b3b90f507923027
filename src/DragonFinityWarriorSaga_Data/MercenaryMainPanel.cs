/*
 * Runs the main escort screen. It shows the escort and rob counts, a progress track with a
 * mercenary model, and buttons that raise panel events for other code to handle. Init runs once,
 * on the first show, to find children and wire the click and press handlers. ToShow then repaints
 * the view and subscribes to three model events; on hide it unsubscribes them and tears down the
 * displayed model and the button effect. model.tranFlag decides between a walking full-color model
 * on the track and a grayscale idle preview. RefreshProgress, Countdown and UpdateTopPanel are
 * public setters fed from outside, and the guide hooks let the guide system find elements and
 * check panel state.
 */
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;

/// <summary>
/// OnClick raises the three panel events below with DispatchEvent; nothing in this class handles
/// them.
/// </summary>
public class MercenaryMainPanel : PopContainer, IGuideView
{
    public const string EVENT_ROB_PANEL_CLOSE = "eventRobPanelClose";

    public const string EVENT_OPEN_TRAN_PANEL = "eventOpenTranPanel";

    public const string EVENT_REQUEST_REFRESH = "eventRequestRefresh";

    private UILabel txtTimes;

    private UILabel txtTime;

    private UIPanel progressMask;

    private UITexture texMerc;

    private GameObject mercObj;

    private GameObject btnGo;

    private GameObject panelLeftTime;

    private UILabel txtLeftTime;

    private GameObject bgLeft;

    private GameObject topPanelGo;

    private UILabel txtDayGold;

    private UILabel txtWeekGold;

    private GuideModel guideModel;

    private UIEffectDisplay btnEffect;

    private GameObject btnLeft;

    private GameObject btnRight;

    private bool isInit;

    private MercenaryModel model;

    private InstanceModel instanceModel;

    private HeroModel heroModel;

    private MyUserInfo myUserInfo;

    /// <summary>
    /// InjectOtherModels reads the models back by position, so this order must match its indices: 0
    /// mercenary, 1 instance, 2 hero, 3 guide, 4 user.
    /// </summary>
    public override int[] OtherModelId
    {
        get
        {
            int[] result = new int[]
            {
                (int)EnumModel.Id.mercenary,
                (int)EnumModel.Id.instance,
                (int)EnumModel.Id.hero,
                (int)EnumModel.Id.guide,
                (int)EnumModel.Id.user
            };
            return result;
        }
    }

    /// <summary>
    /// Guarded by isInit and called from ToShow, so nothing is looked up until the first show.
    /// base.Start() runs the container's own setup here. The gameObject variable is reassigned to
    /// each parent in turn, so the lookup order matters: for example, tex_merc_ctn is searched
    /// under panel_top, and btn_go is searched under tex_merc_ctn.
    /// </summary>
    private void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;
        base.Start();
        GameObject gameObject = FindChild("btn_see");
        UIEventListener.Get(gameObject).onClick = OnClick;
        gameObject = FindChild("bottom");
        txtTimes = GameUITools.FindChild<UILabel>(gameObject, "txt_times");
        txtTime = GameUITools.FindChild<UILabel>(gameObject, "txt_time");
        gameObject = FindChild("panel_top");
        UIEventListener.Get(GameUITools.FindChild(gameObject, "btn_intro")).onClick = OnClick;
        gameObject = GameUITools.FindChild(gameObject, "tex_merc_ctn");
        texMerc = GameUITools.FindChild<UITexture>(gameObject, "tex_merc");
        btnGo = GameUITools.FindChild(gameObject, "btn_go");
        // The go button's effect plays through a UIEffectDisplay added at runtime to its Texture
        // child and renders into that child's own UITexture.
        btnEffect = GameUITools.FindChild(btnGo, "Texture").AddComponent<UIEffectDisplay>();
        btnEffect.targetTexture = btnEffect.GetComponent<UITexture>();
        panelLeftTime = GameUITools.FindChild(texMerc.gameObject, "panel_info");
        txtLeftTime = GameUITools.FindChild<UILabel>(panelLeftTime, "txt_left");
        bgLeft = GameUITools.FindChild(panelLeftTime, "bg");
        topPanelGo = FindChild("topInfo");
        txtDayGold = GameUITools.FindChild<UILabel>(topPanelGo, "dayGold");
        txtWeekGold = GameUITools.FindChild<UILabel>(topPanelGo, "weekGold");
        progressMask = GameUITools.FindChild<UIPanel>(topPanelGo, "progress_mask");
        btnLeft = FindChild("btn_pre");
        btnRight = FindChild("btn_next");
        UIEventListener.Get(FindChild("btn_back")).onClick = OnClick;
        UIEventListener.Get(btnGo).onClick = OnClick;
        UIEventListener.Get(FindChild("btn_record")).onClick = OnClick;
        UIEventListener.Get(btnLeft).onClick = OnClick;
        UIEventListener.Get(btnRight).onClick = OnClick;
        // The model gets a press handler, not a click handler: holding it shows the time-left
        // bubble and releasing it hides the bubble.
        UIEventListener.Get(texMerc.gameObject).onPress = OnMercPress;
        RegisterGuidePanel();
    }

    protected override void ToShow()
    {
        // isShowing is read after base.ToShow, so it reflects the state the panel has just
        // switched to.
        base.ToShow();
        if (!isShowing)
        {
            CheckGuideOnClose();
        }
        if (isShowing)
        {
            // The panel is built once, the progress and counts are painted, and then it
            // subscribes. Each listener added here is removed in the hide branch; without that
            // removal, the next show would stack duplicate handlers.
            Init();
            ShowProgress(null);
            OnTimesChange();
            ShowArrow();
            model.AddEventListener("robTimesChange", OnTimesChange);
            model.AddEventListener("tranTimesChange", OnTimesChange);
            model.AddEventListener("tranFlagChange", ShowProgress);
            model.DispatchEvent(new CustomEvent(" eventRequireWeekState"));
            CheckGuideState();
        }
        else
        {
            // The model's shader is set back to the plain unlit one before its display is
            // destroyed.
            if (mercObj != null)
            {
                HeroHelper.ChangeShaders(mercObj, Shader.Find("Mobile/Unlit (Supports Lightmap)"));
            }
            Battle.Singleton<UIModelDisplay>.inst.Destroy(texMerc);
            btnEffect.DestroyEffect();
            model.RemoveEventListener("robTimesChange", OnTimesChange);
            model.RemoveEventListener("tranTimesChange", OnTimesChange);
            model.RemoveEventListener("tranFlagChange", ShowProgress);
        }
    }

    /// <summary>
    /// [ff5400]...[-] is NGUI color markup around each remaining count. The escort maximum is the
    /// literal 2, while the rob maximum comes from the model. The unused event argument lets this
    /// serve both as a listener and as a direct call.
    /// </summary>
    private void OnTimesChange(IEvent e = null)
    {
        txtTimes.text = "今日剩余押运次数[ff5400]" + model.tranTimes + "[-]/" + 2 + "，剩余掠夺次数[ff5400]" + model.robTimes + "[-]/" + model.maxRobTimes;
    }

    /// <summary>
    /// When model.tranFlag is set, the go button and its effect are removed, the progress mask is
    /// shown, the model becomes pressable, and the running type's template model walks in full
    /// color. Otherwise the go button and its effect return, and a grayscale idle preview of the
    /// best template for the team level is parked at the track start. Row 0 of show_arg is the
    /// display position x, y, z.
    /// </summary>
    private void ShowProgress(IEvent e = null)
    {
        if (model.tranFlag)
        {
            btnGo.SetActive(false);
            btnEffect.DestroyEffect();
            progressMask.gameObject.SetActive(true);
            texMerc.GetComponent<Collider>().enabled = true;
            MercenaryTemplate mercenaryTemplate = model.GetMercenaryTemplate(model.tranType);
            string[,] array = TemplateUtil.ParseFieldTo2DArray(mercenaryTemplate.show_arg);
            Vector3 showPosition = new Vector3(float.Parse(array[0, 0]), float.Parse(array[0, 1]), float.Parse(array[0, 2]));
            Battle.Singleton<UIModelDisplay>.inst.Show(texMerc, mercenaryTemplate.model_id, showPosition, new Vector3(0f, 90f, 0f), "CommonState.walk", delegate(GameObject go)
            {
                mercObj = go;
                HeroHelper.ChangeShaders(go, Shader.Find("Mobile/Unlit (Supports Lightmap)"));
            }, true);
        }
        else
        {
            btnGo.SetActive(true);
            btnEffect.PlayEffect(16513, new Vector3(0f, 0f, 0.4f));
            progressMask.gameObject.SetActive(false);
            texMerc.GetComponent<Collider>().enabled = false;
            MercenaryTemplate maxLevelTemplate = model.GetMaxLevelTemplate(myUserInfo.teamLevel);
            string[,] array2 = TemplateUtil.ParseFieldTo2DArray(maxLevelTemplate.show_arg);
            Vector3 showPosition = new Vector3(float.Parse(array2[0, 0]), float.Parse(array2[0, 1]), float.Parse(array2[0, 2]));
            Battle.Singleton<UIModelDisplay>.inst.Show(texMerc, maxLevelTemplate.model_id, showPosition, new Vector3(0f, 90f, 0f), "CommonState.idle", delegate(GameObject go)
            {
                mercObj = go;
                HeroHelper.ChangeShaders(go, ShaderConst.Find("WarHero/Unlit/GrayScaleUnlit"));
            }, true);
            // An x of -380 is the track start, the same spot RefreshProgress gives for x = 0.
            texMerc.transform.localPosition = new Vector3(-380f, -80f, 0f);
        }
    }

    public void ShowArrow()
    {
        // Only part1 and part2 are handled; any other curPart leaves both arrows as they were.
        if (model.curPart == MercenaryConst.ViewPart.part1)
        {
            btnLeft.SetActive(false);
            btnRight.SetActive(true);
        }
        else if (model.curPart == MercenaryConst.ViewPart.part2)
        {
            btnLeft.SetActive(true);
            btnRight.SetActive(false);
        }
    }

    /// <summary>
    /// The mask offset is 860 * (x - 1) and the model's x is 760 * x - 380. At x = 0 these are -860
    /// and -380; at x = 0.5 they are -430 and 0; at x = 1 they are 0 and 380.
    /// </summary>
    public void RefreshProgress(float x, int seconds)
    {
        progressMask.clipOffset = new Vector2(860f * (x - 1f), 0f);
        texMerc.transform.localPosition = new Vector3(760f * x - 380f, -80f, 0f);
        txtLeftTime.text = TimeUtils.Time2Str(seconds) + "后完成押运";
    }

    private void OnMercPress(GameObject go, bool isPressed)
    {
        if (isPressed)
        {
            // Right of center, the bubble background keeps its normal rotation and the label sits
            // at -205. Otherwise the background turns -180 about y and the label moves to 4.
            if (go.transform.localPosition.x > 0f)
            {
                bgLeft.transform.localRotation = Quaternion.identity;
                txtLeftTime.gameObject.transform.localPosition = new Vector3(-205f, 7f);
            }
            else
            {
                bgLeft.transform.localRotation = Quaternion.Euler(new Vector3(0f, -180f));
                txtLeftTime.gameObject.transform.localPosition = new Vector3(4f, 7f);
            }
            panelLeftTime.SetActive(true);
        }
        else
        {
            panelLeftTime.SetActive(false);
        }
    }

    public void Countdown(int seconds)
    {
        // Zero or negative seconds hide the refresh label instead of showing a zero timer.
        if (seconds > 0)
        {
            txtTime.text = "刷新时间：" + TimeUtils.Time2Str(seconds);
            txtTime.gameObject.SetActive(true);
        }
        else
        {
            txtTime.gameObject.SetActive(false);
        }
    }

    private void OnClick(GameObject target)
    {
        // Buttons are told apart by GameObject name, so renaming one in the scene silently drops
        // its action. btn_next and btn_pre only set model.curPart.
        switch (target.name)
        {
            case "btn_back":
                DispatchEvent(new CustomEvent(EVENT_ROB_PANEL_CLOSE));
                break;
            case "btn_go":
                DispatchEvent(new CustomEvent(EVENT_OPEN_TRAN_PANEL));
                break;
            case "btn_see":
                DispatchEvent(new CustomEvent(EVENT_REQUEST_REFRESH));
                break;
            case "btn_record":
                break;
            case "btn_intro":
                HelpInfoPanel.ShowHelpInfo("1、玩家战队等级达到14级开放此功能；\n2、镖车分为4个不同难度等级，根据玩家战队等级开启；\n3、难度越高奖励越丰厚，运镖时间当然也会略长一点咯~~\n4、点击正在运镖的其它玩家，可进行劫镖操作，劫镖成功会有意外奖励哦！\n5、当其它玩家镖车将要到达终点时是不可打劫的哦，想要行动要抓紧啦~~");
                break;
            case "btn_next":
                model.curPart = MercenaryConst.ViewPart.part2;
                break;
            case "btn_pre":
                model.curPart = MercenaryConst.ViewPart.part1;
                break;
        }
    }

    /// <summary>
    /// The indices follow OtherModelId. Only myUserInfo is kept from the user model at index 4.
    /// </summary>
    public override void InjectOtherModels(List<IModel> modelsI)
    {
        model = modelsI[0] as MercenaryModel;
        instanceModel = modelsI[1] as InstanceModel;
        heroModel = modelsI[2] as HeroModel;
        guideModel = modelsI[3] as GuideModel;
        myUserInfo = (modelsI[4] as UserModel).myUserInfo;
    }

    public void UpdateTopPanel(int weekGold, int dayGold)
    {
        // Appending string.Empty turns each int into its text.
        txtDayGold.text = dayGold + string.Empty;
        txtWeekGold.text = weekGold + string.Empty;
    }

    public GameObject GetElement(string key)
    {
        GameObject result = null;
        result = Find(key);
        return result;
    }

    public bool Showing()
    {
        return isShowing;
    }

    public void CheckGuideOnClose()
    {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE));
    }

    /// <summary>
    /// The name sent here must equal the one passed to SetGuidePanelByType in RegisterGuidePanel,
    /// so the guide can tie the check to this panel.
    /// </summary>
    public void CheckGuideState()
    {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "MercenaryMainPanel"));
    }

    public void RegisterGuidePanel()
    {
        Battle.Singleton<GuideManager>.inst.SetGuidePanelByType("MercenaryMainPanel", this);
    }
}
