/*
 * Main ranked-match screen. On show it binds widgets once in Init, then fills in level, head,
 * remaining challenges, phase, score, daily award, current match and defence heroes, subscribes to
 * RankMatchModel change events and tells the guide system. On hide it unsubscribes and removes the
 * effect. Buttons dispatch request events for match, fight, adjust and the rank list. A match
 * update while isRolling is set spins three scrolls for level, head and name. After all three
 * report finished, OnScrollFinish reveals the enemy heroes, plays the masks forward and shows the
 * fight guide effect.
 */
using Interface.Base;
using System.Collections.Generic;
using UnityEngine;

public class RankMatchMainPanel : PopContainer, IGuideView {

	public const string EVENT_REQUEST_MATCH = "eventRequestMatch";
	public const string EVENT_REQUEST_FIGHT = "eventRequestFight";
	public const string EVENT_REQUEST_ADJUST = "eventRequestAdjust";
    public const string EVENT_OPEN_RANK_LIST_PANEL = "eventOpenRankListPanel";
	private ScrollWrapContent scrollLevel;
	private ScrollWrapContent scrollIcon;
	private ScrollWrapContent scrollName;
	private UISprite spLight;
    private UISpriteAnimation lightAnimation;
    private UISprite iconPhase;
	private UISprite spPhase;
	private UISprite nextPhase;
	private UILabel txtLv;
	private UILabel txtScore;
	private UILabel txtNextScore;
	private UILabel txtGold;
	private UILabel txtCrystal;
	private UILabel txtTime;
    private UILabel txtTimes;
	private UILabel txtPower;
    private UILabel txtMedal;
    private UISprite spHead;
    private GameObject heroEnemy;
	private GameObject heroMine;
	private UIPanel heroMask;
    private TweenPosition heroMask1;
    private TweenPosition heroMask2;
	private GameObject txtMatching;
	private UILabel txtDot;
    private UIEffectDisplay effect;
	/// <summary>
	/// Public flag that this class only clears, in OnScrollFinish. While it is true, btn_roll is
	/// ignored, Update animates the dots, and a match update spins the scrolls instead of showing
	/// the result directly.
	/// </summary>
	public bool isRolling = false;
	private bool isInit = false;
    /// <summary>
    /// All three scrolls share OnScrollFinish; the third finish makes the count exceed 2, which
    /// ends the roll and resets the count to 0.
    /// </summary>
    private int rollCount = 0;
    /// <summary>
    /// RealTime moment at which Update may add the next dot.
    /// </summary>
    private float nextDot = 0;

	private RankMatchModel model;
	private MyUserInfo myUserInfo;
	private HeroModel heroModel;
	private BagModel bagModel;
	private GuideModel guideModel;
    private BattleArmyModel battleArmyModel;

