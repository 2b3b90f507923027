/*
 * Shows one hero on the victory screen: setting heroId or injecting the hero model calls
 * UpdateShow, which reads the hero's info and animates an experience bar from the value before
 * addExp to the current value. The bar start, the level-up marker and the label all depend on
 * addExp.
 */
using System.Collections.Generic;
using UnityEngine;
using Interface.Base;

/// <summary>
/// 英雄Item
/// </summary>
public class BattleWinHeroItem : UIContainer
{
    BattleModel model;
    HeroModel heroModel;

    //头像
    UISprite icon;
    //方框
    UISprite rect;
    //遮罩
    UISprite over;
    //经验条
    SliderStepChange expSliderMove;
    //星级列表
    UIGrid starGrid;
    //等级
    UILabel lv;
    //经验值
    public UILabel exp;
    //没有满级经验面板
    GameObject noFullExp;
    //已满级经验面板
    GameObject fullExp;
    //等级提升特效
    GameObject lvUp;
    //满级特效
    UIEffectDisplay fullExpEffect;

    private void Awake()
    {
        icon = this.Find<UISprite>("icon");
        rect = this.Find<UISprite>("rect");
        over = this.Find<UISprite>("over");
        expSliderMove = this.Find<SliderStepChange>("noFullExp/expSlider");
        starGrid = this.Find<UIGrid>("Grid");

        lv = this.Find<UILabel>("lv");
        exp = this.Find<UILabel>("noFullExp/exp");
        noFullExp = Find("noFullExp");
        fullExp = Find("fullExp");
        lvUp = Find("lvUp");
        fullExpEffect = this.Find<UIEffectDisplay>("fullExpEffect");
    }

    private long _heroId;
    public long heroId
    {
        get
        {
            return _heroId;
        }
        set
        {
            _heroId = value;
            UpdateShow();
        }
    }

    private void UpdateShow()
    {
        if (model == null && heroModel == null)
        {
            return;
        }

        // UpdateShow can run from both the heroId setter and InjectOtherModels; an unknown id
        // leaves the widgets untouched.
        HeroInfo info = heroModel.GetHeroInfo(heroId);
        if (info == null)
        {
            return;
        }

        IconUtils.LoadIcon(icon, info.heroTemplate.icon);
        rect.spriteName = ResConst.COMMON_NAME_DIC["quality_rect_" + info.qualityLv];
        over.spriteName = ResConst.COMMON_NAME_DIC["quality_over_" + info.qualityLv];
        GameUITools.GridChildNum(starGrid, info.heroTemplate.star_level);

        lv.text = info.level + "";

        //经验最大数值
        int maxExp = heroModel.GetHeroExpTemplate(info.level).exp;

        // Bar fractions are relative to the exp of the hero's current level. Example: maxExp 100,
        // exp 80, addExp 30 gives a bar moving from 0.5 to 0.8.
        expSliderMove.oldValue = (float)(info.exp - addExp) / (float)(maxExp);
        expSliderMove.tagValue = (float)info.exp / (float)(maxExp);
        // The full and not-full panels first reflect the pre-gain value and are switched to the
        // final value in onCallBack when the bar finishes.
        fullExp.SetActive(info.exp - addExp >= maxExp);
        noFullExp.SetActive(info.exp - addExp < maxExp);

        expSliderMove.onCallBack = delegate()
          {
              fullExp.SetActive(info.exp >= maxExp);
              noFullExp.SetActive(info.exp < maxExp);

              exp.text = "+" + addExp;
          };

        // A negative pre-gain value means the gain crossed a level boundary: exp 30 with addExp 50
        // gives -20, so the level-up marker is shown.
        if (addExp > 0 && info.exp - addExp < 0)
        {
            lvUp.SetActive(true);
        }

        #region 特效
        // The effect and its one-second removal timer depend on the level-up marker being active
        // in the hierarchy.
        if (lvUp.activeInHierarchy)
        {
            fullExpEffect.PlayEffect(16514, new Vector3(0,-0.25f,0.301f), null);
            TimerUtils.ins.AddTask(1f, delegate()
            {
                fullExpEffect.DestroyEffect();
            }, 1);
        }
        #endregion

        exp.text = "+" + (info.exp - addExp);


        expSliderMove.onUpdate = delegate()
          {
              // The label counts the gained exp as the bar moves: with the example above,
              // currValue 0.65 shows +15, reaching +30 at 0.8.
              exp.text = "+" + (int)(maxExp * expSliderMove.currValue - (info.exp - addExp));
          };
 
    }

    /// <summary>
    /// Exp gained in this battle; UpdateShow reads it, so it has to be assigned before heroId.
    /// </summary>
    public int addExp;

    public override void Start()
    {
        base.Start();
    }

    private void Update()
    {

    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.battle; }
    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as BattleModel;
    }

    public override int[] OtherModelId
    {
        get
        {
            return new int[] { (int)EnumModel.Id.hero };
        }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        heroModel = modelsI[0] as HeroModel;
        UpdateShow();
    }
}
