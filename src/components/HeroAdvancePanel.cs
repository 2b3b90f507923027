/*
 * Full-screen popup shown after a hero advances in quality. ShowAdvanceInfo initializes once and
 * opens the panel. It fills the old and new hp, power and hero icons, an optional new-skill block,
 * a 3D model rendered to a texture, two effects and the attribute change animation. Closing hides
 * the panel and releases the model, effects and animation. The panel registers itself with
 * GuideManager and sends guide checks through the injected GuideModel: its own state once the
 * opening tween finishes, and the HeroInfoPanel state otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Interface.Base;
using Battle;

public class HeroAdvancePanel : PopContainer, IGuideView
{
    private UILabel txtOldHp;
    private UILabel txtNewHp;
    private UILabel txtOldPower;
    private UILabel txtNewPower;
    private UIButton btnClose;
    private GameObject skill;
    private UILabel txtSkillName;
    private UILabel txtSkillDesc;
    private UITexture modelTexture;
    private UIEffectDisplay effect;
    private UISprite sp_category;
    private GameObject spModelBg;
    private UISprite skillIcon;
    private UISprite iconQuality;
    private UILabel txtName;
    private UILabel txtLv;
    private GameObject star;
    private GameObject oldIcon;
    private GameObject newIcon;
    private GameObject attr;
    GuideModel guideModel;
    HeroPromote heroPromote;

    UIEffectDisplay effect2;

    bool isInit;

    /// <summary>
    /// Caches widgets, adds the effect and HeroPromote components, and registers with the guide
    /// only once, since AddComponent on a second run would attach extra copies.
    /// </summary>
    public void Init()
    {
        if(isInit)
        {
            return;
        }
        isInit = true;

        txtOldHp = this.Find<UILabel>("txt_hp_old");
        txtNewHp = this.Find<UILabel>("txt_hp_new");
        txtOldPower = this.Find<UILabel>("txt_power_old");
        txtNewPower = this.Find<UILabel>("txt_power_new");

        modelTexture = this.Find<UITexture>("model");
        effect = FindChild("effect").AddComponent<UIEffectDisplay>();
        effect2 = FindChild("tex").AddComponent<UIEffectDisplay>();
        modelTexture.shader = Shader.Find("Unlit/Premultiplied Colored");

        sp_category = this.Find<UISprite>("type");
        spModelBg = Find("bg_model");

        txtName = GameUITools.FindChild<UILabel>(gameObject, "txt_name");
        txtLv = GameUITools.FindChild<UILabel>(gameObject, "txt_lv");
        star = GameUITools.FindChild(gameObject, "star");
        oldIcon = Find("hero_old");
        newIcon = Find("hero_new");
        skill = Find("skill");
        attr = Find("attr");

        txtSkillName = GameUITools.FindChild<UILabel>(skill, "txt_name");
        txtSkillDesc = GameUITools.FindChild<UILabel>(skill, "txt_desc");
        skillIcon = GameUITools.FindChild<UISprite>(skill, "icon");
        iconQuality = GameUITools.FindChild<UISprite>(skill, "icon_quality");

        btnClose = this.Find<UIButton>("btn_close");
        EventDelegate.Add(btnClose.onClick, OnCloseClick);

        heroPromote = gameObject.AddComponent<HeroPromote>();
        heroPromote.from = new Vector3(-194f, 55f);
        heroPromote.to = new Vector3(-194f, 140f);

        RegisterGuidePanel();
    }

    //注入其它model
    public override int[] OtherModelId
    {
        get
        {
            return new int[] {
                (int)EnumModel.Id.guide
            };
        }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        guideModel = modelsI[0] as GuideModel;
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        isShowTweenDown = true; //反向打开弹出框动画
        base.ToShow();

        // When isShowing is false after base.ToShow, the guide rechecks HeroInfoPanel instead of
        // this panel.
        if(!isShowing)
        {
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "HeroInfoPanel"));
        }
        else
        {

        }
    }

    //弹出框动画结束后再检测指引状态
    protected override void OnTweenFinish()
    {
        base.OnTweenFinish();

        // Only a tween that ends with the panel showing triggers a check of this panel's guide
        // state.
        if(isShowing)
        {
            CheckGuideState();
        }
    }

    IEnumerator DelayCheckGuideState(float delay)
    {
        yield return new WaitForSeconds(delay);

        CheckGuideState();
    }

    public void ShowAdvanceInfo(AdvanceInfo info)
    {
        Init();
        // Init must run before the label writes, since the widget fields stay null until it has
        // cached them.
        Show(true);

        txtLv.text = info.heroInfo.level + "";
        // Old values come from the snapshot taken before advancing (prevAttr, prevPower,
        // prevQuality); new ones come from the current hero, with hp truncated to int.
        txtOldHp.text = (int)info.prevAttr.hp + "";
        txtNewHp.text = (int)info.heroInfo.battleAttribute.hp + "";
        txtOldPower.text = info.prevPower + "";
        txtNewPower.text = info.heroInfo.power + "";
        // GetQualityLevelText appends the colored '+N' suffix, or nothing for a base quality.
        txtName.text = info.heroInfo.name + HeroHelper.GetQualityLevelText(info.heroInfo.qualityLv);

        sp_category.spriteName = HeroHelper.GetCategoryIconName(info.heroInfo.category);
        HeroHelper.ShowHeroModelFrame(spModelBg, info.heroInfo.qualityLv);
        HeroHelper.ShowStar(star, 5, info.heroInfo.starLv, "icon-xingxing1-b", "icon-xingxing1-a");
        HeroHelper.ShowHeroIcon(oldIcon, info.heroInfo.heroTemplate.icon, false, info.prevQuality, info.heroInfo.level, info.heroInfo.starLv);
        HeroHelper.ShowHeroIcon(newIcon, info.heroInfo.heroTemplate.icon, false, info.heroInfo.qualityLv, info.heroInfo.level, info.heroInfo.starLv);

        // The skill block shows only when both name and description are non-empty; without it, the
        // attribute block moves down 60 units.
        if(!string.IsNullOrEmpty(info.skillName) && !string.IsNullOrEmpty(info.skillDesc))
        {
            attr.transform.localPosition = Vector3.zero;
            txtSkillName.text = "新技能：" + info.skillName;
            txtSkillDesc.text = info.skillDesc;
            IconUtils.LoadIcon(skillIcon, info.skillIcon);
            iconQuality.spriteName = ResConst.COMMON_NAME_DIC["color_" + info.skillType];
            skill.SetActive(true);
        }
        else
        {
            attr.transform.localPosition = new Vector3(0, -60f);
            skill.SetActive(false);
        }

        //模型
        string[,] showArgs = TemplateUtil.ParseFieldTo2DArray(info.heroInfo.heroTemplate.show_arg);
        // show_arg must parse to at least two rows of three numbers: row 0 is the model position
        // and row 1 its rotation; float.Parse throws on a malformed entry.
        Vector3 modelPos = new Vector3(float.Parse(showArgs[0, 0]), float.Parse(showArgs[0, 1]), float.Parse(showArgs[0, 2]));
        Vector3 modelRot = new Vector3(float.Parse(showArgs[1, 0]), float.Parse(showArgs[1, 1]), float.Parse(showArgs[1, 2]));
        Singleton<UIModelDisplay>.inst.Show(
            modelTexture, 
            info.heroInfo.modelId,
            modelPos, 
            modelRot,
            "CommonState.win",
            null,
            false
        );

        effect.PlayEffect(16004, new Vector3(0, 0, 5));
        effect2.PlayEffect(16001, new Vector3(0, 0, 5));

        heroPromote.ShowAttrChange(info.compensationAttr);
    }

    void OnCloseClick()
    {
        // Hides first, then releases the model texture, both effects and the attribute animation;
        // ShowAdvanceInfo sets them up again on the next open.
        Show(false);

        //模型
        Singleton<UIModelDisplay>.inst.Destroy(modelTexture);
        effect.DestroyEffect();
        effect2.DestroyEffect();
        heroPromote.Clear();
    }

    protected override bool fullScreen
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Lets the guide look up a child of this panel by key.
    /// </summary>
    public GameObject GetElement(string key)
    {
        GameObject gameObject = null;
        gameObject = Find(key);
        return gameObject;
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
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "HeroAdvancePanel"));
    }

    public void RegisterGuidePanel()
    {
        // Registering under this key lets GuideManager reach this panel through IGuideView.
        Singleton<GuideManager>.inst.SetGuidePanelByType("HeroAdvancePanel", this);
    }
}
