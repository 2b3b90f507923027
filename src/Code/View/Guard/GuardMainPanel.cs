/*
 * Drives the full-screen guard screen. Awake binds widgets and click handlers, the framework
 * injects the guard model and six other models, and UpdateData refreshes the labels once both the
 * widgets and the guard model exist. The layout is chosen from guardInfo.is_guard: a defense
 * layout lists challengers, and an attack layout shows the enemy team. Server-time events drive
 * two countdowns, the challenge cooldown and the NPC departure; DoUpdateData sets them and
 * OnServerTimeUpdate ticks them down. Most button handlers dispatch events on the guard model, and
 * Dispose detaches the listeners that InjectOtherModels added.
 */
using System;
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;
using Battle;
using pb;

public class GuardMainPanel : PopContainer
{
    /// GuardModel
    private GuardModel model;
    private GuideModel guideModel;
    
    private UserModel userModel;

    private InstanceModel instanceModel;
    private SystemModel systemModel;

    private MyUserInfo myUserInfo;
    private MailModel mailModel;
    private HeroModel heroModel;

    private UIButton btnClose;
    private UIButton btnHelp;
    private UIButton btnBless;
    private UIButton btnFight;
    private UIButton btnGift;
    private UIButton btnRank;
    private UIButton btnAdd;
    private UIButton btnMatch;
    private UILabel txtLeave;
    private UILabel txtBlessProperty;
    private UILabel txtBless;
    private UILabel txtChallengeTimeLeft;
    private UIButton btnBuyChallengeCount;
    private UISprite iconNotifyGift;
    private UILabel dragonScaleTxt;
    private UISprite head;
    private UILabel lvTxt;
    private UILabel txtDefenseChallenge;
    private UISprite iconGray;
    private UILabel txtGuard;

    private GameObject blessTipGo;
    private GameObject blessBuffGo;
    private GameObject guardAttackCanvas;
    private GameObject guardDefenseCanvas;
    private GameObject guardHeroItemGo;
    private GameObject headContainerGo;
    private UILabel txtTipBuffName;
    private UILabel txtTipProperty;
    private UILabel txtTipDouble;

    /// grid
    private UIGrid gridMyHero;
    private UIGrid gridPlayer;
    private UIScrollView scrollViewPlayer;

    /// <summary>
    /// Departure countdown, taken from model.npcLefTime and lowered by one per server-time event;
    /// when it runs out the panel hides.
    /// </summary>
    private int npcLeaveTimeLeft;
    /// <summary>
    /// Battles still available, copied from guardInfo.left_battle_times.
    /// </summary>
    private int canChallengeCount;
    /// <summary>
    /// Cooldown left before the next challenge, never below zero; while it is positive, OnFight and
    /// OnMatch refuse to start a battle.
    /// </summary>
    private int challengeTimeLeft;
    
    /// initflag
    private bool initFlag;

    /// updateflag
    private bool updateFlag;

    void Awake()
    {
        btnClose = Find<UIButton>("btnClose");
        btnHelp = Find<UIButton>("btnHelp");
        btnBless = Find<UIButton>("btnWish");
        btnFight = Find<UIButton>("btnFight");
        btnGift = Find<UIButton>("btnGift");
        btnRank = Find<UIButton>("btnRank");
        btnMatch = Find<UIButton>("btnMatch");
        btnAdd = Find<UIButton>("btn_add_gold");
        txtLeave = Find<UILabel>("txt_leave");
        txtBlessProperty = Find<UILabel>("txt_wish_property");

        guardAttackCanvas = Find("GuardAttackCanvas");
        guardDefenseCanvas = Find("GuardDefenseCanvas");
        guardHeroItemGo = Find("GuardHeroItem");
        
        gridMyHero = Find<UIGrid>("grid_my_hero");
        scrollViewPlayer = Find<UIScrollView>("scrollViewHero");
        gridPlayer = Find<UIGrid>("grid_hero");
        iconNotifyGift = Find<UISprite>("iconNotifyGift");
        txtBless = Find<UILabel>("txtWish");
        dragonScaleTxt = Find<UILabel>("txt_money");

        blessTipGo = Find("blessTip");
        blessBuffGo = Find("blessBuff");
        txtChallengeTimeLeft = Find<UILabel>("txt_my_challenge");
        txtDefenseChallenge = Find<UILabel>("txt_challenge");
        btnBuyChallengeCount = Find<UIButton>("btnBuyChallengeCount");
        iconGray = Find<UISprite>("icon_gray");
        head = Find<UISprite>("head");
        lvTxt = Find<UILabel>("txt_lv");

        txtTipBuffName = Find<UILabel>("txtTipBuffName");
        txtTipProperty = Find<UILabel>("txtTipProperty");
        txtTipDouble = Find<UILabel>("txtTipDouble");
        txtGuard = Find<UILabel>("txt_guard");
        headContainerGo = Find("head_container");
        
        // Listeners are bound before the first refresh. initFlag is raised first so UpdateData
        // stops deferring, though it still waits if the guard model has not been injected yet.
        InitEventListener();
        initFlag = true;
        UpdateData();
    }

