/*
 * Holds battle state and notifies views through events. EnterBattle and EndBattle move a battle
 * between OUT and IN. While IN, the radio state, control type and speed can change, and each
 * change fires a BattleModelEvent whose type is one of that class's constants. Control type
 * decides speed through FreshBattleSpeed, and PVP always reads as AUTO. EndBattle keeps the last
 * result before dropping the battle. The file also opens battle panels through the shared
 * viewInfo, looks up monster and team templates, parses damage HUD settings, and builds the
 * resource load lists for battle UI, heroes and monsters.
 */
using Interface.Base;
using UnityEngine;
using System;
using System.Collections.Generic;
using Battle;
using pb;
using JsonFx.Serialization;

public class BattleModel : EventDispatcher, Interface.Base.IModel 
{
    public static string UPDATE_MEMBER_INFO = "UPDATE_MEMBER_INFO";
    public const int TYPE_PIRATE = 2;
    public static string UPDATE_CURR_TROOP_HERO_INFOS = "UPDATE_CURR_TROOP_HERO_INFOS";

    public const string EVENT_CLOSE_BATTLE_SUMUP = "EVENT_CLOSE_BATTLE_SUMUP";
    public static string EVENT_OPEN_BATTLEMAIN_VIEW = "EVENT_OPEN_BATTLEMAIN_VIEW";
    public const string EVENT_TO_EXIT_BATTLE = "EVENT_TO_EXIT_BATTLE";
	private TemplateManager _templateManager;

	private BattleInfo _battleInfo;
	public Dictionary<string, object> monsterGroupTemplateDic = null;
	public Dictionary<string, object> monsterTemplateDic = null;
    public Dictionary<string, HUDHolder> damageHUDConfig;
    public List<HeroInfo> currTroopHeroInfos; 	
    public int modelType;
    public BattleType modelBattleType;
	public TemplateManager templateManager
	{
		get
		{
			return _templateManager;
		}
		set
		{
			_templateManager = value;
		}
	}
	public ViewInfo viewInfo = new ViewInfo();
	public bool isHasDiJing;
	
	/// <summary>
	/// Lifecycle gate: OUT until EnterBattle, IN until EndBattle. The constructor starts it at OUT.
	/// </summary>
	private BattleState _battleState;
	public BattleState battleState
	{
		get { return _battleState; }
	}

	public void EnterBattle(BattleInfo battleInfo)
	{
		// Ignored unless OUT, so a second call during a battle does nothing. battleInfo is
		// assigned before the control type is read, so a PVP battle is forced to AUTO. Speed is
		// then recomputed and state_change fires.
		if(_battleState == BattleState.OUT)
		{
			_battleInfo = battleInfo;
			_battleInfo.Setup();
			_battleInfo.battleControllType = battleControllType;
			_battleState = BattleState.IN;
			FreshBattleSpeed();
			DispatchEvent(new BattleModelEvent("state_change"));
		}
	}

	public void EndBattle()
	{
		// Ignored unless IN. Result, lose type and proto are copied first because battleInfo
		// becomes null. End status and radio state are reset through their fields, so no
		// radio_state_change event fires.
		if(_battleState == BattleState.IN)
		{
			_lastBattleResult = battleInfo.battleResult;
			_lastBattleLoseType = battleInfo.battleLoseType;
			_lastResultPackage = battleInfo.proto;
			_battleInfo = null;
			_battleEndStatus = BattleEndStatus.NONE;
			_battleRadioState = BattleRadioState.PAUSE;
			_battleState = BattleState.OUT;
			DispatchEvent(new BattleModelEvent("state_change"));
		}
	}

	public void ForceEndBattle()
	{
		// Setting ENDING means repeated calls dispatch force_end_battle only once per battle;
		// EndBattle resets it to NONE.
		if(_battleState == BattleState.IN && _battleEndStatus != BattleEndStatus.ENDING)
		{
			_battleEndStatus = BattleEndStatus.ENDING;
			DispatchEvent(new BattleModelEvent("force_end_battle"));
		}
	}

	private BattleRadioState _battleRadioState;
	public BattleRadioState battleRadioState
	{
		get { return _battleRadioState; }
		set
		{
			// A change outside a battle, or to the same value, is dropped with no event.
			if(_battleState == BattleState.IN && _battleRadioState != value)
			{
				_battleRadioState = value;
				DispatchEvent(new BattleModelEvent("radio_state_change"));
			}
		}
	}