    private static Dictionary<string, int> rq;
    private void Init()
    {
        if (isInit) return;
        isInit = true;
        base.Start();

        scrollLevel = Find<ScrollWrapContent>("scroll_level");
        scrollIcon = Find<ScrollWrapContent>("scroll_icon");
        scrollName = Find<ScrollWrapContent>("scroll_name");
        spLight = Find<UISprite>("light");
        lightAnimation = spLight.GetComponent<UISpriteAnimation>();
        // The light animation stays off until a roll starts and is switched off again when it
        // ends.
        lightAnimation.enabled = false;
        iconPhase = Find<UISprite>("icon_hg");

        spHead = Find<UISprite>("icon_head");
        spPhase = Find<UISprite>("cur_phase");
        nextPhase = Find<UISprite>("next_phase");
        txtLv = Find<UILabel>("txt_level");
        txtScore = Find<UILabel>("txt_score");
        txtNextScore = Find<UILabel>("txt_nextScore");
        txtGold = Find<UILabel>("txt_gold");
        txtCrystal = Find<UILabel>("txt_crystal");
        txtMedal = Find<UILabel>("txt_medal");
        txtTime = Find<UILabel>("txt_time");
        txtTimes = Find<UILabel>("txt_times");
        txtPower = Find<UILabel>("txt_power");

        heroEnemy = Find("hero_enemy");
        heroMine = Find("hero_mine");

        GameObject award = Find("award");

        heroMask = Find<UIPanel>("mask_hero");
        heroMask1 = Find<TweenPosition>("mask_hero_1");
        heroMask2 = Find<TweenPosition>("mask_hero_2");

		txtMatching = Find("txt_matching");
        txtDot = Find<UILabel>("txt_dot");
        effect = Find("tex").AddComponent<UIEffectDisplay>();

        // All three scrolls report to one handler, which counts their finishes.
        scrollLevel.OnFinish = OnScrollFinish;
        scrollIcon.OnFinish = OnScrollFinish;
        scrollName.OnFinish = OnScrollFinish;

        UIEventListener.Get(Find("btn_roll")).onClick = OnClick;
        UIEventListener.Get(Find("btn_help")).onClick = OnClick;
        UIEventListener.Get(Find("btn_close")).onClick = OnClick;
        UIEventListener.Get(Find("btn_fight")).onClick = OnClick;
        UIEventListener.Get(Find("btn_adjust")).onClick = OnClick;
        UIEventListener.Get(Find("btn_rank")).onClick = OnClick;

        // The key "RankMatchMainPanel" must match the one CheckGuideState sends.
        RegisterGuidePanel();
    }
    protected override void ToShow()
    {
        isShowCoverPanel = true;
        base.ToShow();
        // On close, the guide model gets the close check before anything else.
        if (!isShowing)
            CheckGuideOnClose();
        // Init runs on hide too, so effect exists for DestroyEffect even if the panel closes
        // before it was ever shown.
        Init();
        if (isShowing)
        {
            txtLv.text = myUserInfo.teamLevel + string.Empty;
            IconUtils.LoadIcon(spHead, myUserInfo.headId);
            // The handlers take an optional event, so they are called with none to draw the
            // current model state before listening starts.
            OnChallengeTimesChange();
            OnPhaseChange();
            OnScoreChange();
            OnMatchInfoChange();
            ShowMyDefend();
            AddListeners();
            CheckGuideState();
            CheckChangeName();
        }
        else
        {
            // Removes the same delegates AddListeners added, so the panel stops reacting to the
            // model while hidden.
            RomveListeners();
            effect.DestroyEffect();
        }
    }
    private void CheckChangeName()
    {
        if (myUserInfo != null)
        {
            // A null or empty team name opens the rename flow, passing false.
            if (myUserInfo.teamName == null || myUserInfo.teamName == string.Empty)
            {
                battleArmyModel.OpenChangeName(false);
            }
        }
    }
	private void AddListeners()
    {
		model.AddEventListener("eventChallengeTimesChange", OnChallengeTimesChange);
		model.AddEventListener("eventPhaseChange", OnPhaseChange);
		model.AddEventListener("eventScoreChange", OnScoreChange);
		model.AddEventListener("eventMatchInfoChange", OnMatchInfoChange);
		model.AddEventListener("eventDefendHerosChange", ShowMyDefend);
    }
    private void RomveListeners()
    {
		model.RemoveEventListener("eventChallengeTimesChange", OnChallengeTimesChange);
		model.RemoveEventListener("eventPhaseChange", OnPhaseChange);
		model.RemoveEventListener("eventScoreChange", OnScoreChange);
		model.RemoveEventListener("eventMatchInfoChange", OnMatchInfoChange);
		model.RemoveEventListener("eventDefendHerosChange", ShowMyDefend);
    }
	private void OnChallengeTimesChange(IEvent e = null)
    {
        txtTimes.text = "今日剩余次数：" + model.challengeTimes + "/" + model.challengeTimesSum;
    }
    private void OnPhaseChange(IEvent e = null)
    {
        HeroHelper.ShowRankPhase(spPhase, model.phase);
        if (model.phase > 0)
        {
            iconPhase.enabled = true;
            iconPhase.spriteName = ResNameUtil.GetPhaseResName(model.phase, 1);
        }
        else
            iconPhase.enabled = false;
		// Phase 13 is treated as the top: no next-phase sprite is shown and the text moves left.
		if (model.phase == 13)
        {
			nextPhase.gameObject.SetActive(false);
            txtNextScore.text = "已达最高阶位";
            txtNextScore.transform.localPosition = new Vector3(-447, 32);
		}
        else
        {
			nextPhase.gameObject.SetActive(true);
			HeroHelper.ShowRankPhase(nextPhase, model.phase+1);
            // Phase 12 shows only the lower bound of phase 13. Other phases show a range: if phase
            // 6 needs 1200 and phase 7 needs 1400, phase 5 shows (1200～1399).
            if (model.phase == 12)
            {
                PVPRankTemplate tpNextScore1 = model.GetPVPRankTemplate(13);
				txtNextScore.text = ">=" + tpNextScore1.point;
            }
            else
            {
                PVPRankTemplate tpNextScore = model.GetPVPRankTemplate(model.phase + 1);
                PVPRankTemplate tpSore1 = model.GetPVPRankTemplate(model.phase + 2);
                txtNextScore.text ="("+  tpNextScore.point + "～" + (tpSore1.point-1)+")";
            }
            txtNextScore.transform.localPosition = new Vector3(-370, 32);
		}

        ShowDayPhaseAward();
	}

