/*
 * Main-city NPC guide panel with two parts: a collapsible grid of buttons, one per open NPC
 * template with a button name, and a single NPC model with talk text. The framework injects the
 * models, and InjectOtherModels subscribes to team-level and notice updates. Both refresh methods
 * return early while the panel is hidden or before the guard model arrives, so ToShow rebuilds
 * both parts each time the panel becomes visible. Clicking a button or the model asks CastleModel
 * to guide to that NPC's option. Hiding the panel destroys the rendered model.
 */
using UnityEngine;
using System.Collections.Generic;
using Interface.Base;
using pb;

//主城右下角NPC导航面板
public class MainNpcGuidePanel : PopContainer
{
    private MainViewModel model;
    private HeroModel heroModel;
    private GuardModel guardModel;
    private UserModel userModel;
    private CastleModel castleModel;
    private AlchemyModel alchemyModel;
    private TheWellOfEtemityModel theWellOfEtemityModel;
    private PirateBattleModel pirateBattleModel;
    private RankMatchModel rankMatchModel;
    private MercenaryModel mercenaryModel;
    private LoginModel loginModel;

    private UIContainer btnNpcTem;
    private UIButton btnState_0;
    private UIButton btnState_1;
    private TweenPosition btnPanelTween;
    private UIScrollView scrollView;
    private UIGrid uiGrid;
    //Npc形象
    private UITexture modelTexture;
    private UILabel labTalk;

    //当前显示的npc对象
    private NpcTemplate currNpcTemplate;

    private GameObject npcBtnPanel;
    private GameObject npcIconPanel;

    /// <summary>
    /// True while the button panel is collapsed. OnBtnState0 and OnBtnState1 check it so that
    /// repeated clicks do not replay the tween.
    /// </summary>
    private bool isBtnPanelHide;

    void Awake()
    {
        npcBtnPanel = Find("npcBtnPanel");
        btnNpcTem = this.Find<UIContainer>("btnNpc");
        btnState_0 = this.Find<UIButton>("btnState_0");
        btnState_1 = this.Find<UIButton>("btnState_1");
        btnPanelTween = this.Find<TweenPosition>("npcBtnPanel");
        scrollView = this.Find<UIScrollView>("Scroll View");
        uiGrid = this.Find<UIGrid>("Grid");
        // Custom sorting makes Reposition order the generated buttons through OnSortBtn.
        uiGrid.sorting = UIGrid.Sorting.Custom;
        uiGrid.onCustomSort = OnSortBtn;

        btnState_0.gameObject.SetActive(true);
        btnState_1.gameObject.SetActive(false);

        UIEventListener.Get(btnState_0.gameObject).onClick = OnBtnState0;
        UIEventListener.Get(btnState_1.gameObject).onClick = OnBtnState1;

        npcIconPanel = Find("npcIconPanel");
        modelTexture = this.Find<UITexture>("model");
        labTalk = this.Find<UILabel>("labTalk");
        UIEventListener.Get(npcIconPanel.gameObject).onClick = OnClickModel;
    }
    /// <summary>
    /// Sorts ascending by sort_num, so a template with sort_num 3 goes before one with 5. Both
    /// children are expected to carry an NpcTemplate in date.
    /// </summary>
    int OnSortBtn(Transform x, Transform y)
    {
        NpcTemplate a = x.GetComponent<UIContainer>().date as NpcTemplate;
        NpcTemplate b = y.GetComponent<UIContainer>().date as NpcTemplate;

        if (b.sort_num < a.sort_num)
        {
            return 1;
        }
        else if (b.sort_num > a.sort_num)
        {
            return -1;
        }
        return 0;
    }
    //点击人物形象
    void OnClickModel(GameObject go)
    {
        // Nothing is set until OnUpdateShowIconPanel has picked a template, so early clicks do
        // nothing.
        if (currNpcTemplate != null)
        {
            castleModel.GuideToNpc(currNpcTemplate.option_id, false, true);
        }
    }
    //隐藏npc按钮面板
    void OnBtnState0(GameObject go = null)
    {
        if (isBtnPanelHide)
        {
            return;
        }
        isBtnPanelHide = true;
        btnState_0.gameObject.SetActive(false);
        btnState_1.gameObject.SetActive(true);

        // Forward play is used to hide the panel and reverse play in OnBtnState1 to show it.
        // ResetToBeginning starts each forward run from the tween's start, and enabling the tween
        // lets it run again after an earlier run finished.
        btnPanelTween.ResetToBeginning();
        btnPanelTween.PlayForward();
        btnPanelTween.enabled = true;
    }
    //显示npc按钮面板
    void OnBtnState1(GameObject go = null)
    {
        if (!isBtnPanelHide)
        {
            return;
        }
        isBtnPanelHide = false;
        btnState_0.gameObject.SetActive(true);
        btnState_1.gameObject.SetActive(false);

        btnPanelTween.PlayReverse();
        btnPanelTween.enabled = true;
    }
    protected override void ToShow()
    {
        base.ToShow();
        // On each show, the button panel starts collapsed and both parts are rebuilt. On hide, the
        // rendered NPC model is released.
        if (isShowing)
        {
            OnBtnState0(null);
            OnUpdateShowBtnPanel();
            OnUpdateShowIconPanel();
        }
        else
        {
            Battle.Singleton<UIModelDisplay>.inst.Destroy(modelTexture, null);
        }
    }