    private void InitEventListener()
    {
        // Each onClick assignment replaces any handler already on that object rather than adding
        // another.
        UIEventListener.Get(btnClose.gameObject).onClick = OnClose;
        UIEventListener.Get(btnFight.gameObject).onClick = OnFight;
        UIEventListener.Get(btnMatch.gameObject).onClick = OnMatch;
        UIEventListener.Get(btnBless.gameObject).onClick = OnBless;
        UIEventListener.Get(btnAdd.gameObject).onClick = OnAdd;
        UIEventListener.Get(btnRank.gameObject).onClick = OnRank;
        UIEventListener.Get(blessTipGo).onClick = OnBlessTip;
        UIEventListener.Get(blessBuffGo).onClick = OnBuffGo;
        UIEventListener.Get(btnHelp.gameObject).onClick = OnHelp;
        UIEventListener.Get(btnBuyChallengeCount.gameObject).onClick = OnBuyChallengeCount;
        UIEventListener.Get(btnGift.gameObject).onClick = OnGift;
    }

    private void OnGift(GameObject go)
    {
        // Opens the mail view from the mail model.
        mailModel.OpenView();
    }

    private void OnHelp(GameObject go)
    {
        HelpInfoPanel.ShowHelpInfo("1.玩家战队等级达到10级开放此功能；\n2.每位玩家初始天梯积分值为1000，最低分数为800；\n3.根据玩家积分值不同，共将天梯分为五个阶位，最高级为“王者”级别；\n4.每位玩家每日拥有5次挑战机会，每次战斗有3次选择对手的机会，挑战次数次日5点更新重置；\n5.系统会根据当前玩家的综合实力，匹配战力相当的对手，战胜对手积分增加，反之积分减少；\n6.天梯管理员每日21：00定时发放奖励，阶位越高，奖励越丰厚！\n", null);
    }

    private void OnBuffGo(GameObject go)
    {
        // Tapping the buff button toggles the tip's visibility.
        blessTipGo.SetActive(!blessTipGo.activeInHierarchy);
    }

    private void OnBlessTip(GameObject go)
    {
        // Tapping the tip itself closes it.
        blessTipGo.SetActive(false);
    }

    private void OnRank(GameObject go)
    {
        // The rank query goes out as an event on the guard model.
        model.DispatchEvent(new CustomEvent(GuardModel.EVENT_QUERY_GUARD_RANK));
    }

    private void OnBuyChallengeCount(GameObject go)
    {
        // The purchase request is dispatched only after the player confirms the alert.
        AlertContainer.AlertDelegate action = new AlertContainer.AlertDelegate(() =>
        {
                model.DispatchEvent(new CustomEvent(GuardModel.EVENT_SEND_BUY_CHALLENGE_TIME));
        });
        // The price grows with purchases already made: buyChallengeTime 0 gives 50 and 2 gives
        // 150. UpdateChallengeTimeLeft uses the same formula for its label.
        int cost = 50 * (model.buyChallengeTime + 1);
        String msg = "是否花" + cost + "水晶购买" + 10 + "次挑战机会?";
        AlertContainer.ShowAlert(msg, action);
    }