    private void ShowDayPhaseAward()
    {
        // Zeroes all three labels first, so values from a previous phase do not stay when this
        // phase has no award or lacks an id.
        txtGold.text = "0"; txtCrystal.text = "0"; txtMedal.text = "0";
        string award = model.GetRankMatchDayAward(model.phase);
        if (string.IsNullOrEmpty(award))
            return;
        int id;
        int amount;
        // The award string is parsed into rows of id and amount; ids 1, 2 and 11 fill the gold,
        // crystal and medal labels, and other ids are ignored. int.Parse throws on non-numeric
        // text.
        string[,] awardArray = TemplateUtil.ParseFieldTo2DArray(award);
        for (int i = 0; i < awardArray.GetLength(0); i++)
        {
            id = int.Parse(awardArray[i, 0]);
            amount = int.Parse(awardArray[i, 1]);
            if (id == 1)
                txtGold.text = string.Empty + amount;
            else if (id == 2)
                txtCrystal.text = string.Empty + amount;
            else if (id == 11)
                txtMedal.text = string.Empty + amount;
        }
    }

	private void OnScoreChange(IEvent e = null)
    {
		txtScore.text = "("+ model.score+")";
	}
	private void OnMatchInfoChange(IEvent e = null)
    {
		// A null matchInfo means there is no opponent: placeholder text, the panel_hongd1 light,
		// and masks set to their from value.
		if (model.matchInfo == null)
        {
            txtTime.text = string.Empty;
            ShowMatchResult("??", "panel_suijtx", "???");
            spLight.spriteName = "panel_hongd1";
        }
        else
        {
            // Targets are set first, so both the rolling and the direct paths end on the real
            // opponent.
            txtTime.text = "重置次数"+ model.matchTimes+"次";
            scrollLevel.targetText = model.matchInfo.level + string.Empty;
            scrollIcon.targetSprite = model.matchInfo.headId + string.Empty;
            scrollName.targetText = model.matchInfo.name;
            if (isRolling)
            {
                // Shows the cover panel at alpha 0.1 during the roll; OnScrollFinish hides it
                // again.
                coverPanel.alpha = 0.1f;
                ShowCoverPanel();
                // The real level comes first, then three random levels. Unity's int Random.Range
                // excludes its maximum, so teamLevel 30 gives 25 to 34, and teamLevel 78 gives 73
                // to 79.
                BetterList<string> list = new BetterList<string>();
                list.Add(model.matchInfo.level + string.Empty);
                for (int i = 0; i < 3; i++)
                    list.Add(UnityEngine.Random.Range(myUserInfo.teamLevel - 5, Mathf.Min(80, myUserInfo.teamLevel + 5)) + string.Empty);
                scrollLevel.PlayText(list);

                list = new BetterList<string>();
                list.Add(model.matchInfo.name);
                for (int i = 0; i < 3; i++)
                {
                    // When there are fewer than three extra names, the list is padded with a fixed
                    // string so the name scroll always gets four entries.
                    if (i < model.matchInfo.names.size)
                        list.Add(model.matchInfo.names[i]);
                    else
                        list.Add("wsdsb");
                }
                scrollName.PlayText(list); 

                scrollIcon.Play();
                lightAnimation.enabled = true;
                // If the masks are not at their from value, they are jumped to the end and played
                // in reverse, back toward from.
                if (heroMask1.value.x != heroMask1.from.x)
                {
                    heroMask1.tweenFactor = 1;
                    heroMask2.tweenFactor = 1;
                    heroMask1.PlayReverse();
                    heroMask2.PlayReverse();
                }
				txtMatching.SetActive(true);
            }
            else
            {
                spLight.spriteName = "panel_lvd";
                HeroHelper.ShowHero(heroEnemy, 5, model.matchInfo.defendInfos);
                scrollLevel.SetRealTargetContent();
                scrollIcon.SetRealTargetContent();
                scrollName.SetRealTargetContent();
                // Without a roll, the result is shown at once and the masks jump straight to their
                // to value.
                heroMask1.value = heroMask1.to;
                heroMask2.value = heroMask2.to;
            }
            // Refreshes the mask panel after its children's positions change.
            heroMask.Invalidate(true);
		}
    }
    public void GuideMatch()
    {
        // GuideMatch and GuideFight play the same effect and differ only in where the effect
        // object is placed.
        effect.PlayEffect(16028, new Vector3(0, 0, 1.2f));
        effect.gameObject.transform.localPosition = new Vector3(450, 50);
    }
    public void GuideFight()
    {
        effect.PlayEffect(16028, new Vector3(0, 0, 1.2f));
        effect.gameObject.transform.localPosition = new Vector3(328, -55);
    }
    private void ShowMatchResult(string level, string icon, string name)
    {
        scrollLevel.targetText = level;
        scrollIcon.targetSprite = icon;
        scrollName.targetText = name;
        scrollLevel.SetRealTargetContent();
        scrollIcon.SetRealTargetContent();
        scrollName.SetRealTargetContent();
        heroMask1.value = heroMask1.from;
        heroMask2.value = heroMask2.from;
    }
	public void ShowMyDefend(IEvent e = null)
    {
		List<BaseHeroInfo> heros = model.defendHeros;
		// A null list leaves both the hero icons and the power label unchanged.
		if (heros == null)
			return;
        HeroHelper.ShowHero(heroMine, 5, heros);
		int power = 0;
        // The label shows the plain sum of the defence heroes' power values.
        for (int i = 0; i < heros.Count; i++)
            power += heros[i].power;
		txtPower.text = "当前战力:" + power;
	}
    public void CountDown(int seconds)
    {
        // Called from outside each tick; at zero or below it falls back to the same text
        // OnMatchInfoChange shows.
        if (seconds > 0)
            txtTime.text = "匹配倒计时：" + TimeUtils.Time2Str(seconds);
        else
        {
            if (model.matchInfo == null)
                txtTime.text = string.Empty;
            else
                txtTime.text = "重置次数" + model.matchTimes + "次";
        }
    }
    private void OnClick(GameObject target)
    {
        // Buttons are told apart by GameObject name, so the names here must match those wired in
        // Init.
        switch (target.name)
        {
            case "btn_roll":
                if (!isRolling)
                {
                    effect.DestroyEffect();
                    DispatchEvent(new CustomEvent(EVENT_REQUEST_MATCH));
                }
			break;
            case "btn_close":
				// Close only clears matchInfo and playState on the model.
				model.matchInfo = null;
				model.playState = false;
			break;
			case "btn_fight":
                effect.DestroyEffect();
                DispatchEvent(new CustomEvent(EVENT_REQUEST_FIGHT));
			break;
			case "btn_adjust":
				DispatchEvent(new CustomEvent(EVENT_REQUEST_ADJUST));
			break;
            case "btn_rank":
                // The title is set before the event so RankListPanel's ToShow reads it from the
                // model.
                model.rankTitle = "天梯排行榜";
				DispatchEvent(new CustomEvent(EVENT_OPEN_RANK_LIST_PANEL));
			break;
			case "btn_help":
				HelpInfoPanel.ShowHelpInfo("1.玩家战队等级达到10级开放此功能；\n2.每位玩家初始天梯积分值为1000，最低分数为800；\n"+
					"3.根据玩家积分值不同，共将天梯分为五个阶位，最高级为“王者”级别；\n"+
					"4.每位玩家每日拥有5次挑战机会，每次战斗有3次选择对手的机会，挑战次数次日5点更新重置；\n"+
					"5.系统会根据当前玩家的综合实力，匹配战力相当的对手，战胜对手积分增加，反之积分减少；\n"+
					"6.天梯管理员每日21：00定时发放奖励，阶位越高，奖励越丰厚！\n");
			break;
        }
    }