    //显示npc模型
    void ShowModel(int modelId)
    {
        if (isShowing)
        {
            // Any model already rendered on the texture is destroyed first, so only one is
            // displayed.
            Battle.Singleton<UIModelDisplay>.inst.Destroy(modelTexture, null);
            Battle.Singleton<UIModelDisplay>.inst.Show(modelTexture, modelId,  new Vector3(0, -1.14f, 0.73f), new Vector3(0, -180, 0), "CommonState.idle", null, false);
        }
    }
    public override void Start()
    {
        base.Start();
    }
    public override int ModelId
    {
        get { return (int)EnumModel.Id.mainview; }
    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as MainViewModel;
    }

    public override int[] OtherModelId
    {
        get
        {
            // The order must match the indices read in InjectOtherModels: hero at 0 through login
            // at 9.
            return new int[] {
               (int)EnumModel.Id.hero,
               (int)EnumModel.Id.guard,
               (int)EnumModel.Id.user,
               (int)EnumModel.Id.castle,
               (int)EnumModel.Id.alchemy,
               (int)EnumModel.Id.the_well_of_etemity,
               (int)EnumModel.Id.pirateBattle,
               (int)EnumModel.Id.rankMatch,
               (int)EnumModel.Id.mercenary,
               (int)EnumModel.Id.login,
            };
        }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        heroModel = modelsI[0] as HeroModel;
        guardModel = modelsI[1] as GuardModel;
        userModel = modelsI[2] as UserModel;
        castleModel = modelsI[3] as CastleModel;
        alchemyModel = modelsI[4] as AlchemyModel;
        theWellOfEtemityModel = modelsI[5] as TheWellOfEtemityModel;
        pirateBattleModel = modelsI[6] as PirateBattleModel;
        rankMatchModel = modelsI[7] as RankMatchModel;
        mercenaryModel = modelsI[8] as MercenaryModel;
        loginModel = modelsI[9] as LoginModel;

        // Team-level and notice changes can unlock NPCs or change counts, so either event
        // refreshes both parts. Dispose removes these same four listeners.
        userModel.myUserInfo.AddEventListener(MyUserInfo.EVENT_USER_INFO_UPDATE_TEAM_LEVEL, OnUpdateShowBtnPanel);
        userModel.myUserInfo.AddEventListener(MyUserInfo.EVENT_USER_INFO_UPDATE_TEAM_LEVEL, OnUpdateShowIconPanel);
        userModel.AddEventListener(UserModel.UPDATE_NOTICE_INFOS, OnUpdateShowBtnPanel);
        userModel.AddEventListener(UserModel.UPDATE_NOTICE_INFOS, OnUpdateShowIconPanel);
        // Initial fill. It does nothing if the panel is not showing yet, in which case ToShow
        // fills it later.
        OnUpdateShowBtnPanel();
        OnUpdateShowIconPanel();
    }

    //更新箭头下拉面板
    void OnUpdateShowBtnPanel(IEvent obj=null)
    {
        if (guardModel ==null || !isShowing)
        {
            return;
        }
        // Buttons are rebuilt from scratch on every refresh.
        GameUITools.ClearChild(uiGrid.gameObject);
        Dictionary<string, System.Object> dict = guardModel.npcTemplateDict;
        foreach (NpcTemplate npcTem in dict.Values)
        {
            // A template gets a button only if btn_name is non-empty and open_lv, parsed as an
            // int, is at most the team level. For example, open_lv "10" with team level 9 is
            // skipped.
            if (npcTem.btn_name != string.Empty && int.Parse(npcTem.open_lv) <= userModel.myUserInfo.teamLevel)
            {
                UIContainer newBtn = GameUITools.AddNewChild<UIContainer>(uiGrid.gameObject, btnNpcTem.gameObject);
                newBtn.date = npcTem;
                UILabel label = newBtn.Find<UILabel>("Label");
                label.text = npcTem.btn_name;
                UISprite red = newBtn.Find<UISprite>("red");
                red.gameObject.SetActive(false);

                // The notice entry matching this template's times_type, or null. A lit entry turns
                // on the red dot.
                notice_info info = GetNoticeInfo(npcTem.times_type);
                if (info != null && info.light)
                {
                    red.gameObject.SetActive(true);
                }

                // Templates with guide_times 1 append left/total counts, and each count is wrapped
                // in red markup when it is zero. With left 0 and total 3, the label becomes
                // name([ff0000]0[-]/3).
                if (info != null && npcTem.guide_times == 1)
                {
                    string temp = info.left+"";
                    if (info.left == 0)
                    {
                        temp = "[ff0000]" + temp + "[-]";
                    }
                    string temp2 = info.total + "";
                    if (info.total == 0)
                    {
                        temp2 = "[ff0000]" + temp2 + "[-]";
                    }
                    label.text = npcTem.btn_name + "(" + temp + "/" + temp2 + ")";
                }

                UIEventListener.Get(newBtn.gameObject).onClick = OnClickBtnNpc;
            }
        }
        // Reposition applies OnSortBtn, and ResetPosition scrolls back to the start after the
        // content changes.
        uiGrid.Reposition();
        scrollView.ResetPosition();
    }