	private BattleControllType _battleControllType;
	public BattleControllType battleControllType
	{
		get
		{
			// PVP always reports AUTO, using the live battle's type or, with no battle,
			// modelBattleType. Otherwise the stored choice is returned.
			if(_battleInfo != null)
				return _battleInfo.battleType == BattleType.PVP ? BattleControllType.AUTO : _battleControllType;
			else
				return modelBattleType == BattleType.PVP ? BattleControllType.AUTO : _battleControllType;
		}
		set
		{
			// Unlike the other setters, the speed recompute and controll_type_change run even when
			// the value is unchanged. The active battle receives the new type as well.
			if(_battleControllType != value)
			{
				_battleControllType = value;
				if (_battleInfo != null)
					_battleInfo.battleControllType = _battleControllType;
			}
			FreshBattleSpeed();
			DispatchEvent(new BattleModelEvent("controll_type_change"));
		}
	}

	private void FreshBattleSpeed ()
	{
		// AUTO runs at 1.5 unless the active battle is PVP, where it runs at 1; NORMAL runs at 1.
		// The value goes through the battleSpeed setter, so speed_change fires only on a real
		// change.
		switch(battleControllType)
		{
		case BattleControllType.AUTO:
			if(_battleInfo != null && _battleInfo.battleType == BattleType.PVP)
				battleSpeed = 1f;
			else
				battleSpeed = 1.5f;
			break;
		case BattleControllType.NORMAL:
			battleSpeed = 1f;
			break;
		}
	}

	public string saveBattleControllType
    {
        get
        {
            // Stored as a string in PlayerPrefs and written to disk on every set. Returns "0" when
            // nothing has been saved.
            if (PlayerPrefs.HasKey("PLAYER_PREFS_BATTLE_CONTROLL_TYPE_IDS"))
            {
                string savePlayerName = PlayerPrefs.GetString("PLAYER_PREFS_BATTLE_CONTROLL_TYPE_IDS");
                return savePlayerName;
            }
            return "0";
        }
        set
        {
            PlayerPrefs.SetString("PLAYER_PREFS_BATTLE_CONTROLL_TYPE_IDS", value);
            PlayerPrefs.Save();

        }
    }

	private float _battleSpeed;
	public float battleSpeed
	{
		get { return _battleSpeed; }
		set
		{
			// speed_change fires only when the new value differs from the current one.
			if(_battleSpeed != value)
			{
				_battleSpeed = value;
				DispatchEvent(new BattleModelEvent("speed_change"));
			}
		}
	}

	private BattleEndStatus _battleEndStatus;

	private int _lastBattleResult;
	public int lastBattleResult
	{
		get{ return _lastBattleResult; }
	}

	private BattleLoseType _lastBattleLoseType;
	public BattleLoseType lastBattleLoseType
	{
		get{ return _lastBattleLoseType; }
	}

	public int Id
	{
		get{ return (int)EnumModel.Id.battle; }
	}

	public BattleInfo battleInfo
	{
		get{ return _battleInfo; }
	}

	public int battleEvaluate;
	/// <summary>
	/// Kept after EndBattle clears battleInfo, alongside lastBattleResult and lastBattleLoseType.
	/// </summary>
	private instance_battle _lastResultPackage;
	public instance_battle lastResultPackage
	{
		get { return _lastResultPackage; }
	}

	public BattleModel()
	{
		// Starts out of battle, paused, under NORMAL control at speed 1.
		_battleState = BattleState.OUT;
		_battleRadioState = BattleRadioState.PAUSE;
		_battleControllType = BattleControllType.NORMAL;
		_battleSpeed = 1f;
		_battleEndStatus = BattleEndStatus.NONE;
	}

    public MonsterGroupTemplate GetMonsterGroupTemplate(int id)
    {
        // Unlike GetMonsterTemplate, a missing id throws from the dictionary indexer instead of
        // returning null.
        return (MonsterGroupTemplate)monsterGroupTemplateDic[id + ""];
    }

    public MonsterTemplate GetMonsterTemplate(int id)
    {
        if (monsterTemplateDic.ContainsKey(id + ""))
            return (MonsterTemplate)monsterTemplateDic[id + ""];

        return null;
    }

    internal void OpenBattleMainPanel(BattleType type, int modelType, List<HeroInfo> heroInfos)
    {
		// The battle type, mode and troop are stored before dispatching, so listeners of both
		// events can read them.
		isHasDiJing = false;
        this.modelBattleType = type;
        this.modelType = modelType;
        this.currTroopHeroInfos = heroInfos;
        DispatchEvent(new CustomEvent(BattleModel.UPDATE_CURR_TROOP_HERO_INFOS));
        OpenMainPanel(true);
    }

    internal void OpenMainPanel(bool isShow)
    {
        viewInfo.isShow = isShow;
        viewInfo.viewType = "mainPanel";
        DispatchEvent(new CustomEvent(BattleModel.EVENT_OPEN_BATTLEMAIN_VIEW));
    }