    /// <summary>
    /// Mode 0 shows the defense canvas and hides the gray icon; any other value shows the attack
    /// canvas and the gray icon.
    /// </summary>
    public void SwitchMode(int model)
    {
        if (model == 0)
        {
            guardAttackCanvas.SetActive(false);
            guardDefenseCanvas.SetActive(true);
            iconGray.gameObject.SetActive(false);
        }
        else
        {
            guardAttackCanvas.SetActive(true);
            guardDefenseCanvas.SetActive(false);
            iconGray.gameObject.SetActive(true);
        }
    }

    private void OnAdd(GameObject go)
    {
        // Only shows a message; nothing is bought here.
        GameUITools.ShowMsg("巨龙召唤活动中，参与任意战斗即可获得。");
    }

    private void OnBless(GameObject go)
    {
        // The bless-info query is dispatched only after the player confirms.
        AlertContainer.AlertDelegate action = new AlertContainer.AlertDelegate(() =>
        {
                model.DispatchEvent(new CustomEvent(GuardModel.EVENT_QUERY_BLESS_INFO));
        });
        string msg = "使用5颗龙鳞换取巨龙的祝福,现在开始?\n（活动战斗中,永久增强实力）";
        AlertContainer.ShowAlert(msg, action);
    }

    private void OnMatch(GameObject go)
    {
        // Blocked while the cooldown runs. Otherwise battleType is written to the model before the
        // match request, so whoever handles the event reads the value set here.
        if (challengeTimeLeft > 0)
        {
            GameUITools.ShowMsg("挑战时间在冷却中");
            return;
        }
        model.battleType = 8;
        model.DispatchEvent(new CustomEvent(GuardModel.EVENT_SEND_MATCH_BATTLE));
    }

    private void OnFight(GameObject go)
    {
        if (challengeTimeLeft > 0)
        {
            GameUITools.ShowMsg("挑战时间在冷却中");
            return;
        }
        // Same request as OnMatch; only the battleType written to the model differs.
        model.battleType = 7;
        model.DispatchEvent(new CustomEvent(GuardModel.EVENT_SEND_MATCH_BATTLE));
    }

    private void ShowCanvas(GameObject canvas)
    {
        guardAttackCanvas.SetActive(false);
        guardDefenseCanvas.SetActive(false);
        canvas.SetActive(true);
    }

    public override int ModelId
    {
        get
        {
            return (int)EnumModel.Id.guard;
        }
    }

    public override void InjectModel(IModel modelI)
    {
        // If the cast fails, model stays null and UpdateData keeps deferring.
        model = modelI as GuardModel;
    }

    public override int[] OtherModelId
    {
        get
        {
            return new int[] { (int)EnumModel.Id.guide,
                                (int)EnumModel.Id.user,
                                (int)EnumModel.Id.instance,
                                (int)EnumModel.Id.system,
                                (int)EnumModel.Id.mail,
                                (int)EnumModel.Id.hero
};
        }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        // The indexes follow the order in OtherModelId, so the two lists must change together;
        // myUserInfo comes from the user model at index 1.
        guideModel = modelsI[0] as GuideModel;
        userModel = modelsI[1] as UserModel;
        instanceModel = modelsI[2] as InstanceModel;
        myUserInfo = userModel.myUserInfo;
        systemModel = modelsI[3] as SystemModel;
        mailModel = modelsI[4] as MailModel;
        heroModel = modelsI[5] as HeroModel;

        // Server time is requested and listeners attached before the refresh, because the cooldown
        // and weekday lookups read systemModel.serverTime.
        systemModel.RequestServerTime();
        AddGlobalEventListener();
        UpdateData();
    }

    /// <summary>
    /// Each subscription here is undone in RemoveGlobalEventListener, which Dispose calls.
    /// </summary>
    public void AddGlobalEventListener()
    {
        instanceModel.AddEventListener("eventEnterInstance", OnEnterInstance);
        systemModel.AddEventListener(SystemModel.UPDATE_SERVER_TIME, OnServerTimeUpdate);
        myUserInfo.AddEventListener("eventUserInfoUpdate", OnDragonScaleUpdate);
    }

    private void RemoveGlobalEventListener()
    {
        instanceModel.RemoveEventListener("eventEnterInstance", OnEnterInstance);
        systemModel.RemoveEventListener(SystemModel.UPDATE_SERVER_TIME, OnServerTimeUpdate);
        myUserInfo.RemoveEventListener("eventUserInfoUpdate", OnDragonScaleUpdate);
    }

