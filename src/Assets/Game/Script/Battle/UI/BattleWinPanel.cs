/*
 * Builds the victory summary after a battle: the framework injects the battle model and nine other
 * models, and UpdateShow, run on injection and whenever the panel is shown, picks a layout by
 * model.modelType. Modes 1 and 5 merge drops into an award grid and fill gold, stars and the retry
 * button; 3 shows mercenary gold and medals; 2 shows the pirate panel; 4 shows rank points and
 * stage change. Hero and award entries are created hidden and queued in heroItems and goodsItems,
 * which Update drains one entry each every fifth frame. Both buttons hide the panel, queue
 * follow-up instance panels for mode 1 and close the summary.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Interface.Base;
using pb;


/// <summary>
/// 战斗胜利界面
/// </summary>
public class BattleWinPanel : PopContainer,IGuideView
{
    BattleModel model;
    InstanceModel instanceModel;
    HeroModel heroModel;
    UserModel userModel;
    BattleArmyModel battleArmyModel;
    MercenaryModel mercenaryModel;
    BattleModel battleModel;
    RankMatchModel rankMatchModel;
    GuideModel guideModel;
    SoundModel soundModel;

    //再次按钮
    UIButton btnAgain;
    //回主城按钮
    UIButton btnBack;
    //显示按钮
    UIButton btnValue;
    //击杀成功显示combat_count, coin, boss_item
    GameObject instanceValue;
    UILabel instanceExpLab;
    LabelStepChange instanceGoldLab;
    //雇佣兵显示面板
    GameObject mercenaryValue;
    LabelStepChange mercenaryGoldLab;
    LabelStepChange mercenaryXunZhangLab;
    //海盗显示面板
    GameObject pirateValue;
    //排位赛显示面板
    GameObject rankmatchValue;
    UISprite hat;
    //段位显示面板
    GameObject phase;
    UISprite phase0;
    UISprite phase1;
    UISprite phaseType0;
    UISprite phaseType1;
    //seasonType, new_point
    UILabel rankPoint;
    UILabel rankAddPoint;
    //获奖列表模板
    UIContainer awardItemTem;
    //英雄ItemTem
    GameObject heroItemTem;
    //奖励列表
    UIGrid awardGrid;
    //英雄列表
    UIGrid heroGrid;
    //队伍昵称
    UILabel teamName;
    //队伍经验条
    SliderStepChange teamSlider;

    public BattleWinPanel()
    {
    }

    private void Awake()
    {
        btnAgain = this.Find<UIButton>("btnAgain");
        btnBack = this.Find<UIButton>("btnBack");
        btnValue = this.Find<UIButton>("btnValue");
        #region 暂时隐藏
        // The value button is hidden as soon as the panel wakes and gets no click handler here.
        btnValue.gameObject.SetActive(false);
        #endregion

        #region 击杀成功显示combat_count, coin, boss_item
        instanceValue = Find("instanceValue");
        instanceExpLab = this.Find<UILabel>("instanceValue/Child/exp");
        instanceGoldLab = this.Find<LabelStepChange>("instanceValue/Child/gold");

        #endregion

        #region 雇佣兵显示面板
        mercenaryValue = Find("mercenaryValue");
        mercenaryGoldLab = this.Find<LabelStepChange>("mercenaryValue/Child/gold");
        mercenaryXunZhangLab = this.Find<LabelStepChange>("mercenaryValue/Child/xunzhang"); 
        #endregion

        #region 海盗显示面板
        pirateValue = Find("pirateValue"); 
        #endregion

        #region 排位赛显示面板
        rankmatchValue = Find("rankmatchValue");
        hat = this.Find<UISprite>("hat");

        //段位显示
        phase = Find("phase");
        phase0 = this.Find<UISprite>("phase0");
        phase1 = this.Find<UISprite>("phase1");
        phaseType0 = this.Find<UISprite>("phaseType0");
        phaseType1 = this.Find<UISprite>("phaseType1");

        //seasonType,new_point
        rankPoint = this.Find<UILabel>("rankmatchValue/Child/point");
        rankAddPoint = this.Find<UILabel>("rankmatchValue/Child/addPoint");
        #endregion

        awardGrid = this.Find<UIGrid>("Scroll View/Grid");
        // These NGUI grids keep inactive children in the layout, so items created hidden and
        // revealed later by Update already have their positions.
        awardGrid.hideInactive = false;
        awardItemTem = this.Find<UIContainer>("awardItem");

        heroGrid = this.Find<UIGrid>("heroGrid");
        heroGrid.hideInactive = false;
        heroItemTem = Find("heroItem");
        // Adding the component to the template means copies made from it carry a BattleWinHeroItem
        // for UpdateShow to configure.
        heroItemTem.AddComponent<BattleWinHeroItem>();

        headIcon = this.Find<UISprite>("headIcon");
        teamName = this.Find<UILabel>("teamName");
        teamSlider = this.Find<SliderStepChange>("teamExp");
        teamSlider.speed = 0.05f;

        UIEventListener.Get(btnAgain.gameObject).onClick = OnAgain;
        UIEventListener.Get(btnBack.gameObject).onClick = OnBack;
        // Order matters for the star display: the first battleEvaluate entries are shown, so an
        // evaluation of 2 shows star_1 and star_0.
        starList = this.Find<UISprite>(new string[] { "star_1", "star_0", "star_2" });
        starPlay = gameObject.AddComponent<ToPlayTween>();
        winRing = this.Find<UIEffectDisplay>("winRing");

        RegisterGuidePanel();
    }

    /// <summary>
    /// Hides the panel, queues the block panel for instance battles, marks guide step 29 complete
    /// if it is not already, and closes the summary last.
    /// </summary>
    private void OnBack(GameObject go)
    {
        Show(false);

        #region 判断是否打开地精神秘商店,打开副本入口
        if (model.modelType == 1)
        {
            // isHasDiJing is read when the callback runs, not when the button is pressed, and a
            // true value suppresses the panel.
            instanceModel.sceneReadyCallBacks.Add(delegate
            {
                //有地精神秘商店不打开
                if (!model.isHasDiJing)
                {
                    instanceModel.OpenBlockPanel();
                }
            });
        }
        #endregion

        //新手引导关闭对应界面时发送事件
        if (!Battle.Singleton<GuideManager>.inst.GetGuideState(29))
        {
            guideModel.SetGuideComplete(29);
        }

        model.CloseBattleSumup();
    }

    /// <summary>
    /// Same flow as OnBack, except the queued callback reopens the instance view for
    /// instancePanleId instead of the block panel, and no guide step is touched.
    /// </summary>
    private void OnAgain(GameObject go)
    {
        Show(false);

        #region 判断是否打开地精神秘商店
        if (model.modelType == 1)
        {
            instanceModel.sceneReadyCallBacks.Add(delegate
            {
                //有地精神秘商店不打开
                if (!model.isHasDiJing)
                {
                    instanceModel.OpenInstanceView(instanceModel.instancePanleId);
                }
            });
        }
        #endregion

        model.CloseBattleSumup();
    }


    ToPlayTween starPlay;
    UIEffectDisplay winRing;
    UISprite headIcon;
    /// <summary>
    /// The branches read isShowing after base.ToShow: when false, the guide close check runs and
    /// the ring effect is destroyed; when true, the ring effect plays, then UpdateShow rebuilds the
    /// content and the open sound plays.
    /// </summary>
    protected override void ToShow()
    {
        isShowCoverPanel = true;
        base.ToShow();

        if (!isShowing)
        {
            CheckGuideOnClose();
        }

        #region 显示胜利动画
        if (isShowing)
        {
            winRing.PlayEffect(16001, new Vector3(0, 0, 5f), null);
        }
        else
        {
            winRing.DestroyEffect();
        }
        #endregion

        if (isShowing)
        {
            UpdateShow();
            PlaySound();
        }
    }


    private void PlaySound()
    {
        // Returns quietly until the sound model is injected, since InjectOtherModels also calls
        // this.
        if (soundModel == null)
        {
            return;
        }
        SoundInfo soundInfo = new SoundInfo((int)Sound_Template_ID.BattleWinPanel_Open, false, SoundState.Play);
        soundModel.AddSound(soundInfo);
    }

    private List<UISprite> starList;

    private void UpdateShow()
    {
        // Nothing is built before the battle and instance models are injected.
        if (model == null || instanceModel == null)
        {
            return;
        }

        if (isShowing)
        {
            model.OpenMainPanel(false);
        }

        // All four result panels are hidden so only the one matching modelType is turned back on
        // below.
        instanceValue.SetActive(false);
        mercenaryValue.SetActive(false);
        pirateValue.SetActive(false);
        rankmatchValue.SetActive(false);

        IconUtils.LoadIcon(headIcon, userModel.myUserInfo.headId);
        teamName.text = "LV:" + userModel.myUserInfo.teamLevel + " " + userModel.myUserInfo.teamName;

        // Stays 0 except in mode 1, where it takes the template's hero_exp and is handed to every
        // hero item.
        int heroExpValue = 0;

        #region 三种不同战斗完成结果的布局

        #region 副本的常规战役
        if (model.modelType == 1)
        {
            #region 此处开启一个旋转星星动画
            starPlay.isPlay = true;
            #endregion
            instanceValue.SetActive(true);
            InstanceTemplate template = instanceModel.GetInstanceTemplate(instanceModel.currentInstanceId);

            //队伍经验值
            SetTeamSliderExp(template.team_exp);

            //英雄经验值
            heroExpValue = template.hero_exp;

            // Common and boss drops are merged by template_id into fresh drop_info objects, so the
            // model's own entries are not changed. Example: common {5 x2} and boss {5 x1, 1 x100}
            // become {5 x3, 1 x100}.
            List<drop_info> diList = new List<drop_info>();

            //整合同一个物品
            foreach (drop_info di in instanceModel.instanceAward.common_award)
            {
                drop_info s = diList.Find(delegate(drop_info i) { return i.template_id == di.template_id; });
                if (s == null)
                {
                    diList.Add(new drop_info { template_id = di.template_id, num = di.num });
                }
                else
                {
                    s.num += di.num;
                }
            }
            //整合同一个物品
            foreach (drop_info di in instanceModel.instanceAward.boss_award)
            {
                drop_info s = diList.Find(delegate(drop_info i) { return i.template_id == di.template_id; });
                if (s == null)
                {
                    diList.Add(new drop_info { template_id = di.template_id, num = di.num });
                }
                else
                {
                    s.num += di.num;
                }
            }

            int instanceGoldValue = 0;

            // goodsItems is replaced on each build; Update later reveals one icon at a time from
            // it.
            goodsItems = new List<BattleAwardGoodsIcon>();
            GameUITools.ClearChild(awardGrid.gameObject);//清空掉列表数据
            foreach (drop_info di in diList)
            {
                int tempId;
                // Template id 1 gets no grid cell: its amounts are summed into the gold counter,
                // so with the example above the gold label counts up to +100 and one cell shows 3.
                if (di.template_id == 1)
                {
                    instanceGoldValue += di.num;
                }
                else
                {
                    UIContainer mArard = GameUITools.AddNewChild<UIContainer>(awardGrid.gameObject, awardItemTem.gameObject);
                    UILabel labNum = mArard.Find<UILabel>("num");
                    labNum.text = di.num + "";
                    BattleAwardGoodsIcon mGoodsIcon = mArard.Find<BattleAwardGoodsIcon>("goodsIcon");
                    mGoodsIcon.templateId = di.template_id;
                    // tempId is declared inside the loop body, so each press handler captures its
                    // own template id.
                    tempId = di.template_id;
                    UIEventListener.Get(mArard.gameObject).onPress = delegate(GameObject g, bool state)
                    {
                        GoodsInfoTips.ShowTips(state, tempId);
                    };
                    mGoodsIcon.gameObject.SetActive(false);
                    goodsItems.Add(mGoodsIcon);
                }
            }
            awardGrid.Reposition();

            instanceGoldLab.textForm = "+<>";
            instanceGoldLab.oldValue = 0;
            instanceGoldLab.tagValue = instanceGoldValue;

            #region 英雄角色按钮设置
            int leftTime = instanceModel.GetInstanceLeftChallengeTimes(instanceModel.currentInstanceId);
            // The retry button only appears while the current instance has challenge attempts
            // left.
            btnAgain.gameObject.SetActive(leftTime > 0);
            #endregion

            #region 通关星级隐藏
            int index = 0;
            foreach (UISprite ui in starList)
            {
                ui.gameObject.SetActive(false);
                // Stars at positions below battleEvaluate are shown; an evaluation of 0 hides all
                // three.
                if (index < model.battleEvaluate )
                {
                    ui.gameObject.SetActive(true);
                }
                index++;
            }
            #endregion
        }
        #endregion

        #region 深渊
        // Mode 5 repeats the mode 1 layout but reads drops from instanceModel.commonAward and
        // bossAward and grants no team or hero exp. The else-if chain below hangs off this test,
        // so modes 3, 2 and 4 are checked only when the mode is not 5; mode 1 is handled by its
        // own if above.
        if (model.modelType == 5)
        {
            #region 此处开启一个旋转星星动画
            starPlay.isPlay = true;
            #endregion
            instanceValue.SetActive(true);

            //队伍经验值
            SetTeamSliderExp(0);

            //英雄经验值
            heroExpValue = 0;

            List<drop_info> diList = new List<drop_info>();

            //整合同一个物品
            foreach (drop_info di in instanceModel.commonAward)
            {
                drop_info s = diList.Find(delegate(drop_info i) { return i.template_id == di.template_id; });
                if (s == null)
                {
                    diList.Add(new drop_info { template_id = di.template_id, num = di.num });
                }
                else
                {
                    s.num += di.num;
                }
            }
            //整合同一个物品
            foreach (drop_info di in instanceModel.bossAward)
            {
                drop_info s = diList.Find(delegate(drop_info i) { return i.template_id == di.template_id; });
                if (s == null)
                {
                    diList.Add(new drop_info { template_id = di.template_id, num = di.num });
                }
                else
                {
                    s.num += di.num;
                }
            }

            int instanceGoldValue = 0;

            goodsItems = new List<BattleAwardGoodsIcon>();
            GameUITools.ClearChild(awardGrid.gameObject);//清空掉列表数据
            foreach (drop_info di in diList)
            {
                int tempId;
                if (di.template_id == 1)
                {
                    instanceGoldValue += di.num;
                }
                else
                {
                    UIContainer mArard = GameUITools.AddNewChild<UIContainer>(awardGrid.gameObject, awardItemTem.gameObject);
                    UILabel labNum = mArard.Find<UILabel>("num");
                    labNum.text = di.num + "";
                    BattleAwardGoodsIcon mGoodsIcon = mArard.Find<BattleAwardGoodsIcon>("goodsIcon");
                    mGoodsIcon.templateId = di.template_id;
                    tempId = di.template_id;
                    UIEventListener.Get(mArard.gameObject).onPress = delegate(GameObject g, bool state)
                    {
                        GoodsInfoTips.ShowTips(state, tempId);
                    };
                    mGoodsIcon.gameObject.SetActive(false);
                    goodsItems.Add(mGoodsIcon);
                }
            }
            awardGrid.Reposition();

            instanceGoldLab.textForm = "+<>";
            instanceGoldLab.oldValue = 0;
            instanceGoldLab.tagValue = instanceGoldValue;

            #region 英雄角色按钮设置
            int leftTime = instanceModel.GetInstanceLeftChallengeTimes(instanceModel.currentInstanceId);
            btnAgain.gameObject.SetActive(leftTime > 0);
            #endregion

            #region 通关星级隐藏
            int index = 0;
            foreach (UISprite ui in starList)
            {
                ui.gameObject.SetActive(false);
                if (index < model.battleEvaluate)
                {
                    ui.gameObject.SetActive(true);
                }
                index++;
            }
            #endregion
        }
        #endregion

        else if (model.modelType == 3)
        {
            // The team bar is set with zero gain, so it sits at the current fraction; the gold and
            // medal counters rise from 0 to the mercenary model's robGold and honorMedal.
            mercenaryValue.SetActive(true);
            //此处没有队伍经验增加值
            SetTeamSliderExp(0);

            mercenaryGoldLab.textForm = "+<>";
            mercenaryGoldLab.oldValue = 0;
            mercenaryGoldLab.tagValue = mercenaryModel.robGold;

            mercenaryXunZhangLab.textForm = "+<>";
            mercenaryXunZhangLab.oldValue = 0;
            mercenaryXunZhangLab.tagValue = mercenaryModel.honorMedal;
        }
        else if (model.modelType == 2)
        {
            // Pirate mode only shows its panel and the team bar with zero gain.
            pirateValue.SetActive(true);
            //此处没有队伍经验增加值
            SetTeamSliderExp(0);
        }
        else if (model.modelType == 4)
        {
            // Rank mode reuses the team slider for rank points within the current stage, and the
            // gain is written to rankAddPoint.
            rankmatchValue.SetActive(true);
            sc_11009 battleResult = rankMatchModel.battleResult;
            //数据初始化
            int pointold = 0;
            // Stage 0 uses a base of 0 points; otherwise the base is the template point of the new
            // stage, with lookups clamped to 13.
            if (battleResult.new_stage > 0)
            {
                pointold = rankMatchModel.GetPVPRankTemplate(Mathf.Min(battleResult.new_stage, 13)).point;
            }
            int pointnext = rankMatchModel.GetPVPRankTemplate(Mathf.Min(battleResult.new_stage + 1, 13)).point;
            // Points before this battle are derived as the new total minus the change.
            int newpoint_old = battleResult.new_point - battleResult.point_change;
            int newpoint = battleResult.new_point;

            // Values are relative to the stage base. Example: stage 2 with template points 100 and
            // 200 for stages 2 and 3, new_point 150 and point_change 30, moves the bar from 20/100
            // to 50/100 and counts +30. At stage 13 or above both lookups hit 13, the span is 0
            // and SetTeamSlider shows a full bar.
            SetTeamSlider(newpoint_old - pointold, newpoint - pointold, pointnext - pointold, rankAddPoint);
            hat.spriteName = ResNameUtil.GetPhaseResName(battleResult.new_stage, 1);
            phase0.spriteName = ResNameUtil.GetPhaseResName(battleResult.old_stage, 0);
            // Stage icons are hidden when the stage is 0.
            phase0.gameObject.SetActive(battleResult.old_stage > 0);
            phase1.spriteName = ResNameUtil.GetPhaseResName(battleResult.new_stage, 0);
            phase1.gameObject.SetActive(battleResult.new_stage > 0);
            phaseType0.spriteName = ResNameUtil.GetPhaseResName2(battleResult.old_stage);
            phaseType1.spriteName = ResNameUtil.GetPhaseResName2(battleResult.new_stage);
            phase0.MakePixelPerfect();
            phase1.MakePixelPerfect();
            phaseType0.MakePixelPerfect();
            phaseType1.MakePixelPerfect();
            // The stage-change group shows only when the old and new stage differ.
            phase.SetActive(battleResult.old_stage != battleResult.new_stage);
            // Shows the point total from before this battle, not new_point.
            rankPoint.text = "积分：" + newpoint_old;
        }
        #endregion

        // Every selected hero, dead or alive, gets an item; addExp is assigned before heroId
        // because the heroId setter immediately builds the display from it.
        List<long> teamMemberIds = heroModel.selectedHeroIdsDeadOrAlive;

        heroItems = new List<BattleWinHeroItem>();
        GameUITools.ClearChild(heroGrid.gameObject);
        foreach (long id in teamMemberIds)
        {
            BattleWinHeroItem item = GameUITools.AddNewChild<BattleWinHeroItem>(heroGrid.gameObject, heroItemTem);

            item.addExp = heroExpValue;

            item.heroId = id;

            // Items are hidden after being configured and are queued in heroItems for Update to
            // reveal.
            item.gameObject.SetActive(false);
             
            heroItems.Add(item);
        }
         
            heroGrid.Reposition();

        // Signals the guide model once the panel content has been rebuilt.
        CheckGuideState();

    }

    #region  设置队伍经验条
    /// <summary>
    /// Team bar for a known gain: the start is the current team exp minus addExp, and the span is
    /// the exp of the team template for the current level, looked up by the level as a string.
    /// </summary>
    void SetTeamSliderExp(float addExp)
    {
        float tagValue = userModel.myUserInfo.teamExp;
        float oldValue = tagValue - addExp;
        float maxValue = battleArmyModel.GetTeamTemplate(userModel.myUserInfo.teamLevel + "").exp;
        SetTeamSlider(oldValue, tagValue, maxValue, instanceExpLab);
    }

    void SetTeamSlider(float oldValue, float tagValue, float maxValue, UILabel lab)
    {
        // A zero span cannot give a fraction, so the bar is pinned full and the label shows the
        // raw gain at once; this branch sets no update or finish callbacks.
        if (maxValue == 0)
        {
            teamSlider.oldValue = 1;
            teamSlider.tagValue = 1;
            lab.text = "+" + (int)(tagValue - oldValue);
        }
        else
        {
            // Example: old 40, target 70, span 100 moves the bar from 0.4 to 0.7; onUpdate shows
            // the gain so far, +15 at 0.55, and onCallBack sets the label to +30.
            teamSlider.oldValue = (float)oldValue / maxValue;
            teamSlider.tagValue = ((float)tagValue / maxValue);
            teamSlider.onUpdate = delegate()
            {
                lab.text = "+" + (int)((float)(maxValue * teamSlider.currValue) - oldValue);
            };
            teamSlider.onCallBack = delegate()
             {
                 lab.text = "+" + (int)((float)tagValue - oldValue);
             };
        }
    }
    #endregion

    public override void Start()
    {
        base.Start();
    }

    #region PopContainer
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
            // The order of these ids fixes the indexes read in InjectOtherModels; the battle id
            // appears here a second time and lands in battleModel.
            return new int[] { 
                (int)EnumModel.Id.instance, (int)EnumModel.Id.hero, (int)EnumModel.Id.user, (int)EnumModel.Id.battleArmy,
                (int)EnumModel.Id.mercenary, (int)EnumModel.Id.battle, (int)EnumModel.Id.rankMatch, (int)EnumModel.Id.guide,
            (int)EnumModel.Id.sound};
        }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        instanceModel = modelsI[0] as InstanceModel;
        heroModel = modelsI[1] as HeroModel;
        userModel = modelsI[2] as UserModel;
        battleArmyModel = modelsI[3] as BattleArmyModel;
        mercenaryModel = modelsI[4] as MercenaryModel;
        battleModel = modelsI[5] as BattleModel;
        rankMatchModel = modelsI[6] as RankMatchModel;
        guideModel = modelsI[7] as GuideModel;
        soundModel = modelsI[8] as SoundModel;

        // Builds the content and plays the open sound right after injection as well as in ToShow;
        // UpdateShow returns early until its models are present.
        UpdateShow();
        PlaySound();
    }
    #endregion

    /// <summary>
    /// Frame counter for the staggered reveal in Update.
    /// </summary>
    private int timeCount = 0;

    //头像界面item
    List<BattleWinHeroItem> heroItems = new List<BattleWinHeroItem>();


    //击杀邪魔珍宝物品Item
    List<BattleAwardGoodsIcon> goodsItems = new List<BattleAwardGoodsIcon>();

    private void Update()
    {
        // Only every fifth call gets past this check, so three queued heroes appear five frames
        // apart, with one award icon revealed on each of the same frames.
        timeCount++;
        if (timeCount >= 5)
        {
            timeCount = 0;
        }
        else
        {
            return;
        }

        //英雄列表动画
        if (heroItems.Count > 0)
        {
            BattleWinHeroItem item = heroItems[0];

            item.gameObject.SetActive(true);

            // Removing the revealed item drains the queue; entries still queued when UpdateShow
            // rebuilds are dropped along with the old list.
            heroItems.Remove(item);
        }

        #region 物品奖励动画
        if (goodsItems.Count > 0)
        {
            BattleAwardGoodsIcon item = goodsItems[0];

            item.gameObject.SetActive(true);

            goodsItems.Remove(item);
        }
        #endregion
    }


    public UnityEngine.GameObject GetElement(string key)
    {
        GameObject obj = null;
        obj = Find(key);
        return obj;
    }

    public bool Showing()
    {
        return this.isShowing;
    }


    public void CheckGuideOnClose()
    {
        if (guideModel != null)
        {
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE));
        }
    }

    public void CheckGuideState()
    {
        if (guideModel != null)
        {
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "BattleWinPanel"));
        }
    }

    /// <summary>
    /// Registers this panel under the name BattleWinPanel, the same name that CheckGuideState sends
    /// with its event.
    /// </summary>
    public void RegisterGuidePanel()
    {
        Battle.Singleton<GuideManager>.inst.SetGuidePanelByType("BattleWinPanel", this);
    }


    /// <summary>
    /// Clears both grids before base disposal; the null checks cover disposal before Awake assigned
    /// them.
    /// </summary>
    public override void Dispose()
    {
        if (awardGrid != null)
        {
            GameUITools.ClearChild(awardGrid.gameObject);
        }

        if (heroGrid != null)
        {
            GameUITools.ClearChild(heroGrid.gameObject);
        }

        base.Dispose();
    }
}