    internal void OpenStopPanel(bool isShow)
    {
        // Showing the panel pauses and hiding it resumes. Outside a battle the radio setter
        // ignores this, but the panel event still fires.
        if(isShow)
        {
            battleRadioState = BattleRadioState.PAUSE;
        }
        else
        {
            battleRadioState = BattleRadioState.PLAY;
        }
       
        viewInfo.isShow = isShow;
        viewInfo.viewType = "stopPanel";
        DispatchEvent(new CustomEvent("eventOpenView"));
    }

    internal void OpenBossPanel()
    {
        viewInfo.viewType = "bossPanel";
        DispatchEvent(new CustomEvent("eventOpenView"));
    }

    internal void OpenWinPanel()
    {
        viewInfo.viewType = "winPanel";
        DispatchEvent(new CustomEvent("eventOpenView"));
    }

    internal void OpenLosePanel()
    {
        viewInfo.viewType = "losePanel";
        DispatchEvent(new CustomEvent("eventOpenView"));
    }

    internal void CloseBattleSumup()
    {
        DispatchEvent(new CustomEvent(BattleModel.EVENT_CLOSE_BATTLE_SUMUP));
    }

    internal void ToExitBattle()
    {
        DispatchEvent(new CustomEvent(BattleModel.EVENT_TO_EXIT_BATTLE));
    }

    public void ConfigDamageTemplates(List<BattleDamageTemplate> damageTemplates)
    {
        // Builds damage HUD settings keyed by template type. A null list logs an error and keeps
        // any previous config.
        if(damageTemplates == null)
        {
            DebugUtil.LogError("ConfigDamageTemplates  Empty");
            return;
        }
       
        damageHUDConfig = new Dictionary<string, HUDHolder>();
        foreach(BattleDamageTemplate damageTemplate in  damageTemplates)
        {
            HUDHolder hud = null;

            #region 容错及错误提示处理
            try  // 采取容错处理
            {
                hud = JsonReader.Deserialize<HUDHolder>(damageTemplate.json);
            }
            catch (Exception e)
            {
                // JSON that fails to parse is logged as a warning and replaced by a built-in
                // default description, so every type still gets an entry.
                DebugUtil.LogWarning(string.Format("{0} HUD Failed ??? ", damageTemplate.type) + e);
                hud = JsonReader.Deserialize<HUDHolder>(@"{""text"":{""offset"":{""keyframe"":[{""time"":0,""value"":0},{""time"":1,""value"":40}]},""alpha"":{""keyframe"":[{""time"":1,""value"":1},{""time"":1,""value"":0}]},""scale"":{""keyframe"":[{""time"":0,""value"":0},{""time"":0.25,""value"":0.08}]},""font"":""yellow_num""},""sprites"":null}");
            }
            #endregion

            // A repeated type makes Dictionary.Add throw.
            damageHUDConfig.Add(damageTemplate.type, hud);
        }
    }

    #region 获取信息
    public teamImproveTemplate GetTeamImproveTemplate(long templateId)
    {
        // The template key is the id written as a decimal string.
        teamImproveTemplate dummy = _templateManager.GetTemplate<teamImproveTemplate>(templateId.ToString());
        return dummy;
    }

    #endregion




    #region 战斗资源加载
    public List<LoadInfo> GetBattleUILoadInfo()
    {
        // Fixed preload list in this order: five atlases, two views, five number fonts, then five
        // sounds.
        List<LoadInfo> loadInfoList = new List<LoadInfo>();

        UILoadInfo uiLoadInfo;
		uiLoadInfo = new UILoadInfo();
		uiLoadInfo.uiLoadType = UILoadType.ATLAS;
		uiLoadInfo.name = "BattleMainViewAtlas";
		loadInfoList.Add(uiLoadInfo);	

		uiLoadInfo = new UILoadInfo();
		uiLoadInfo.uiLoadType = UILoadType.ATLAS;
		uiLoadInfo.name = "BattleViewAtlas0";
		loadInfoList.Add(uiLoadInfo);

		uiLoadInfo = new UILoadInfo();
		uiLoadInfo.uiLoadType = UILoadType.ATLAS;
		uiLoadInfo.name = "BattleViewAtlas1";
		loadInfoList.Add(uiLoadInfo);

		uiLoadInfo = new UILoadInfo();
		uiLoadInfo.uiLoadType = UILoadType.ATLAS;
		uiLoadInfo.name = "BattleViewAtlas2";
		loadInfoList.Add(uiLoadInfo);

		uiLoadInfo = new UILoadInfo();
		uiLoadInfo.uiLoadType = UILoadType.ATLAS;
		uiLoadInfo.name = "BattleDamageAtlas";
		loadInfoList.Add(uiLoadInfo);

        uiLoadInfo = new UILoadInfo();
		uiLoadInfo.uiLoadType = UILoadType.VIEW;
		uiLoadInfo.name = "BattleMainView";
		loadInfoList.Add(uiLoadInfo);

		uiLoadInfo = new UILoadInfo();
		uiLoadInfo.uiLoadType = UILoadType.VIEW;
		uiLoadInfo.name = "BattleView";
		loadInfoList.Add(uiLoadInfo);

        string[] fontCacheList = new string[] { "gray_num", "green_num", "orange_num", "purple_num", "yellow_num"};
        foreach(string font in fontCacheList)
        {
            FontLoadInfo fontLoadInfo = new FontLoadInfo();
            fontLoadInfo.name = font;
            loadInfoList.Add(fontLoadInfo);
        }

        int[] soundCacheList = new int[] { 72001, 73009, 73012, 73002, 73017 };
        foreach (int sound in soundCacheList)
        {
            SoundLoadInfo soundLoadInfo = new SoundLoadInfo();
            soundLoadInfo.id = sound;
            loadInfoList.Add(soundLoadInfo);
        }

        return loadInfoList;
    }

