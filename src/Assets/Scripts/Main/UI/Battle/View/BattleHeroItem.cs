/*
 * Shows one hero's tile during battle: portrait, quality frame, stars, level, health and fury
 * bars, a dark overlay when health is zero, and a glow that asks the bound member to cast its
 * burst when clicked. The static look comes from heroInfo in UpdateShow at Start. Live values come
 * from memberInfo events, which set the target fractions currHp and currMp. Update then eases the
 * mp slider and the trailing hpMove slider toward those targets every frame.
 */
using Interface.Base;
using System;
using UnityEngine;

public class BattleHeroItem : UIContainer
{
    /// <summary>
    /// Filled by InjectModel and InjectOtherModels; heroModel stays null if the injected list holds
    /// no HeroModel, which OnSkillState checks for.
    /// </summary>
    private BattleModel model;
    private HeroModel heroModel;

    private UISprite icon;
    private UISprite rect;
    private UISprite over;
    private UISprite black;
    private UISlider hpMove;
    private UISlider hp;
    private UISlider mp;
    private UIGrid starGrid;
    private UILabel lv;

    public UISprite glow;

    /// <summary>
    /// Largest change per frame for the eased sliders, in slider units from 0 to 1, so a fall from
    /// full to empty takes about 20 frames.
    /// </summary>
    private float speed = 0.05f;

    private Battle.MemberInfo _memberInfo;
    private HeroInfo _heroInfo;

    /// <summary>
    /// Target fractions from 0 to 1 that Update moves the mp and hpMove sliders toward; hp itself
    /// is set directly.
    /// </summary>
    private float currMp;
    private float currHp;

    void Awake()
    {
        icon = Find<UISprite>("icon");
        rect = Find<UISprite>("rect");
        over = Find<UISprite>("over");
        black = Find<UISprite>("black");

        glow = Find<UISprite>("glow");
        // The glow stays hidden until OnSkillState finds the burst ready.
        UIEventListener.Get(glow.gameObject).onClick = OnClickGlow;
        glow.gameObject.SetActive(false);

        hpMove = Find<UISlider>("hpMove");
        hp = Find<UISlider>("hp");
        mp = Find<UISlider>("mp");

        starGrid = Find<UIGrid>("Grid");
        lv = Find<UILabel>("lv");
    }

    void OnClickGlow(GameObject go)
    {
        // Clicks before a member is bound do nothing.
        if (memberInfo == null)
        {
            return;
        }
        memberInfo.DispatchEvent(new Battle.MemberInfoEvent("burst_cast", null));
    }

