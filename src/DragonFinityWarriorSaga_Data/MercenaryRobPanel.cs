/*
 * Shows a popup describing a rob target and reports the player's choice back to its listeners.
 * ShowRobInfo fills the labels from a MercenaryInfo and a server reply, renders the target's 3D
 * model, lists its defending heroes, then opens the panel. Either button closes the panel, but
 * only the rob button dispatches EVENT_REQUEST_LOCK with the stored user id. The guide system is
 * hooked in: the panel registers itself with GuideManager and notifies GuideModel after the
 * opening tween and on close.
 */
using System.Collections;
using System.Collections.Generic;
using Interface.Base;
using pb;
using UnityEngine;

public class MercenaryRobPanel : PopContainer, IGuideView
{
    /// <summary>
    /// Dispatched only by the rob button; the event payload is readyRobUserId.
    /// </summary>
    public const string EVENT_REQUEST_LOCK = "eventRequestLock";

    private UILabel txtName;

    private UILabel txtPower;

    private UILabel txtAward;

    private UILabel txtCost;

    private UILabel txtRobTimes;

    private GameObject heroBar;

    private UIButton btnCancel;

    private UIButton btnRob;

    private UITexture texModel;

    private UILabel txtLv;

    private UISprite spHead;

    /// <summary>
    /// Set by each ShowRobInfo call and read when the rob button is clicked, so it always refers to
    /// the most recently shown target.
    /// </summary>
    private long readyRobUserId;

    /// <summary>
    /// Ensures child lookups and listener binding run only once, however many times ShowRobInfo is
    /// called.
    /// </summary>
    private bool isInit;

    private HeroModel heroModel;

    private GuideModel guideModel;

    private MercenaryModel model;

    private void Init()
    {
        if (isInit)
        {
            return;
        }
        Start();
        isInit = true;
        btnCancel = GameUITools.FindChild<UIButton>(gameObject, "btn_cancel");
        btnRob = GameUITools.FindChild<UIButton>(gameObject, "btn_rob");
        txtName = GameUITools.FindChild<UILabel>(gameObject, "txt_name");
        txtPower = GameUITools.FindChild<UILabel>(gameObject, "txt_power");
        txtAward = GameUITools.FindChild<UILabel>(gameObject, "txt_award");
        txtCost = GameUITools.FindChild<UILabel>(gameObject, "txt_cost");
        txtRobTimes = GameUITools.FindChild<UILabel>(gameObject, "txt_robTimes");
        txtLv = FindChild<UILabel>("txt_lv");
        spHead = FindChild<UISprite>("sp_head");
        heroBar = GameUITools.FindChild(gameObject, "hero");
        txtCost.text = "体力消耗：[ff5400]" + 6;
        texModel = FindChild<UITexture>("model");
        // Both buttons share one handler, which tells them apart by GameObject name.
        UIEventListener.Get(btnCancel.gameObject).onClick = OnClick;
        UIEventListener.Get(btnRob.gameObject).onClick = OnClick;
        RegisterGuidePanel();
    }

    protected override void ToShow()
    {
        isShowTweenDown = true;
        base.ToShow();
        // ToShow also runs on hide; when the panel is not showing, the model texture is released
        // and the guide is told the panel closed.
        if (!isShowing)
        {
            Battle.Singleton<UIModelDisplay>.inst.Destroy(texModel);
            CheckGuideOnClose();
        }
    }

    protected override void OnTweenFinish()
    {
        base.OnTweenFinish();
        // The guide state is checked only once the opening tween has finished, so guide targets
        // are queried after the panel is in place.
        if (isShowing)
        {
            CheckGuideState();
        }
    }

    private IEnumerator DelayCheckGuideState(float delay)
    {
        yield return new WaitForSeconds(delay);
        CheckGuideState();
    }

    public void ShowRobInfo(MercenaryInfo info, pb.sc_16203 sc)
    {
        // Setup happens lazily here, so the panel can be shown without any earlier initialisation
        // call.
        Init();
        readyRobUserId = info.id;
        txtName.text = info.name;
        txtAward.text = "可掠夺收获：[ffffff]" + sc.copper;
        txtRobTimes.text = "被掠夺次数：[ff5400]" + sc.rob_cnt + "/" + 3;
        txtPower.text = "战斗力：" + sc.team_cap;
        txtLv.text = info.teamLv + string.Empty;
        IconUtils.LoadIcon(spHead, info.headId);
        MercenaryTemplate mercenaryTemplate = model.GetMercenaryTemplate(info.type);
        // The first row of show_arg must hold at least three numeric entries, which become the
        // model's x, y and z; otherwise indexing or float.Parse throws.
        string[,] array = TemplateUtil.ParseFieldTo2DArray(mercenaryTemplate.show_arg);
        Vector3 showPosition = new Vector3(float.Parse(array[0, 0]), float.Parse(array[0, 1]), float.Parse(array[0, 2]));
        Battle.Singleton<UIModelDisplay>.inst.Show(texModel, mercenaryTemplate.model_id, showPosition, new Vector3(0f, 90f, 0f), "CommonState.idle");
        // A null or empty defender list still calls ShowHero with an empty list, which clears
        // slots left over from a previous target.
        if (info.defendInfos != null && info.defendInfos.Count > 0)
        {
            List<BaseHeroInfo> list = new List<BaseHeroInfo>();
            for (int i = 0; i < info.defendInfos.Count; i++)
            {
                battle_element battle_element = info.defendInfos[i];
                // The template is resolved from both the template id and the star level.
                HeroTemplate heroTemplate = heroModel.GetHeroTemplate(battle_element.hero_tmplID, battle_element.star_lv);
                HeroInfo heroInfo = new HeroInfo(battle_element.hero_id, heroTemplate);
                heroInfo.tId = battle_element.hero_tmplID;
                heroInfo.level = battle_element.hero_lv;
                heroInfo.starLv = battle_element.star_lv;
                heroInfo.qualityLv = battle_element.quality_lv;
                list.Add(heroInfo);
            }
            HeroHelper.ShowHero(heroBar, 5, list);
        }
        else
        {
            HeroHelper.ShowHero(heroBar, 5, new List<BaseHeroInfo>());
        }
        Show(true);
    }

    private void OnClick(GameObject target)
    {
        // The panel closes before the event is sent, for both buttons.
        Show(false);
        if (target.name == "btn_rob")
        {
            DispatchEvent(new CustomEvent(EVENT_REQUEST_LOCK, readyRobUserId));
        }
    }

    public override int[] OtherModelId
    {
        get
        {
            int[] result = new int[]
            {
                (int)EnumModel.Id.hero,
                (int)EnumModel.Id.guide,
                (int)EnumModel.Id.mercenary
            };
            return result;
        }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        // The indices follow the order of OtherModelId: hero, guide, mercenary. A type mismatch
        // leaves the field null because `as` is used.
        heroModel = modelsI[0] as HeroModel;
        guideModel = modelsI[1] as GuideModel;
        model = modelsI[2] as MercenaryModel;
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

    public void CheckGuideState()
    {
        // The name passed here matches the key used in RegisterGuidePanel, so the guide can map
        // the event to this panel.
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "MercenaryRobPanel"));
    }

    public void RegisterGuidePanel()
    {
        Battle.Singleton<GuideManager>.inst.SetGuidePanelByType("MercenaryRobPanel", this);
    }
}