    public List<LoadInfo> GetBattleHeroLoadInfo(List<HeroInfo> heroInfos)
    {
        // Adds one character model per hero, plus the load info of each open active skill; null
        // and closed skill slots are skipped. Five fixed effects are appended after all heroes.
        // Duplicates across heroes are not removed.
        List<LoadInfo> loadInfoList = new List<LoadInfo>();
        foreach(HeroInfo heroInfo in heroInfos)
        {
            CharacterLoadInfo characterLoadInfo = new CharacterLoadInfo();
            characterLoadInfo.id = heroInfo.modelId;
            loadInfoList.Add(characterLoadInfo);

            foreach(HeroSkillInfo heroSkillInfo in heroInfo.skillMap.Values)
            {
                if(heroSkillInfo != null && heroSkillInfo.isOpen)
                {
                    ISkillInfo skillInfo = heroSkillInfo.skillInfo;
                    if (skillInfo is IActiveSkillInfo)
                    {
                        loadInfoList.AddRange((skillInfo as IActiveSkillInfo).GetBattleLoadInfo());
                    }
                }
            }         
        }

        EffectLoadInfo effectLoadInfo0 = new EffectLoadInfo();
        effectLoadInfo0.id = 13040;
        loadInfoList.Add(effectLoadInfo0);

        EffectLoadInfo effectLoadInfo1 = new EffectLoadInfo();
        effectLoadInfo1.id = 11036;
        loadInfoList.Add(effectLoadInfo1);

        EffectLoadInfo effectLoadInfo2 = new EffectLoadInfo();
        effectLoadInfo2.id = 11010;
        loadInfoList.Add(effectLoadInfo2);

        EffectLoadInfo effectLoadInfo3 = new EffectLoadInfo();
        effectLoadInfo3.id = 16001;
        loadInfoList.Add(effectLoadInfo3);

        EffectLoadInfo effectLoadInfo4 = new EffectLoadInfo();
        effectLoadInfo4.id = 16002;
        loadInfoList.Add(effectLoadInfo4);

        return loadInfoList;
    }

    public List<LoadInfo> GetBattleMonsterLoadInfo(List<MonsterInfo> monsterInfos)
    {
        // Works like the hero list, but every monster skill is taken with no open check and no
        // extra effects.
        List<LoadInfo> loadInfoList = new List<LoadInfo>();
        foreach (MonsterInfo monsterInfo in monsterInfos)
        {
            CharacterLoadInfo characterLoadInfo = new CharacterLoadInfo();
            characterLoadInfo.id = monsterInfo.modelId;
            loadInfoList.Add(characterLoadInfo);

            foreach(ISkillInfo skillInfo in monsterInfo.skills)
            {
                if (skillInfo is IActiveSkillInfo)
                {
                    loadInfoList.AddRange((skillInfo as IActiveSkillInfo).GetBattleLoadInfo());
                }
            }
        }

        return loadInfoList;
    }
    #endregion
}

/// <summary>
/// Event type for this model's own notifications. The constants match the literal strings that
/// BattleModel dispatches.
/// </summary>
public class BattleModelEvent : CustomEvent
{
    public const string STATE_CHANGE = "state_change";
    public const string RADIO_STATE_CHANGE = "radio_state_change";
    public const string SPEED_CHANGE = "speed_change";
    public const string CONTROLL_TYPE_CHANGE = "controll_type_change";
    public const string FORCE_END_BATTLE = "force_end_battle";

    public BattleModelEvent(string type, object data = null)
        : base(type, data)
    {

    }
}