    public override void Start()
    {
        base.Start();
        UpdateShow();
    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.battle; }
    }

    public override void InjectModel(Interface.Base.IModel modelI)
    {
        model = modelI as BattleModel;
    }

    public override int[] OtherModelId
    {
        // The order of this array is the order of the list passed to InjectOtherModels, so the
        // hero model arrives at index 0.
        get { return new int[] { (int)EnumModel.Id.hero }; }
    }

    public override void InjectOtherModels(System.Collections.Generic.List<Interface.Base.IModel> modelsI)
    {
        heroModel = modelsI[0] as HeroModel;
    }

    public Battle.MemberInfo memberInfo
    {
        get { return _memberInfo; }
        set
        {
            // The three handlers run once right away, so the tile matches the member's current
            // state before any event arrives.
            _memberInfo = value;

            OnSkillState();
            OnMpChange();
            OnHpChange();

            // Three burst events share one handler, because the glow depends on all three flags
            // together.
            memberInfo.AddEventListener("burst_state_change", OnSkillState);
            memberInfo.AddEventListener("burst_enable_change", OnSkillState);
            memberInfo.AddEventListener("burst_target_enable", OnSkillState);
            memberInfo.AddEventListener("brust_manual", OnCastManual);
            memberInfo.AddEventListener("fury_change", OnMpChange);
            memberInfo.AddEventListener("hp_change", OnHpChange);
        }
    }

    public override void Dispose()
    {
        if (memberInfo != null)
        {
            // Removes the same six subscriptions the memberInfo setter adds.
            memberInfo.RemoveEventListener("burst_state_change", OnSkillState);
            memberInfo.RemoveEventListener("burst_enable_change", OnSkillState);
            memberInfo.RemoveEventListener("burst_target_enable", OnSkillState);
            memberInfo.RemoveEventListener("brust_manual", OnCastManual);
            memberInfo.RemoveEventListener("fury_change", OnMpChange);
            memberInfo.RemoveEventListener("hp_change", OnHpChange);
        }

        base.Dispose();
    }


    public HeroInfo heroInfo
    {
        get { return _heroInfo; }
        set
        {
            _heroInfo = value;
        }
    }

    private void UpdateShow()
    {
        // heroInfo must be set before Start for the static look to appear; otherwise the tile
        // keeps its prefab defaults.
        if (heroInfo == null)
        {
            return;
        }

        IconUtils.LoadIcon(icon, heroInfo.heroTemplate.icon);
        // The quality level picks the sprite key, for example qualityLv 3 looks up
        // "quality_rect_3".
        rect.spriteName = ResConst.COMMON_NAME_DIC["quality_rect_" + heroInfo.qualityLv];
        over.spriteName = ResConst.COMMON_NAME_DIC["quality_over_" + heroInfo.qualityLv];
        GameUITools.GridChildNum(starGrid, (int)heroInfo.heroTemplate.star_level);
        lv.text = heroInfo.level + string.Empty;

        // Only the target is set here; the mp slider reaches it through Update.
        currMp = heroInfo.currentFury / 1000f;
        currHp = heroInfo.currentHp / heroInfo.battleAttribute.hp;

        hp.value = currHp;

        black.gameObject.SetActive(heroInfo.currentHp == 0);
        glow.gameObject.SetActive(false);
    }

    void OnMpChange(Interface.Base.IEvent obj = null)
    {
        currMp = memberInfo.fury / memberInfo.attribute.maxFury;
    }

    void OnHpChange(Interface.Base.IEvent obj = null)
    {
        // The float cast keeps the division fractional, for example 250 of 1000 hp gives 0.25.
        currHp = (float)memberInfo.hp / memberInfo.attribute.maxHp;

        hp.value = currHp;

        black.gameObject.SetActive(memberInfo.hp == 0);
    }

    void Update()
    {
        // Rises snap straight to the target, and falls move at most speed per frame, for example
        // from 0.8 toward 0.7: first 0.75, then the 0.05 remainder is not above speed, so the
        // slider lands on 0.7.
        float step = currMp - mp.value;
        if (step != 0)
        {
            if (Math.Abs(step) > speed)
            {
                mp.value += step > 0 ? speed : -speed;
            }
            else
            {
                mp.value = currMp;
            }

            if (step > 0)
            {
                mp.value = currMp;
            }
        }

        // hp already jumped in OnHpChange, so hpMove lags behind it on damage and shows the lost
        // part as a shrinking strip.
        step = currHp - hpMove.value;
        if (step != 0)
        {
            if (Math.Abs(step) > speed)
            {
                hpMove.value += step > 0 ? speed : -speed;
            }
            else
            {
                hpMove.value = currHp;
            }

            if (step > 0)
            {
                hpMove.value = currHp;
            }
        }
    }

    void OnSkillState(Interface.Base.IEvent obj = null)
    {
        // The glow is reset first, so any one flag going false hides it.
        glow.gameObject.SetActive(false);
        if (memberInfo.burstEnable && memberInfo.burstState == Battle.BurstState.OK && memberInfo.burstTargetEnable)
        {
            glow.gameObject.SetActive(true);
            if (heroModel != null)
            {
                // Tells listeners on the hero model that this tile's burst is ready, passing the
                // tile as the payload.
                heroModel.DispatchEvent(new CustomEvent("eventSkillReady", this));
            }
        }
    }

    void OnCastManual(Interface.Base.IEvent obj)
    {
        // Unlike OnSkillState, this does not check heroModel for null.
        heroModel.DispatchEvent(new CustomEvent("eventDemoSkillReady", this));
    }
}