	private void OnScrollFinish()
    {
        if (++rollCount > 2)
        {
            rollCount = 0;
            isRolling = false;
            lightAnimation.enabled = false;
            spLight.spriteName = "panel_lvd";
			txtMatching.SetActive(false);
            // Reads matchInfo.defendInfos, which the rolling path in OnMatchInfoChange set
            // beforehand.
            HeroHelper.ShowHero(heroEnemy, 5, model.matchInfo.defendInfos);
            // Setting tweenFactor to 0 before PlayForward makes the masks play from the start.
            heroMask1.tweenFactor = 0;
            heroMask2.tweenFactor = 0;
            heroMask1.PlayForward();
            heroMask2.PlayForward();
			coverPanel.gameObject.SetActive(false);
            GuideFight();
            CheckGuideState();
        }
    }

	private void Update()
    {
        if (!isRolling)
            return;
        if (RealTime.time < nextDot)
            return;
        // Steps every 0.5 s of real time, cycling ".", "..", "..."; at three dots the text resets
        // to one.
        nextDot = RealTime.time + 0.5f;
		if(txtDot.text.Length > 2) 
			txtDot.text = ".";
		else
			txtDot.text += ".";
    }

	/// <summary>
	/// Start does nothing; base setup runs from Init.
	/// </summary>
	private void Start ()
	{}
	/// <summary>
	/// InjectOtherModels reads these six models by index, in this order.
	/// </summary>
	public override int[] OtherModelId {
		get {return new int[] {(int)EnumModel.Id.rankMatch, (int)EnumModel.Id.user, (int)EnumModel.Id.hero, (int)EnumModel.Id.bag, (int)EnumModel.Id.guide, (int)EnumModel.Id.battleArmy};}
	}
	public override void InjectOtherModels (List<Interface.Base.IModel> modelsI)
	{
		model = modelsI[0] as RankMatchModel;
		myUserInfo = (modelsI[1] as UserModel).myUserInfo;
		heroModel = modelsI[2] as HeroModel;
		bagModel = modelsI[3] as BagModel;
        guideModel = modelsI[4] as GuideModel;
        battleArmyModel = modelsI[5] as BattleArmyModel;
	}

    /// <summary>
    /// Lets the guide system look up a widget of this panel by its name.
    /// </summary>
    public GameObject GetElement(string key)
    {
        GameObject ret = null;
        ret = Find(key);
        return ret;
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
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "RankMatchMainPanel"));
    }
    public void RegisterGuidePanel()
    {
        Battle.Singleton<GuideManager>.inst.SetGuidePanelByType("RankMatchMainPanel", this);
    }
}