    private void OnDragonScaleUpdate(IEvent obj)
    {
        UpdateDragonScale();
    }

    private void OnServerTimeUpdate(IEvent obj)
    {
        // Each server-time event lowers both counters by one. The time-up handler runs while a
        // counter is still 1, just before it reaches 0, and a counter already at 0 is left alone.
        if (challengeTimeLeft > 0)
        {
            if (challengeTimeLeft == 1)
            {
                ChallengeTimeUp();
            }
            challengeTimeLeft--;
            UpdateChallengeTimeLeft();
        }
        if (npcLeaveTimeLeft > 0)
        {
            if (npcLeaveTimeLeft == 1)
            {
                NpcLeaveTimeUp();
            }
            npcLeaveTimeLeft--;
            UpdateNpcLeaveTxt();
        }
    }

    private void ChallengeTimeUp()
    {
        
    }

    /// <summary>
    /// Hides the panel once the NPC departure countdown ends.
    /// </summary>
    private void NpcLeaveTimeUp()
    {
        Show(false);
    }

    private void OnEnterInstance(IEvent obj)
    {
        // Entering an instance hides the panel, but only if it is showing.
        if (isShowing)
        {
            Show(false);
        }
    }

    public void Open()
    {
        Show(true);
        UpdateData();
    }

    protected override void ToShow()
    {
        base.ToShow();
    }

    public void UpdateData()
    {
        // Until Awake has run and the guard model is injected, the request is only flagged and
        // nothing is drawn.
        if (!initFlag || model == null)
        {
            updateFlag = true;
            return;
        }
        DoUpdateData();
    }

    public void DoUpdateData()
    {
        updateFlag = false;

        // Without guardInfo nothing is refreshed, so whatever was last drawn stays on screen.
        if (model.guardInfo == null) { return; }
        // is_guard 1 selects defense mode 0; any other value selects attack mode 1.
        int mode = model.guardInfo.is_guard == 1 ? 0 : 1;
        SwitchMode(mode);

        npcLeaveTimeLeft = model.npcLefTime;
        canChallengeCount = model.guardInfo.left_battle_times;
        // The cooldown ends 180 server-time units after last_challenge. For example,
        // last_challenge 1000 with serverTime 1100 leaves 80, while serverTime 1300 gives -120,
        // which is clamped to 0.
        challengeTimeLeft = (int)model.guardInfo.last_challenge + 180 - systemModel.serverTime;
        challengeTimeLeft = Math.Max(0, challengeTimeLeft);

        // Defense mode draws the player's own head and the challenger grid. Attack mode draws the
        // enemy's data into the same head and level widgets.
        if (mode == 0)
        {
            UpdateDefenseUserCount();
            UpdateMyHead();
            UpdateUserHeadGrid();
        }
        else
        {
            UpdateEnemyInfo();
        }

        UpdateDragonScale();
        UpdateBless();
        UpdateDefenseBless();
        UpdateChallengeTimeLeft();
        UpdateNpcLeaveTxt();
    }

    private void UpdateNpcLeaveTxt()
    {
        // Today's template is picked by the weekday of server time. The label hides if that
        // template or its NPC template is missing, and also once the countdown reaches zero.
        DragonCallNpcTemplate tmpt = GetDragonCallNpcTemplate();
        if (tmpt != null)
        {
            NpcTemplate npcTmplt = model.GetNpcTemplate(tmpt.npc_template_id);
            if (npcTmplt != null)
            {
                txtLeave.text = npcTmplt.name + "于" + TimeUtils.Time2String(npcLeaveTimeLeft) + "后离开";
                txtLeave.gameObject.SetActive(npcLeaveTimeLeft>0);
                return;
            }
        }
        txtLeave.gameObject.SetActive(false);
    }

    private void UpdateDragonScale()
    {
        dragonScaleTxt.text = myUserInfo.dragonScale + string.Empty;
    }

