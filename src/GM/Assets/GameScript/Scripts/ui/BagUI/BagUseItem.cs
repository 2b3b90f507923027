/*
 * Shows one hero's card in the bag's item-use list: icon, quality frame, category mark, name,
 * level, star count and an experience bar, plus a full marker when experience cannot grow further.
 * Awake looks up the child widgets. Model injection takes the bag, hero, user and army models,
 * picks the hero by heroId and subscribes to its expUpdate event. Every repaint goes through
 * UpdateShow, which returns early until both the bag and hero models are injected. When the level
 * differs from the last one seen, it plays a level-up tween and a one-second effect.
 */
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;

public class BagUseItem : UIContainer
{
    private BagModel model;
    private HeroModel heroModel;
    private MyUserInfo myUserInfo;
    private BattleArmyModel battleArmyModel;
    private UILabel heroName;
    private UILabel expFull;
    private UILabel lv;
    private UISprite icon;
    private UISprite color;
    private UISprite type;
    private UIProgressBar progressBar;
    private UIGrid uiGrid;
    private GameObject full;
    private ToPlayTween lvUp;
    private UIEffectDisplay fullExpEffect;

    private long _heroId;

    public long heroId
    {
        get { return _heroId; }
        set
        {
            _heroId = value;
            UpdateShow();
        }
    }

    private HeroInfo heroInfo;
    /// <summary>
    /// Level seen on the previous refresh; -1 means none yet, so the first refresh adopts the
    /// current level and is never treated as a level-up.
    /// </summary>
    private int oldLv = -1;

    private void UpdateShow(IEvent obj = null)
    {
        if (model == null || heroModel == null)
        {
            return;
        }

        IconUtils.LoadIcon(icon, heroInfo.heroTemplate.icon);
        color.spriteName = ResConst.COMMON_NAME_DIC["quality_rect_" + heroInfo.qualityLv];
        type.spriteName = ResConst.COMMON_NAME_DIC["category_" + heroInfo.heroTemplate.category];
        heroName.text = heroInfo.heroTemplate.name;
        lv.text = heroInfo.level + "";
        int starLevel = heroInfo.heroTemplate.star_level;
        GameUITools.GridChildNum(uiGrid, starLevel);
        HeroExpTemplate expTemplate = heroModel.GetHeroExpTemplate(heroInfo.level);
        // Fill ratio is current exp over the exp this level needs, e.g. 30 of 120 gives 0.25; the
        // float cast keeps the division fractional.
        progressBar.value = (float)heroInfo.exp/expTemplate.exp;
        TeamTemplate teamTemplate = battleArmyModel.GetTeamTemplate(myUserInfo.teamLevel + "");
        // With no team template for the player's team level, the hero is shown as full.
        if (teamTemplate == null)
        {
            full.SetActive(true);
        }
        else if (heroInfo.exp == expTemplate.exp && heroInfo.level >= teamTemplate.team_level)//经验满
        {
            full.SetActive(true);
        }
        else
        {
            full.SetActive(false);
        }

        if (oldLv == -1)
        {
            oldLv = heroInfo.level;
        }
        // A level change since the last refresh shows the level-up tween and starts an effect that
        // a timer destroys one second later.
        if (oldLv != heroInfo.level)
        {
            lvUp.gameObject.SetActive(true);
            lvUp.isPlay = true;
            fullExpEffect.PlayEffect(16514, new Vector3(0, -0.25f, 0.301f));
            TimerUtils.ins.AddTask(1f, delegate()
            {
                fullExpEffect.DestroyEffect();
            });
        }
        else
        {
            lvUp.gameObject.SetActive(false);
        }
        oldLv = heroInfo.level;
    }

    void Awake()
    {
        heroName = Find<UILabel>("name");
        expFull = Find<UILabel>("expFull");
        lv = Find<UILabel>("lv");
        icon = Find<UISprite>("icon");
        color = Find<UISprite>("color");
        type = Find<UISprite>("type");
        progressBar = Find<UIProgressBar>("ProgressBar");
        uiGrid = Find<UIGrid>("Grid");
        full = Find("full");
        full.SetActive(false);
        lvUp = Find<ToPlayTween>("lvUp");
        fullExpEffect = Find<UIEffectDisplay>("fullExpEffect");
    }

    void OnTooltip(bool show)
    {
        if (show)
        { 
        }
    }

    public override void Start()
    {
        base.Start();
    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.bag; }
    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as BagModel;
    }

    public override int[] OtherModelId
    {
        get { return new[]{ (int)EnumModel.Id.hero, (int)EnumModel.Id.user, (int)EnumModel.Id.battleArmy }; }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        heroModel = modelsI[0] as HeroModel;
        // heroInfo is looked up with heroId as it stands at injection, so heroId must be assigned
        // before this runs.
        heroInfo = heroModel.heroInfoMap[heroId];
        UserModel userModel = modelsI[1] as UserModel;
        myUserInfo = userModel.myUserInfo;
        battleArmyModel = modelsI[2] as BattleArmyModel;
        // Exp changes on the hero repaint this card through the same UpdateShow.
        heroInfo.AddEventListener("expUpdate", UpdateShow);
        UpdateShow();
    }
}