    void OnClickBtnNpc(GameObject go)
    {
        NpcTemplate npc = go.GetComponent<UIContainer>().date as NpcTemplate;
        castleModel.GuideToNpc(npc.option_id, false, true);
        // Collapses the button panel after starting the guide.
        OnBtnState0();
    }

    //更新图标面板
    void OnUpdateShowIconPanel(IEvent obj=null)
    {
        if (guardModel == null || !isShowing)
        {
            return;
        }
        // Collects templates that have a non-empty guide_id and are open at the current team
        // level.
        List<NpcTemplate> list = new List<NpcTemplate>();
        Dictionary<string, System.Object> dict = guardModel.npcTemplateDict;
        foreach (NpcTemplate npcTem in dict.Values)
        {
            if (npcTem.guide_id != string.Empty && int.Parse(npcTem.open_lv) <= userModel.myUserInfo.teamLevel)
            {
                list.Add(npcTem);
            }
        }
        list.Sort(OnSortNpcTemplate);

        // currNpcTemplate is not cleared first, so if nothing matches, the previous choice stays.
        // Among matches (the NPC_OPTION_YUAN_ZHENG template or any lit notice), the last one in
        // sorted order wins.
        foreach (NpcTemplate npcTem in list)
        {
            if(npcTem.option_id == NpcOptionConst.NPC_OPTION_YUAN_ZHENG)
            {
                currNpcTemplate = npcTem;
            }
            notice_info info = GetNoticeInfo(npcTem.times_type);
            if (info != null && info.light)
            {
                currNpcTemplate = npcTem;
            }
        }

        if (currNpcTemplate == null)
        {
            return;
        }
        ShowModel(currNpcTemplate.model);
        labTalk.text = currNpcTemplate.guide_text;
    }

    /// <summary>
    /// Linear search over noticeInfoDic values. It returns the first entry with the given type, or
    /// null.
    /// </summary>
    notice_info GetNoticeInfo(int type)
    {
        foreach (notice_info info in userModel.noticeInfoDic.Values)
        {
            if (info.type == type)
            {
                return info;
            }
        }
        return null;
    }
    /// <summary>
    /// Puts guide_id "0" first, then the rest in descending numeric order, so "3", "0", "7" sort as
    /// "0", "7", "3". Every guide_id must parse as an int.
    /// </summary>
    int OnSortNpcTemplate(NpcTemplate x , NpcTemplate y)
    {
        if (y.guide_id == "0" && x.guide_id != "0")
        {
            return 1;
        }
        else if (y.guide_id != "0" && x.guide_id == "0")
        {
            return -1;
        }

        if (int.Parse(y.guide_id) < int.Parse(x.guide_id))
        {
            return -1;
        }
        else if (int.Parse(y.guide_id) > int.Parse(x.guide_id))
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Clears the generated buttons before base disposal, then removes the four listeners added in
    /// InjectOtherModels.
    /// </summary>
    public override void Dispose()
    {
        if (uiGrid != null)
        {
            GameUITools.ClearChild(uiGrid.gameObject);
        }
        base.Dispose();
        if (userModel != null)
        {
            userModel.myUserInfo.RemoveEventListener(MyUserInfo.EVENT_USER_INFO_UPDATE_TEAM_LEVEL, OnUpdateShowBtnPanel);
            userModel.myUserInfo.RemoveEventListener(MyUserInfo.EVENT_USER_INFO_UPDATE_TEAM_LEVEL, OnUpdateShowIconPanel);
            userModel.RemoveEventListener(UserModel.UPDATE_NOTICE_INFOS, OnUpdateShowBtnPanel);
            userModel.RemoveEventListener(UserModel.UPDATE_NOTICE_INFOS, OnUpdateShowIconPanel);
        }
    }
}