    private void UpdateChallengeTimeLeft()
    {
        // There are three states. During cooldown, the fight button shows with a countdown. With
        // battles left, it shows the used count, so 7 left reads 3/10. With none left, the buy
        // button replaces it and shows the current price.
        if (challengeTimeLeft > 0)
        {
            btnBuyChallengeCount.gameObject.SetActive(false);
            btnFight.gameObject.SetActive(true);
            txtChallengeTimeLeft.text = TimeUtils.Time2Str(challengeTimeLeft) + "后可再次挑战";
        }
        else if (canChallengeCount > 0)
        {
            btnBuyChallengeCount.gameObject.SetActive(false);
            btnFight.gameObject.SetActive(true);
            txtChallengeTimeLeft.text = "挑战次数 " + (10 - canChallengeCount) + "/" + 10 + string.Empty;
        }
        else
        {
            btnBuyChallengeCount.gameObject.SetActive(true);
            btnFight.gameObject.SetActive(false);
            int cost = 50 * (model.buyChallengeTime + 1);
            txtChallengeTimeLeft.text = cost + "水晶购买" + 10 + "次挑战机会";
        }

        // The defense layout shows only the countdown, and only while the cooldown runs.
        if (challengeTimeLeft > 0)
        {
            txtDefenseChallenge.gameObject.SetActive(true);
            txtDefenseChallenge.text = TimeUtils.Time2Str(challengeTimeLeft) + "后可再次挑战";
        }
        else
        {
            txtDefenseChallenge.gameObject.SetActive(false);
        }
    }

    private void ShowChallengeBtn(UIButton button)
    {
        btnBuyChallengeCount.gameObject.SetActive(false);
        btnFight.gameObject.SetActive(false);
        button.gameObject.SetActive(true);
    }

    public void UpdateBless()
    {
        if (model.blessInfo != null)
        {
            DragonCallNpcTemplate dcTmpt = GetDragonCallNpcTemplate();

            // When today's template exists, its bless_buff overwrites blessInfo.buff_id on the
            // model itself before the lookup.
            if (dcTmpt != null) model.blessInfo.buff_id = dcTmpt.bless_buff;
            // Buff templates are keyed by id and stack count joined with an underscore; for
            // example, buff_id 3001 with overlyings 2 looks up "3001_2".
            BuffTemplate buffTmpt = TemplateProxy.GetTemplate<BuffTemplate>(model.blessInfo.buff_id + "_" + model.blessInfo.overlyings);
            if (buffTmpt != null)
            {
                string[] buffAtributes = GuardConst.GetAttr(buffTmpt.buff_effect_value);
                string attrPercent = buffAtributes[0];
                string attrSymbol = buffAtributes[1];
                string attrValue = buffAtributes[2];
                string attrDesc = buffAtributes[3];
                // GetAttr's entries are used as symbol at index 1, value at 2 and description at
                // 3; only the second character of the symbol is shown.
                txtBlessProperty.text = attrDesc + attrSymbol.Substring(1, 1) + attrValue;
                txtBless.text = "龙族祝福+" + model.blessInfo.overlyings;
                return;
            }
        }
        // Used when there is no bless info or no matching buff template.
        txtBlessProperty.text = string.Empty;
        txtBless.text = "龙族祝福+0";
    }

    /// <summary>
    /// Returns the dragon-call NPC template for the weekday of the current server time, or whatever
    /// the model returns when there is none.
    /// </summary>
    private DragonCallNpcTemplate GetDragonCallNpcTemplate()
    {
        int dayOfWeek = GuardConst.GetDayOfWeek(systemModel.serverTime);
        DragonCallNpcTemplate dcTmpt = model.GetDragonCallNpcTemplate(dayOfWeek);
        return dcTmpt;
    }

    public void UpdateDefenseBless()
    {
        int dayOfWeek = GuardConst.GetDayOfWeek(systemModel.serverTime);
        DragonCallNpcTemplate dcTmpt = model.GetDragonCallNpcTemplate(dayOfWeek);
        if (dcTmpt != null)
        {
            // The level is fixed at 1, so the key is always guard_buff followed by "_1". The buff
            // button hides when either lookup fails.
            int guardBuffNo = dcTmpt.guard_buff;
            int level = 1;
            BuffTemplate buffTmpt = TemplateProxy.GetTemplate<BuffTemplate>(guardBuffNo + "_" + level);
            if (buffTmpt != null)
            {
                blessBuffGo.SetActive(true);
                string[] buffAtributes = GuardConst.GetAttr(buffTmpt.buff_effect_value);
                string attrPercent = buffAtributes[0];
                string attrSymbol = buffAtributes[1];
                string attrValue = buffAtributes[2];
                string attrDesc = buffAtributes[3];
                txtTipBuffName.text = "守卫获得BUFF";
                // The markup tags around the value color it red in the label.
                txtTipProperty.text = attrDesc + "[ff0000]" + attrSymbol.Substring(1, 1) + attrValue + "[-]";
                return;
            }
        }
        blessBuffGo.SetActive(false);
    }

