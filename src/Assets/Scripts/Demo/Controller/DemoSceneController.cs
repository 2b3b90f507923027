/*
 * Runs the scripted tutorial battle in the demo scene. Once models and the manager are injected,
 * it listens for scene-ready, battle-state, summary-close and guide events. Scene-ready builds
 * both teams, loads and places their characters asynchronously and registers for ticks, and the
 * last enemy to load starts the battle. When all members report ready, it applies template fury
 * and HP bonuses and hooks burst and first-attack listeners. Each tick then compares elapsed
 * battle time with per-hero template times to force bursts or pause for guide talks; a finished
 * guide group resumes or quits, and leaving clears objects, teams and per-session flags.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Interface.Base;
using pb;
using Battle;

//新手教学关
public class DemoSceneController : IController, IModelInjection, IManagerInjection, ITick
{
    private DemoModel model;
    private SceneModel sceneModel;
    private GuideModel guideModel;
    private HeroModel heroModel;
    private TeamModel teamModel;
    private BattleModel battleModel;
    private InstanceModel instanceModel;
    private MainViewModel mainViewModel;
    private LoginModel loginModel;

    private Manager manager;

    //怪物初始出生点(固定一组)
    private Transform monsterPoint;
    //我方初始出生点(固定一组)
    private Transform startPoint;
    /// <summary>
    /// Scene object named after the scene id plus "_config". It is hidden while the demo runs, then
    /// reactivated and destroyed in ClearScene.
    /// </summary>
    private GameObject config;

    /// <summary>
    /// Player hero list taken from model.myInfos in CreatePlayerTeamInfo. The spawn callbacks index
    /// it by hero slot, and OnSpawnEnemyTeam passes it into the battle.
    /// </summary>
    private List<HeroInfo> heroInfo;
    /// <summary>
    /// Enemy team built by CreateEnemyTeamInfo with id 1. CreatePlayerTeamInfo uses a local of the
    /// same name for the player team.
    /// </summary>
    private TeamInfo team;

    //我方全部上阵英雄
    private CharacterCtrl playerLeader;
    //怪物第一个上阵英雄
    private CharacterCtrl enemyLeader;

    //怪物全部上阵英雄信息
    private List<HeroInfo> enemyInfos = new List<HeroInfo>();
    //怪物全部上阵英雄对象
    private List<CharacterCtrl> enemiesCtrlList = new List<CharacterCtrl>();
    //我方全部上阵英雄对象
    private List<CharacterCtrl> playerCtrlList = new List<CharacterCtrl>();
    //相对位置偏移,和英雄出生先后和站位相关
    private readonly Vector3[] followOffset = {
		       new Vector3(0, 0, 0),
		       new Vector3(1, 0, -1.5f),
		       new Vector3(-1, 0, -1.5f),
		       new Vector3(-1.5f, 0, -3),
		       new Vector3(1.5f, 0, -3),
	};

    /// <summary>
    /// Zero means combat has not started for this session. AllReadyHandler sets it and
    /// ClearSceneData resets it, and CheckTimeEvent runs the cast and talk checks only while it is
    /// positive.
    /// </summary>
    private float startCombatTime = 0f; //战斗开始时间
    /// <summary>
    /// Hero ids whose scripted burst has already fired this session, so each fires at most once
    /// until ClearSceneData clears the dictionary.
    /// </summary>
    private Dictionary<long, bool> castStateDict = new Dictionary<long, bool>();
    /// <summary>
    /// Hero ids whose scripted talk has already fired this session; it is cleared in ClearSceneData
    /// just like the cast dictionary.
    /// </summary>
    private Dictionary<long, bool> talkStateDict = new Dictionary<long, bool>();

    /// <summary>
    /// Id of the most recent hero whose talk paused the battle, with 0 meaning none.
    /// OnClickAnyWhereGroupComplete reads it to choose between quitting and resuming, and it stays
    /// set until ClearSceneData.
    /// </summary>
    private long lastTalkHeroId = 0;

    public void InjectModel(IModel modelI)
    {
        model = modelI as DemoModel;
    }

    public int ModelId
    {
        get { return (int)EnumModel.Id.demo; }
    }

    /// <summary>
    /// Indices follow the order of OtherModelId, so the two must change together. These fields must
    /// be set before InjectManager, whose listener registration dereferences sceneModel,
    /// battleModel and guideModel.
    /// </summary>
    public void InjectOtherModels(List<IModel> modelsI)
    {
        sceneModel = modelsI[0] as SceneModel;
        guideModel = modelsI[1] as GuideModel;
        heroModel = modelsI[2] as HeroModel;
        teamModel = modelsI[3] as TeamModel;
        battleModel = modelsI[4] as BattleModel;
        instanceModel = modelsI[5] as InstanceModel;
        mainViewModel = modelsI[6] as MainViewModel;
        loginModel = modelsI[7] as LoginModel;
    }

    public int[] OtherModelId
    {
        get { return new int[] { 
			(int)EnumModel.Id.scene,   //(int)EnumModel.Id.scene
			(int)EnumModel.Id.guide,   //(int)EnumModel.Id.guide
			(int)EnumModel.Id.hero,    //(int)EnumModel.Id.hero
            (int)EnumModel.Id.team,    //(int)EnumModel.Id.team
            (int)EnumModel.Id.battle,  //(int)EnumModel.Id.battle
			(int)EnumModel.Id.instance,//(int)EnumModel.Id.instance
            (int)EnumModel.Id.mainview,
            (int)EnumModel.Id.login
		}; }
    }

    public void Dispose()
    {
    }

    public void InjectManager(IManager managerI)
    {
        manager = managerI as Manager;
        // Listeners are registered here, so the other models must already be injected when the
        // manager is.
        AddGlobleListeners();
    }

    /// <summary>
    /// Minimum spacing, in seconds of Time.time, between scripted-event checks. It is also the
    /// window used by the per-second debug readout.
    /// </summary>
    private float CHECK_CAST_INTERVAL = 0.1f;
    /// <summary>
    /// Runs every tick once InitScene has added this controller to the tick manager, but does
    /// nothing outside the demo battle or before battle info exists. The count argument is not
    /// used.
    /// </summary>
    public void Update(int count, float deltaTime)
    {
        if (!isGuarding)
        {
            return;
        }

        // GetTimeElapse reads battleInfo, which exists only after the battle has been entered.
        if (battleModel.battleInfo == null)
        {
            return;
        }

        CheckTimeEvent();
    }

    private float lastCheckTime;
    private void CheckTimeEvent()
    {
        // Zero marks the first check. Stamping the current time here makes that first call return
        // below, so checks begin one interval later.
        if (lastCheckTime == 0.0f)
        {
            lastCheckTime = Time.time;
        }

        // Throttles to one check per CHECK_CAST_INTERVAL; with an interval of 0.1, a call 0.04 s
        // after the previous check returns early.
        if (Time.time - lastCheckTime < CHECK_CAST_INTERVAL)
        {
            return;
        }

        lastCheckTime = Time.time;

        float timeLast = GetTimeElapse();

        if (DemoConst.SHOW_LOG_INFO)
        {
            // Shows the whole second only when the fractional part is within one interval. With
            // 4.07 s elapsed it shows "4", and at 4.5 s it shows nothing, giving roughly one
            // readout per second.
            if ((timeLast - (int)timeLast) <= CHECK_CAST_INTERVAL)
            {
                GameUITools.ShowMsg((int)timeLast + "");
            }
        }

        // startCombatTime is set only when all members are ready, so forced bursts and talks wait
        // for that point even though the battle clock is already running.
        if (startCombatTime > 0.0f)
        {
            CheckCastSpell(timeLast);
            CheckTalk(timeLast);
        }
    }

    /// <summary>
    /// Elapsed battle seconds, computed as the configured fighting time minus the remaining time.
    /// If the fighting time were 90 and 85.5 remained, this gives 4.5.
    /// </summary>
    private float GetTimeElapse()
    {
        return (DemoConst.BATTLE_FIGHTING_TIME - battleModel.battleInfo.battleRestTime);
    }

    /// <summary>
    /// Both sides use the same talk rule, and the player heroes are checked first on each pass.
    /// </summary>
    private void CheckTalk(float timeLast)
    {
        foreach (HeroInfo item in model.myInfos)
        {
            CheckTalkSingle(item, timeLast);
        }

        foreach (HeroInfo item in model.enemyInfos)
        {
            CheckTalkSingle(item, timeLast);
        }
    }

    /// <summary>
    /// Fires a hero's scripted talk once. When the template's talk_time is positive and elapsed
    /// time has passed it, the hero is marked as talked and stored in lastTalkHeroId, the battle is
    /// paused and the guide is asked to show its panel. A talk_time of 0 or below disables the
    /// talk, and dead heroes are skipped without being marked.
    /// </summary>
    private void CheckTalkSingle(HeroInfo heroInfo, float timeLast)
    {
        bool talk = GetTalkState(heroInfo.id);
        if (talk == true)
        {
            return;
        }

        if (heroInfo == null || heroInfo.live == false)
        {
            return;
        }

        DemoBattleHeroTemplate demoBattleHeroTemplate = model.GetDemoBattleHeroTemplate(
                (int)heroInfo.id);
        string timeStr = demoBattleHeroTemplate.talk_time;
        // float.Parse throws on text that is not a number, so the template field must hold a
        // numeric string.
        float time = float.Parse(timeStr);
        if (time > 0.0f && timeLast > time)
        {
            lastTalkHeroId = heroInfo.id;

            SetTalkState(heroInfo.id, true);
            BreakBattle();
            CheckTalkGuideState();
            return;
        }
    }

    /// <summary>
    /// The player side passes castManual true, so only player bursts also dispatch the manual burst
    /// event.
    /// </summary>
    private void CheckCastSpell(float timeLast)
    {
        foreach (HeroInfo item in model.myInfos)
        {
            CheckCastleSingle(item, timeLast, true);
        }

        foreach (HeroInfo item in model.enemyInfos)
        {
            CheckCastleSingle(item, timeLast, false);
        }
    }

    /// <summary>
    /// Forces a hero's burst once its positive template cast_time has passed: fury is filled to the
    /// maximum and the burst state ends at OK. The hero is marked as cast before the member and
    /// life checks, so a hero missing from the battle or dead at that moment is never retried.
    /// </summary>
    private void CheckCastleSingle(HeroInfo heroInfo, float timeLast, bool castManual)
    {
        bool cast = GetCastState(heroInfo.id);
        if (cast == true)
        {
            return;
        }

        DemoBattleHeroTemplate demoBattleHeroTemplate = model.GetDemoBattleHeroTemplate(
            (int)heroInfo.id);
        string timeStr = demoBattleHeroTemplate.cast_time;
        float time = float.Parse(timeStr);
        if (time > 0.0f && timeLast > time)
        {
            SetCastState(heroInfo.id, true);

            MemberInfo info = GetMemberInfo(heroInfo.id);
            if (info == null || heroInfo.live == false)
            {
                return;
            }
            info.fury = info.attribute.maxFury;
            info.burstTargetEnable = true;
            // The state goes to CD and then to OK. Re-enabling the team-1 burst comes after the CD
            // assignment, so if that assignment raises the burst-state event, the block added by
            // OnEnemyBrustStateChange is then reset to zero.
            info.burstState = BurstState.CD;

            if (demoBattleHeroTemplate.team == 1)
            {
                SetBrustEnabled(info, true);
            }

            info.burstState = BurstState.OK;
            if (castManual)
            {
                // Player-side bursts also dispatch "brust_manual" on the member; enemy-side calls
                // skip this event.
                info.DispatchEvent(new MemberInfoEvent("brust_manual", null));
            }
            if (DemoConst.SHOW_LOG_INFO)
            {
                GameUITools.ShowMsg(heroInfo.heroTemplate.name + "释放大招");
            }
        }
    }

    /// <summary>
    /// True only while the demo model is in battle and the current scene is the demo scene. Every
    /// handler and Update return early otherwise, so once QuitScene sets the state to OUT, later
    /// events are ignored. sceneModel is dereferenced without a check, so it must be injected
    /// before this is read.
    /// </summary>
    private bool isGuarding
    {
        get
        {
            return (model != null)
                && (battleModel != null)
                && (model.battleState == (int)BattleState.IN)
                && (sceneModel.sceneId == DemoConst.DEMO_SCENE_ID);
        }
    }

    /// <summary>
    /// Called once, when the manager is injected. RemoveGlobleListeners undoes the same four
    /// registrations.
    /// </summary>
    private void AddGlobleListeners()
    {
        sceneModel.AddEventListener(SceneModel.EVENT_SCENE_READY_CHANGE, OnSceneReady);
        battleModel.AddEventListener(BattleModel.EVENT_CLOSE_BATTLE_SUMUP, OnBattleSumupClose);
        battleModel.AddEventListener(BattleModelEvent.STATE_CHANGE, OnBattleStateChange);
        guideModel.AddEventListener(GuideModel.EVENT_CLICK_ANYWHERE_GROUP_COMPLETE, OnClickAnyWhereGroupComplete);
    }

    private void RemoveGlobleListeners()
    {
        sceneModel.RemoveEventListener(SceneModel.EVENT_SCENE_READY_CHANGE, OnSceneReady);
        battleModel.RemoveEventListener(BattleModel.EVENT_CLOSE_BATTLE_SUMUP, OnBattleSumupClose);
        battleModel.RemoveEventListener(BattleModelEvent.STATE_CHANGE, OnBattleStateChange);
        guideModel.RemoveEventListener(GuideModel.EVENT_CLICK_ANYWHERE_GROUP_COMPLETE, OnClickAnyWhereGroupComplete);
    }

    /// <summary>
    /// Guide groups complete both after a scripted talk and after the first-attack pause. If the
    /// last talking hero's template sets quit_after_talk above 0, the battle ends; otherwise the
    /// paused battle resumes. With no talk yet (id 0), it always resumes.
    /// </summary>
    private void OnClickAnyWhereGroupComplete(IEvent obj)
    {
        if (lastTalkHeroId > 0)
        {
            DemoBattleHeroTemplate demoBattleHeroTemplate = model.GetDemoBattleHeroTemplate(
                              (int)lastTalkHeroId);
            
            if (demoBattleHeroTemplate != null)
            {
                if (demoBattleHeroTemplate.quit_after_talk > 0)
                {
                    QuitBattle();
                    return;
                }
            }
        }

        ResumeBattle();
    }

    /// <summary>
    /// OUT tears the scene down. IN subscribes to the new battle info's ready flag, which starts
    /// the scripted timeline.
    /// </summary>
    private void OnBattleStateChange(IEvent obj)
    {
        if (!isGuarding)
        {
            return;
        }
        switch (battleModel.battleState)
        {
            case BattleState.OUT:
                QuitScene();
                break;
            case BattleState.IN:
                battleModel.battleInfo.AddEventListener(BattleInfoEvent.ALL_READY_CHANGE, AllReadyHandler);
                break;
        }
    }

    /// <summary>
    /// Acts only when the ready flag is true. It starts the scripted clock and, for every battle
    /// member, applies the template's fury and HP bonuses. Members of template
    /// DEMO_FIRST_HERO_TEMPLATE_ID get the first-attack listener. Template team 1 members start
    /// with their burst disabled and are disabled again whenever their burst returns to CD.
    /// </summary>
    private void AllReadyHandler(IEvent obj)
    {
        if (battleModel.battleInfo.allReady)
        {
            startCombatTime = Time.time;
            guideModel.enemyFirstCasting = false;

            //创建对应出生英雄时应用的属性 
            Dictionary<long, MemberInfo> infoDict = battleModel.battleInfo.memberInfos;
            foreach (var item in infoDict)
            {
                MemberInfo info = item.Value;

                DemoBattleHeroTemplate demoBattleHeroTemplate = model.GetDemoBattleHeroTemplate(
                          (int)info.id);
                
                AddFury(info, demoBattleHeroTemplate);
                AddHp(info, demoBattleHeroTemplate);

                if (demoBattleHeroTemplate.template_id == DemoConst.DEMO_FIRST_HERO_TEMPLATE_ID)
                {
                    info.AddEventListener(MemberInfoEvent.ATTACK_STATE_CHANGE, OnAttackStateChange);
                }

                if (demoBattleHeroTemplate.team == 1)
                {
                    SetBrustEnabled(info, false);
                    info.AddEventListener(MemberInfoEvent.BURST_STATE_CHANGE, OnEnemyBrustStateChange);
                }
            }
        }
    }

    /// <summary>
    /// Keeps team-1 bursts locked after use: each return to CD adds another block. The burst stays
    /// off until CheckCastleSingle's scripted burst clears the counter.
    /// </summary>
    private void OnEnemyBrustStateChange(IEvent obj)
    {
        MemberInfo info = (MemberInfo)obj.target;
        if (info.burstState == BurstState.CD)
        {
            SetBrustEnabled(info, false);
        }
    }

    /// <summary>
    /// DIZZY_BURST works as a block counter: disabling adds one, and enabling sets it to 0,
    /// clearing every earlier block at once. For example, two disables from 0 give 2, and one
    /// enable returns it to 0.
    /// </summary>
    private void SetBrustEnabled(MemberInfo info, bool enabled)
    {
        info[MemberInfo.DIZZY_BURST] = enabled ? 0 : info[MemberInfo.DIZZY_BURST] + 1;
    }

    /// <summary>
    /// Pauses the battle and raises the guide panel the first time the tracked hero enters
    /// ATTACKING. Other attack states are ignored, and so are later attacks until ClearSceneData
    /// resets firstAttack.
    /// </summary>
    private void OnAttackStateChange(IEvent obj)
    {
        if (obj.target != null)
        {
            if (obj.target is MemberInfo)
            {
                MemberInfo info = (MemberInfo)obj.target;
                if (info.attackState != AttackState.ATTACKING)
                {
                    return;
                }

                // firstAttack becomes true after the first handled attack, so every later attack
                // returns here.
                if (firstAttack) //仅首次攻击时
                {
                    return;
                }

                if (DemoConst.SHOW_LOG_INFO)
                {
                    GameUITools.ShowMsg("全能准备打第一下");
                }
                
                firstAttack = true;
                BreakBattle();
                CheckTalkGuideState();
            }
        }
    }

    private bool firstAttack;

    /// <summary>
    /// Returns null when the id is not a member of the current battle.
    /// </summary>
    private MemberInfo GetMemberInfo(long id)
    {
        Dictionary<long, MemberInfo> infoDict = battleModel.battleInfo.memberInfos;
        return infoDict.ContainsKey(id) ? infoDict[id] : null;
    }

    /// <summary>
    /// add_fury is a percentage of 1000 fury and replaces the current value rather than adding to
    /// it. For example, add_fury 50 gives 1000 * 50 / 100 = 500. Values of 0 or below leave fury
    /// unchanged.
    /// </summary>
    private void AddFury(MemberInfo info, DemoBattleHeroTemplate template)
    {
        if (template.add_fury > 0)
        {
            info.fury = 1000f * template.add_fury / 100f;
        }
    }

    /// <summary>
    /// Adds add_hp as a bonus attribute of the member's own category instead of overwriting hp.
    /// Values of 0 or below add nothing.
    /// </summary>
    private void AddHp(MemberInfo info, DemoBattleHeroTemplate template)
    {
        if (template.add_hp > 0)
        {
            BattleAttribute attr = new BattleAttribute(info.attribute.category);
            attr.hp = template.add_hp;
            info.attribute.AddAttribute(attr);
        }
    }

    private void OnBattleSumupClose(IEvent obj)
    {
        if (isGuarding)
        {
            QuitScene();
        }
    }

    /// <summary>
    /// Builds the demo only when the scene has finished loading and the demo battle state is
    /// active; the main view is closed first.
    /// </summary>
    private void OnSceneReady(IEvent e)
    {
        if (sceneModel.sceneReady && isGuarding)
        {
            mainViewModel.isOpen = false;
            InitScene();
        }
    }

    /// <summary>
    /// Order matters here. Spawn points must be found before characters are placed, and
    /// CreatePlayerTeamInfo sets the heroInfo field that SpawnPlayer reads. The tick registration
    /// is guarded so a repeated scene-ready does not add the controller twice.
    /// </summary>
    private void InitScene()
    {
        CreatConfigInfo();

        //以下为pvp样例代码
        enemyInfos = model.enemyInfos;

        CreatePlayerTeamInfo();
        CreateEnemyTeamInfo(enemyInfos);

        SpawnPlayer();
        SpawnEnemy(enemyInfos);

        if (!manager.tickManager.Contains(this))
        {
            manager.tickManager.AddTick(this);
        }
    }

    /// <summary>
    /// 创建配置信息
    /// </summary>
    private void CreatConfigInfo()
    {
        GetMonsterPoint();
        // GameObject.Find returns null when no object has this name, and the next line needs it,
        // so each demo scene must contain this config object.
        config = GameObject.Find(sceneModel.sceneId + "_config");
        config.SetActive(false);

        if (startPoint == null)
        {
            //出生点位置不存在
            DebugUtil.LogWarning("Warning: no startPoint, check map config");
        }
    }

    /// <summary>
    /// Sorts every object tagged SpawnPoint by its name parsed as an integer, after a leading null
    /// that sorts first as long.MinValue. Index 1 is then the lowest-numbered point (player start)
    /// and index 2 the next (monster start); names "1" and "2" give null, 1, 2. At least two such
    /// points with integer names are needed, otherwise int.Parse throws or index 2 is out of range.
    /// </summary>
    private void GetMonsterPoint()
    {
        List<Transform> monsterPointList = new List<Transform>()
        {
             null
        };

        GameObject[] groundsObj = GameObject.FindGameObjectsWithTag("SpawnPoint");
        foreach (GameObject groundItem in groundsObj)
        {
            monsterPointList.Add(groundItem.transform);
        }

        monsterPointList.Sort(
            (Transform x, Transform y) =>
            {
                var peekX = x != null ? int.Parse(x.name) : long.MinValue;
                var peekY = y != null ? int.Parse(y.name) : long.MinValue;
                // Ascending comparison: 1 when x is larger, -1 when smaller, 0 when equal.
                var result = peekX > peekY ? 1 : (peekX != peekY ? -1 : 0);
                return result;
            });

        monsterPoint = monsterPointList[2];
        startPoint = monsterPointList[1];
    }

    /// <summary>
    /// 我方团队资料结构体存储
    /// </summary>
    private void CreatePlayerTeamInfo()
    {
        // Each player hero gets its dynamic attributes set up and is registered with the scene
        // model. The heroes then form a team led by its first member, which becomes
        // teamModel.myTeam; the local team here hides the enemy-team field.
        heroInfo = model.myInfos;

        TeamInfo team = new TeamInfo();

        for (int i = 0; i < heroInfo.Count; i++)
        {
            heroInfo[i].SetupDynamicAttribute();
            sceneModel.AddPlayerInfo(heroInfo[i]);

            TeamMemberInfo teamMemberInfo = new TeamMemberInfo(heroInfo[i].id,
                string.Empty, RoleConst.Type.Player);
            team.AddMember(teamMemberInfo);
        }

        if (team.members.Count > 0)
        {
            team.learder = team.members[0];
        }
        else
        {
            //没有有效的heroinfo
            DebugUtil.LogWarning("Warning: empty hero info");
        }

        teamModel.myTeam = team;
    }

    /// <summary>
    /// 怪物团队资料结构体存储
    /// </summary>
    /// <param name="heroInfo">怪物上阵英雄数据</param>
    private void CreateEnemyTeamInfo(List<HeroInfo> heroInfo)
    {
        // Enemy heroes go through the same setup but form team id 1, which is added alongside the
        // player team. The heroInfo parameter hides the player-list field.
        team = new TeamInfo();
        team.id = 1;

        for (int i = 0; i < heroInfo.Count; i++)
        {
            heroInfo[i].SetupDynamicAttribute();
            sceneModel.AddPlayerInfo(heroInfo[i]);

            TeamMemberInfo teamMemberInfo = new TeamMemberInfo(heroInfo[i].id,
                string.Empty, RoleConst.Type.Player);
            team.AddMember(teamMemberInfo);
        }

        if (team.members.Count > 0)
        {
            team.learder = team.members[0];
        }
        else
        {
            //没有有效的heroinfo
            DebugUtil.LogWarning("Warning: empty hero info");
        }

        teamModel.AddTeam(team);
    }

    // 创建我方角色
    private void SpawnPlayer()
    {
        // Characters load asynchronously, so this list is rebuilt here and filled by the callbacks
        // in load order, not hero order.
        playerCtrlList = new List<CharacterCtrl>();

        // func(idx) returns a load callback bound to one hero slot. Each loaded model therefore
        // takes that hero's id as its name and followOffset[idx] as its position, whenever its
        // load completes.
        Func<int, Utils.GameObjectLoadHandler> func = ((int idx) =>
        {
            #region 回调返回消息后的处理
            return (GameObject go) =>
            {
                // The name carries the hero id, which RecycleCharactor parses back to find the
                // hero's info and template.
                go.name = heroInfo[idx].id.ToString();
                go.SetActive(true);
                // The offset is rotated into the spawn point's facing. With identity rotation at
                // (10,0,10), slot 1's offset (1,0,-1.5) places the hero at (11,0,8.5).
                // followOffset has five slots, so a sixth hero would index out of range.
                go.transform.position = startPoint.rotation * followOffset[idx] + startPoint.position;
                go.transform.rotation = startPoint.rotation;

                #region 生成管理bean
                CharacterCtrl charControl = new CharacterCtrl()
                {
                    Character = go,
                };

                //保存第一个主角角色
                if (idx == 0)
                {
                    // Slot 0 is kept as the leader, and the camera follows it.
                    playerLeader = charControl;
                    // Camera Can Move
                    CameraHelper.inst.SetupMove(go.transform);
                }

                AttachShadow(go, DemoConst.DEMO_SHADOW_EFFECT_ID);

                //设置碰撞:碰撞绿色主角自身
                foreach (var item in playerCtrlList)
                {
                    // Each new character ignores collisions with every teammate already loaded,
                    // which covers every pair whatever the load order.
                    Collider curCollider = go.GetComponent<Collider>();
                    Physics.IgnoreCollision(curCollider,
                        item.Character.GetComponent<Collider>());
                }

                playerCtrlList.Add(charControl);
                #endregion
            };
            #endregion
        });

        for (int i = 0; i < heroInfo.Count; i++)
        {
            manager.resourceManager.GetCharactor(heroInfo[i].heroTemplate.model, func(i));
        }
    }

    /// <summary>
    /// 生成敌人
    /// </summary>
    /// <param name="heroInfo">怪物上阵英雄数据</param>
    private void SpawnEnemy(List<HeroInfo> heroInfo)
    {
        enemiesCtrlList = new List<CharacterCtrl>();
        // Enemies use the monster spawn point; this local hides the player startPoint field inside
        // the callbacks.
        Transform startPoint = monsterPoint;

        Func<int, Utils.GameObjectLoadHandler> func = ((int idx) =>
        {
            #region 回调返回消息后的处理
            return (GameObject go) =>
            {
                go.name = heroInfo[idx].id.ToString();

                go.SetActive(true);

                go.transform.position =
                    startPoint.rotation * followOffset[idx] + startPoint.position;
                go.transform.rotation = startPoint.rotation;

                #region 生成管理bean
                CharacterCtrl charControl = new CharacterCtrl()
                {
                    Character = go,
                };

                //保存第一个主角角色
                if (idx == 0)
                {
                    enemyLeader = charControl;
                }

                AttachShadow(go, DemoConst.DEMO_SHADOW_EFFECT_ID);

                //设置碰撞:碰撞绿色主角自身
                foreach (var item in enemiesCtrlList)
                {
                    Collider curCollider = go.GetComponent<Collider>();
                    Physics.IgnoreCollision(curCollider,
                        item.Character.GetComponent<Collider>());
                }

                enemiesCtrlList.Add(charControl);
                #endregion

                // The count reaches the hero count only when the last enemy finishes loading, and
                // that starts the battle. Player loads are not waited on here.
                if (enemiesCtrlList.Count == heroInfo.Count)
                {
                    OnSpawnEnemyTeam();
                }
            };
            #endregion
        });

        for (int i = 0; i < heroInfo.Count; i++)
        {
            manager.resourceManager.GetCharactor(heroInfo[i].heroTemplate.model, func(i));
        }
    }

    /// <summary>
    /// 添加脚底下的阴影
    /// </summary>
    /// <param name="gameObject"></param>
    private void AttachShadow(GameObject gameObject, int effectId)
    {
        // We need efx container
        CharacterContainer cc = gameObject.GetComponent<CharacterContainer>();
        // The shadow is added as a projected effect through the model's CharacterContainer, which
        // every loaded character must have.
        EffectItem shadowItem = new EffectItem();
        shadowItem.effectId = effectId;
        shadowItem.projection = true;
        cc.Add(shadowItem);
    }

    /// <summary>
    /// Scripted talks and the first attack pause through battleRadioState, and a completed guide
    /// group resumes it.
    /// </summary>
    private void BreakBattle()
    {
        if (battleModel != null)
        {
            battleModel.battleRadioState = BattleRadioState.PAUSE;
        }
    }

    private void ResumeBattle()
    {
        if (battleModel != null)
        {
            battleModel.battleRadioState = BattleRadioState.PLAY;
        }
    }

    private void OnSpawnEnemyTeam()
    {
        // heroInfo here is the player-list field. The battle is entered as manual PVP with players
        // first and enemies second.
        battleModel.OpenBattleMainPanel(BattleType.PVP, 7, model.myInfos);
        BattleInfo battleInfo = new BattleInfo(
            BattleType.PVP_MANUAL, heroInfo.ToArray(), enemyInfos.ToArray());
        battleModel.EnterBattle(battleInfo);
    }

    public void CheckTalkGuideState()
    {
        // Asks the guide to check its panel state for the "DemoTalk1" step after each scripted
        // pause.
        if (guideModel != null)
        {
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE,
                "DemoTalk1"));
        }
    }

    private void ClearScene()
    {
        // Removes spawned characters and team data and stops ticking. It then restores and
        // destroys the config object that CreatConfigInfo hid.
        ClearSceneObjs();

        manager.tickManager.RemoveTick(this);

        if (config != null)
        {
            config.SetActive(true);
        }

        teamModel.ClearAllTeam();

        Battle.DestroyHelper.Destroy(config);
    }

    //遍历删除场景内角色和怪物的gameobject
    private void ClearSceneObjs()
    {
        enemyInfos.Clear();
        ClearEnemy();
        ClearPlayer();
    }

    private void ClearPlayer()
    {
        foreach (var item in playerCtrlList)
        {
            RecycleCharactor(item.Character, false);
        }

        playerCtrlList.Clear();

        playerLeader = null;
    }

    private void ClearEnemy()
    {
        foreach (var item in enemiesCtrlList)
        {
            RecycleCharactor(item.Character, true);
        }

        enemiesCtrlList.Clear();
    }

    //回收角色 
    private void RecycleCharactor(GameObject go, bool isMonster)
    {
        if (go == null)
        {
            return;
        }

        // go.name holds the hero id set at spawn, and the side flag picks whether the info comes
        // from the monster or the hero registry.
        BaseHeroInfo infoT = (isMonster ? (BaseHeroInfo)sceneModel.GetMonsterInfo(Convert.ToInt64(go.name)) :
            sceneModel.GetHeroInfo(Convert.ToInt64(go.name)));
        BaseHeroInfo info = infoT;

        //回收角色 
        DemoBattleHeroTemplate demoBattleHeroTemplate = model.GetDemoBattleHeroTemplate(
            (int)Convert.ToInt64(go.name));
        // The model goes back to the resource pool under the template's model key, and only when a
        // demo battle template exists for the id.
        if (demoBattleHeroTemplate != null)
        {
            DemoHeroTemplate demoHeroTemplate = model.GetHeroTemplate(
                demoBattleHeroTemplate.template_id);

            manager.resourceManager.ReturnCharactor(
                  demoHeroTemplate.model, go);
        }

        // The info is removed from the same registry it was read from.
        if (go != null && info != null)
        {
            if (isMonster)
            {
                sceneModel.RemoveMonsterInfo(info.id);
            }
            else
            {
                sceneModel.RemovePlayerInfo(info.id);
            }
        }
    }

    //退出战斗
    private void QuitBattle()
    {
        // Inside the battle UI the battle is force-ended; otherwise ExitBattle closes the panels
        // and leaves directly.
        if (UIManager.isInBattle)
        {
            battleModel.ForceEndBattle();
        }
        else
        {
            ExitBattle();
        }
    }

    //退出pvp界面
    public void QuitScene()
    {
        // Per-session flags are reset and the state is set to OUT before teardown. isGuarding is
        // then already false, so battle or scene events raised during cleanup are ignored. The
        // login model then re-enters the game.
        ClearSceneData();

        model.battleState = (int)BattleState.OUT;
        ClearScene();

        loginModel.OnEnterGame();
    }

    private void ExitBattle()
    {
        battleModel.OpenStopPanel(false);
        battleModel.OpenMainPanel(false);
        // For modelType 1, a callback is queued to open the block panel once the next scene is
        // ready.
        if (battleModel.modelType == 1)
        {
            instanceModel.sceneReadyCallBacks.Add(() =>
            {
                instanceModel.OpenBlockPanel();
            });
        }
        battleModel.ToExitBattle();
    }

    private void ClearSceneData()
    {
        // Zeroing startCombatTime stops the timed checks until the next all-ready. The cleared
        // dictionaries let every hero cast and talk again in the next session.
        startCombatTime = 0.0f;
        firstAttack = false;
        castStateDict.Clear();
        talkStateDict.Clear();
        lastTalkHeroId = 0;
    }

    /// <summary>
    /// An id that was never set counts as not yet cast.
    /// </summary>
    private bool GetCastState(long id)
    {
        if (castStateDict.ContainsKey(id))
        {
            return castStateDict[id];
        }

        return false;
    }

    private void SetCastState(long id, bool state)
    {
        castStateDict[id] = state;
    }

    private bool GetTalkState(long id)
    {
        if (talkStateDict.ContainsKey(id))
        {
            return talkStateDict[id];
        }

        return false;
    }

    private void SetTalkState(long id, bool state)
    {
        talkStateDict[id] = state;
    }

}