    private void UpdateMyHead()
    {
        // Defense mode puts the player's own level and head here; in attack mode UpdateEnemyInfo
        // writes the enemy's into the same widgets.
        lvTxt.text = myUserInfo.teamLevel.ToString();
        IconUtils.LoadIcon(head, "Icon_HeroHead", myUserInfo.headId.ToString());
    }

    private void UpdateDefenseUserCount()
    {
        // Shows how many challenge users guardInfo lists.
        txtGuard.text = "击退挑战者:" + model.guardInfo.challenge_users.Count;
    }

    private void UpdateUserHeadGrid()
    {
        // The grid is cleared first so repeated refreshes don't stack items. Challengers are drawn
        // with star 0 and quality 1, from only their head and level.
        GameUITools.ClearChild(gridPlayer.gameObject);
        if (model.guardInfo.challenge_users.Count > 0)
        {
            for (int i = 0; i < model.guardInfo.challenge_users.Count; i++)
            {
                challenge_guard_user_info heroInfo = model.guardInfo.challenge_users[i];
                AppendReward(gridPlayer, heroInfo.head_id, 0, heroInfo.level, 1);
            }
            // Lays out the new items and scrolls the list back to its start.
            gridPlayer.Reposition();
            scrollViewPlayer.ResetPosition();
        }
    }

    private void UpdateEnemyInfo()
    {
        // Cleared on every refresh, even when enemyInfo is null.
        GameUITools.ClearChild(gridMyHero.gameObject);
        if (model.enemyInfo != null)
        {
            if (model.enemyInfo.heros.Count > 0)
            {
                for (int i = 0; i < model.enemyInfo.heros.Count; i++)
                {
                    hero_appear_info heroInfo = model.enemyInfo.heros[i];
                    // Each hero's icon comes from its hero template looked up by template_id.
                    HeroTemplate tempmt = heroModel.GetHeroTemplate(heroInfo.template_id);
                    AppendReward(gridMyHero, tempmt.icon, heroInfo.star_lv, heroInfo.level, heroInfo.quality_lv);
                }
                // The hero container shows only when the enemy has at least one hero. With no
                // enemyInfo, the head and level widgets keep whatever was last drawn.
                headContainerGo.SetActive(true);
                gridMyHero.Reposition();
            }
            else
            {
                headContainerGo.SetActive(false);
            }

            lvTxt.text = model.enemyInfo.level.ToString();
            IconUtils.LoadIcon(head, "Icon_HeroHead", model.enemyInfo.head_id.ToString());
        }
        else
        {
            headContainerGo.SetActive(false);
        }
    }

    private void AppendReward(UIGrid grid, int headId, int starNum, int level, int quality)
    {
        // Clones the guardHeroItemGo template as a new child of the grid, then opens it with the
        // head icon, stars, level and quality.
        GuardHeroItem heroItem = GameUITools.AddNewChild<GuardHeroItem>(grid.gameObject, guardHeroItemGo);
        heroItem.Open(headId, starNum, level, quality);
    }

    public override void Dispose()
    {
        // Listeners are detached and both grids emptied before the base disposal; each grid is
        // null-checked first.
        RemoveGlobalEventListener();
        if (gridPlayer != null)
        {
            GameUITools.ClearChild(gridPlayer.gameObject);
        }
        if (gridMyHero != null)
        {
            GameUITools.ClearChild(gridMyHero.gameObject);
        }
        base.Dispose();
    }

    /// <summary>
    /// Marks the panel as full-screen for the container.
    /// </summary>
    protected override bool fullScreen
    {
        get
        {
            return true;
        }
    }
}
