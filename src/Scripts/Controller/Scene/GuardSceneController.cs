/*
 * Runs the guard battle scene. When sceneModel reports the scene ready while model.battleState is
 * 1, InitScene finds the start and spawn points and registers the player's heroes. It then
 * registers either a PvP team from model.enemyInfos or a monster team from the chapter's monster
 * group, and loads every character asynchronously. The load callback that completes the enemy side
 * opens the battle panel and enters battle. When the battle state turns OUT the result goes out on
 * command 11010; the reply plays win animations on the winning side, and closing the summary panel
 * clears the scene.
 */
using Interface.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using Battle;
using pb;
using UnityEngine;
using Utils;

/// <summary>
/// InjectModel must run before InjectManager, which writes template maps into model.
/// InjectOtherModels must also run first, because AddGlobalEventListener subscribes on sceneModel
/// and battleModel.
/// </summary>
public class GuardSceneController : IDisposable, Interface.Base.IController, Interface.Base.ISocketHandler, Interface.Base.IModelInjection, Interface.Base.IManagerInjection, Interface.Base.ITick
{
    private Manager manager;
    private GuardModel model;
    private UserModel userModel;
    private SceneModel sceneModel;
    private InstanceModel instanceModel;
    private HeroModel heroModel;
    private BagModel bagModel;
    private BattleModel battleModel;
    private SystemModel systemModel;
    private RankMatchModel rankMatchModel;
    private CastleModel castleModel;
    private TeamModel teamModel;

    private List<HeroInfo> heroInfo;
    private CharacterCtrl playerLeader;
    private Transform monsterPoint;
    private Transform startPoint;
    private GameObject config;
    private CharacterCtrl enemyLeaderCtrl;
    private MonsterInfo[] monsterInfoArr;

    private TeamInfo team;
    private DragonCallChapterTemplate chapterTemplate;
    /// <summary>
    /// Used both to derive monster ids and as the monster team id, which SpawnMonstersTeam(1) looks
    /// up.
    /// </summary>
    private int battle_wave = 1;

    private BetterList<GameObject> players = new BetterList<GameObject>();
    private BetterList<GameObject> enemys = new BetterList<GameObject>();
    /// <summary>
    /// InitScene points this at model.enemyInfos itself, so the Clear in ClearSceneObjs empties
    /// that same list.
    /// </summary>
    private List<HeroInfo> enemyInfos = new List<HeroInfo>();
    private bool isPvp = true;

    public int ModelId
    {
        get
        {
            return (int)EnumModel.Id.guard;
        }
    }

    public void InjectModel(Interface.Base.IModel modelI)
    {
        model = modelI as GuardModel;
    }

    /// <summary>
    /// The order must match the indices read in InjectOtherModels: user at 0 through team at 9.
    /// </summary>
    public int[] OtherModelId
    {
        get
        {
            return new int[]
            {
                (int)EnumModel.Id.user,
                (int)EnumModel.Id.scene,
                (int)EnumModel.Id.bag,
                (int)EnumModel.Id.hero,
                (int)EnumModel.Id.instance,
                (int)EnumModel.Id.system,
                (int)EnumModel.Id.battle,
                (int)EnumModel.Id.rankMatch,
                (int)EnumModel.Id.castle,
                (int)EnumModel.Id.team,
            };
        }
    }

    /// <summary>
    /// Casts by position, so each index depends on OtherModelId's order; a wrong type gives null
    /// through as instead of throwing.
    /// </summary>
    public void InjectOtherModels(List<Interface.Base.IModel> modelsI)
    {
        this.userModel = modelsI[0] as UserModel;
        this.sceneModel = modelsI[1] as SceneModel;
        this.bagModel = modelsI[2] as BagModel;
        this.heroModel = modelsI[3] as HeroModel;
        this.instanceModel = modelsI[4] as InstanceModel;
        this.systemModel = modelsI[5] as SystemModel;
        this.battleModel = modelsI[6] as BattleModel;
        this.rankMatchModel = modelsI[7] as RankMatchModel;
        this.castleModel = modelsI[8] as CastleModel;
        this.teamModel = modelsI[9] as TeamModel;
    }

    public void InjectManager(Interface.Base.IManager managerI)
    {
        manager = managerI as Manager;

        model.dragonCallBattleTemplate = manager.templateManager.GetTemplateMap<DragonCallBattleTemplate>();
        model.dragonCallNpcTemplate = manager.templateManager.GetTemplateMap<DragonCallNpcTemplate>();
        model.dragonCallAwardTemplate = manager.templateManager.GetTemplateMap<DragonCallAwardTemplate>();
        model.npcTemplateDict = manager.templateManager.GetTemplateMap<NpcTemplate>();


        // Same command code that ReportBattle sends and handleSocketMsg handles.
        manager.socketManager.RegisterListener(11010, this);

        AddGlobalEventListener();
    }

    /// <summary>
    /// Skips destroyed or inactive characters; a zero fade duration switches to the win state at
    /// once.
    /// </summary>
    private void LoopWinAction(List<CharacterCtrl> crtlList)
    {
        foreach (CharacterCtrl crtl in crtlList)
        {
            if (crtl != null && crtl.Character != null
                && crtl.Character.activeInHierarchy)
            {
                crtl.Character.GetComponent<Animator>().CrossFade("CommonState.win", 0f, 0, 0f);
            }
        }
    }

    public void AddGlobalEventListener()
    {
        sceneModel.AddEventListener("eventSceneReadyChange", OnSceneReady);
        battleModel.AddEventListener("EVENT_CLOSE_BATTLE_SUMUP", OnBattleSumupClose);
        battleModel.AddEventListener("state_change", OnBattleStateChange);
    }

    private void RemoveGlobalEventListener()
    {
        sceneModel.RemoveEventListener("eventSceneReadyChange", OnSceneReady);
        battleModel.RemoveEventListener("EVENT_CLOSE_BATTLE_SUMUP", OnBattleSumupClose);
        battleModel.RemoveEventListener("state_change", OnBattleStateChange);
    }

    private void OnSceneReady(Interface.Base.IEvent e)
    {
        if (sceneModel.sceneReady && isGuarding)
        {
            InitScene();
        }
    }

    /// <summary>
    /// battleState 1 marks a guard battle in progress; QuitScene sets it to 0, after which every
    /// event handler here returns early.
    /// </summary>
    private bool isGuarding
    {
        get
        {
            return model != null && model.battleState == 1;
        }
    }

    private void InitScene()
    {
        // A non-empty enemy list selects PvP; an empty one falls back to the chapter monsters for
        // model.battleField.
        bool isPvp = model.enemyInfos.Count > 0;

        // Must come first, since the spawn methods read startPoint and monsterPoint set here.
        CreatConfigInfo();

        if (isPvp)
        {
            enemyInfos = model.enemyInfos;

            CreatePlayerTeamInfo();
            CreateEnemyTeamInfo(enemyInfos);

            SpawnPlayer();
            SpawnEnemy(enemyInfos);
        }
        else
        {
            chapterTemplate = model.GetDragonCallChapterTemplate(model.battleField);

            CreatePlayerTeamInfo();
            CreateMonsterTeamInfo();

            SpawnPlayer();
            // Wave 1 equals battle_wave, the id CreateAMonsterTeam gave the monster team.
            SpawnMonstersTeam(1);

        }


        // The check keeps a repeated InitScene from registering the tick twice; the tick is
        // removed again on state IN or in ClearScene.
        if (!manager.tickManager.Contains(this))
        {
            manager.tickManager.AddTick(this);
        }

        AddTickListeners();
    }

    private void CreatConfigInfo()
    {
        monsterPoint = GetMonsterPoint();

        // Only the first Transport-tagged object named "in" is used; if none exists, startPoint
        // keeps its previous value and a warning is logged.
        foreach (var go in GameObject.FindGameObjectsWithTag("Transport").Where(go => go.name == "in"))
        {
            startPoint = go.transform;
            break;
        }

        // The scene's config object is found by scene id and hidden for the battle; ClearScene
        // reactivates it before destroying it.
        config = GameObject.Find(sceneModel.sceneId.ToString() + "_config");
        config.SetActive(false);

        if(startPoint == null)
        {
            DebugUtil.LogWarning("Warning: no startPoint, check map config");
        }
    }

    /// <summary>
    /// Returns the SpawnPoint-tagged transform with the lowest numeric name. The null seed sorts
    /// first as long.MinValue, so names "3", "1", "2" give null, 1, 2, 3 and "1" is returned. Every
    /// name must parse as an int, and at least one SpawnPoint must exist or index 1 is out of
    /// range.
    /// </summary>
    private Transform GetMonsterPoint()
    {
        List<Transform> spawnPoints = new List<Transform>();
        spawnPoints.Add(null);
        foreach (var go in GameObject.FindGameObjectsWithTag("SpawnPoint"))
        {
            spawnPoints.Add(go.transform);
        }
        spawnPoints.Sort((a, b) =>
        {
            var aId = a != null ? int.Parse(a.name) : long.MinValue;
            var bId = b != null ? int.Parse(b.name) : long.MinValue;
            return aId > bId ? 1 : (aId == bId ? 0 : -1);
        });

        return spawnPoints[1];
    }

    public void Update(int count, float deltaTime)
    {
    }

    /// <summary>
    /// Formation slots rotated with their anchor: slot 0 on it, slots 1 and 2 beside and 1.5
    /// behind, slots 3 and 4 wider and 3 behind. Spawn callbacks index it by member position, so a
    /// side holds at most five members.
    /// </summary>
    private readonly Vector3[] followOffset =
    {
			new Vector3(0, 0, 0),
			new Vector3(1, 0, -1.5f),
			new Vector3(-1, 0, -1.5f),
			new Vector3(-1.5f, 0, -3),
			new Vector3(1.5f, 0, -3)
		};

    /// <summary>
    /// _fps_counter rises once per member, and followers are steered only while it exceeds 29. Past
    /// 29 plus the team size it wraps to 0, so with five members re-targeting happens in short
    /// bursts about every six calls instead of every call.
    /// </summary>
    private void UpdateTeam(List<CharacterCtrl> team, CharacterCtrl leader, int count, float deltaTime)
    {
        int idx = 0;
        var teamSize = team.Count;
        foreach (var ch in team)
        {
            var go = ch.Character;
            var leaderGo = leader.Character;

            _fps_counter++;
            if (go != leaderGo && _fps_counter > 29)
            {
                if (_fps_counter > 29 + teamSize)
                {
                    _fps_counter = 0;
                }
                var targetPosition = leaderGo.transform.rotation * followOffset[idx] + leaderGo.transform.position;
                // The leader's rotation turns the slot offset; the follower keeps its own height.
                targetPosition.y = go.transform.position.y;
                ch.MoveTo(targetPosition);
            }

            ch.Update(count, deltaTime);
            idx++;
        }
    }

    private int _fps_counter;
    private List<CharacterCtrl> playerCtrlList = new List<CharacterCtrl>();
    /// <summary>
    /// Each load callback is built for its own index, so slots and leadership do not depend on
    /// which load finishes first. Slot 0 becomes playerLeader and the camera target, and each new
    /// character ignores collisions with those already loaded.
    /// </summary>
    private void SpawnPlayer()
    {
        playerCtrlList = new List<CharacterCtrl>();
        Func<int, GameObjectLoadHandler> makeLoadHandler = (idx) => new GameObjectLoadHandler(go =>
        {
            go.name = this.heroInfo[idx].id.ToString();
            go.SetActive(true);
            go.transform.position = this.startPoint.rotation * followOffset[idx] + this.startPoint.position;
            go.transform.rotation = this.startPoint.rotation;

            var ch = new CharacterCtrl();
            ch.Character = go;
            if (idx == 0)
            {
                playerLeader = ch;

                Singleton<CameraHelper>.inst.SetupMove(go.transform);
            }

            AttachShadow(go, 11018);
            foreach (var chCtrl in playerCtrlList)
            {
                var actCollider = go.GetComponent<Collider>();
                Physics.IgnoreCollision(actCollider, chCtrl.Character.GetComponent<Collider>());
            }
            playerCtrlList.Add(ch);
        });

        for (int i = 0; i < heroInfo.Count; i++)
        {
            manager.resourceManager.GetCharactor(heroInfo[i].heroTemplate.model, makeLoadHandler(i));
        }
    }

    List<CharacterCtrl> enemiesCtrlList = new List<CharacterCtrl>();
    /// <summary>
    /// Mirrors SpawnPlayer at monsterPoint; the local startPoint and the parameter heroInfo hide
    /// the fields of the same name. The callback that brings the count to the list size starts the
    /// battle, so a load that never completes leaves the battle unentered.
    /// </summary>
    private void SpawnEnemy(List<HeroInfo> heroInfo)
    {
        enemiesCtrlList = new List<CharacterCtrl>();
        var startPoint = monsterPoint;

        Func<int, GameObjectLoadHandler> makeLoadHandler = (idx) => new GameObjectLoadHandler(go =>
        {
            go.name = heroInfo[idx].id.ToString();
            go.SetActive(true);
            go.transform.position = startPoint.rotation * followOffset[idx] + startPoint.position;
            go.transform.rotation = startPoint.rotation;

            var ch = new CharacterCtrl();
            ch.Character = go;
            if (idx == 0)
            {
                enemyLeaderCtrl = ch;
            }

            AttachShadow(go, 11018);
            foreach (var chCtrl in enemiesCtrlList)
            {
                var actCollider = go.GetComponent<Collider>();
                Physics.IgnoreCollision(actCollider, chCtrl.Character.GetComponent<Collider>());
            }

            enemiesCtrlList.Add(ch);
            if (enemiesCtrlList.Count == heroInfo.Count)
            {
                OnSpawnEnemyTeam();
            }
        });

        for (int i = 0; i < heroInfo.Count; i++)
        {
            manager.resourceManager.GetCharactor(heroInfo[i].heroTemplate.model, makeLoadHandler(i));
        }
    }

    private void AttachShadow(GameObject gameObject, int effectId)
    {
        var container = gameObject.GetComponent<CharacterContainer>();
        var effectItem = new EffectItem();
        effectItem.effectId = effectId;
        effectItem.projection = true;
        container.Add(effectItem);
    }

    /// <summary>
    /// The battle hero list also becomes the heroInfo field read by SpawnPlayer and the battle
    /// info. Each hero is registered with sceneModel by id, the first member leads, and an empty
    /// list only logs a warning.
    /// </summary>
    private void CreatePlayerTeamInfo()
    {
        heroInfo = heroModel.GetBattleHeroInfoList();

        var team = new TeamInfo();
        for (int i = 0; i < heroInfo.Count; i++)
        {
            heroInfo[i].SetupDynamicAttribute();
            sceneModel.AddPlayerInfo(heroInfo[i]);

            var member = new TeamMemberInfo(heroInfo[i].id, string.Empty, RoleConst.Type.Player);
            team.AddMember(member);
        }

        if (team.members.Count > 0)
        {
            team.learder = team.members[0];
        }
        else
        {
            DebugUtil.LogWarning("Warning: empty hero info");
        }

        teamModel.myTeam = team;
    }

    /// <summary>
    /// Same steps for PvP enemies, but the team gets id 1, is kept in the team field and is added
    /// to teamModel instead of becoming myTeam.
    /// </summary>
    private void CreateEnemyTeamInfo(List<HeroInfo> heroInfo)
    {
        team = new TeamInfo();
        team.id = 1;
        for (int i = 0; i < heroInfo.Count; i++)
        {
            heroInfo[i].SetupDynamicAttribute();
            sceneModel.AddPlayerInfo(heroInfo[i]);

            var member = new TeamMemberInfo(heroInfo[i].id, string.Empty, RoleConst.Type.Player);
            team.AddMember(member);
        }

        if (team.members.Count > 0)
        {
            team.learder = team.members[0];
        }
        else
        {
            DebugUtil.LogWarning("Warning: empty hero info");
        }

        teamModel.AddTeam(team);
    }

    private void CreateMonsterTeamInfo()
    {
        Dictionary<string, object> monsterGroupTemplates = manager.templateManager.GetTemplateMap<MonsterGroupTemplate>();
        team = CreateAMonsterTeam(chapterTemplate, monsterGroupTemplates);

        teamModel.AddTeam(team);
    }

    /// <summary>
    /// Each monster id is rewritten from battle_wave and position before registering with
    /// sceneModel. The first member leads, so the group must not be empty. The team id is
    /// battle_wave, and the array is kept for OnSpawnMonstersTeam.
    /// </summary>
    private TeamInfo CreateAMonsterTeam(DragonCallChapterTemplate template, Dictionary<string, object> monsterGroupTemplates)
    {
        var team = new TeamInfo();

        MonsterInfo[] monstersArr = CreateMonstersFromMonsterGroup(template, monsterGroupTemplates);

        for (int j = 0; j < monstersArr.Length; j++)
        {
            DebugUtil.Log("monsterWave id _a: " + monstersArr[j].id);
            monstersArr[j].id = InstanceModel.MonsterPositionToId(battle_wave, monstersArr[j].position);
            DebugUtil.Log("monsterWave id _b: " + monstersArr[j].id);
            monstersArr[j].SetupDynamicAttribute();

            sceneModel.AddMonsterInfo(monstersArr[j]);

            TeamMemberInfo member = new TeamMemberInfo(monstersArr[j].id, string.Empty, RoleConst.Type.Monster);
            team.AddMember(member);
        }

        team.learder = team.members[0];
        team.id = battle_wave;

        this.monsterInfoArr = monstersArr;

        return team;
    }

    /// <summary>
    /// Column 0 of each monster_list row is passed as the position and column 1 as the template id;
    /// every monster gets group 1.
    /// </summary>
    private MonsterInfo[] CreateMonstersFromMonsterGroup(DragonCallChapterTemplate template, Dictionary<string, object> monsterGroupTemplates)
    {
        var temp = monsterGroupTemplates[template.monster_group_id.ToString()] as MonsterGroupTemplate;
        string[,] monsterIdsWithPositionIdx = TemplateUtil.ParseFieldTo2DArray(temp.monster_list);
        MonsterInfo[] monstersArr = new MonsterInfo[monsterIdsWithPositionIdx.GetLength(0)];
        int battleGroup = 1;
        for (int i = 0; i < monsterIdsWithPositionIdx.GetLength(0); i++)
        {
            MonsterInfo monster = CreateMonster(battleGroup, monsterIdsWithPositionIdx[i, 0], monsterIdsWithPositionIdx[i, 1]);
            monstersArr[i] = monster;
        }
        return monstersArr;
    }

    /// <summary>
    /// The id concatenates group and position, so group 1 and position "3" give 13;
    /// CreateAMonsterTeam replaces it afterwards.
    /// </summary>
    private MonsterInfo CreateMonster(int groupId, string position, string templateId)
    {
        var template = manager.templateManager.GetTemplate<MonsterTemplate>(templateId);


        MonsterInfo monster = new MonsterInfo();

        monster.id = long.Parse(string.Empty + groupId + position);
        monster.group = groupId;
        monster.position = int.Parse(position);
        monster.monsterTemplate = template;
        BattleAttribute ba = new BattleAttribute(template.category);
        ba.AddRawAttribute(template.attribute, true);
        monster.battleAttribute = ba;

        return monster;
    }

    /// <summary>
    /// A member missing from sceneModel is skipped, and the count then never reaches the member
    /// total, so OnSpawnMonstersTeam is not called. The leader is matched by id, not by index.
    /// </summary>
    private void SpawnMonstersTeam(int wave)
    {

        enemiesCtrlList = new List<CharacterCtrl>();
        TeamInfo teamInfo = teamModel.GetTeamById(wave);
        if (teamInfo == null)
        {
            DebugUtil.LogError("[TWOE] Cannot get monster team info wave : " + wave);
            return;
        }

        Func<int, int, GameObjectLoadHandler> makeLoadHandler = (teamId, idx) => new GameObjectLoadHandler(go =>
        {

            var memberId = teamModel.GetTeamById(teamId).members[idx].id;

            go.name = memberId.ToString();
            go.SetActive(true);
            go.transform.position = this.monsterPoint.rotation * followOffset[idx] + this.monsterPoint.position;
            go.transform.rotation = this.monsterPoint.rotation;

            AttachShadow(go, 11019);
            foreach (var ch in enemiesCtrlList)
            {
                var actCollider = go.GetComponent<Collider>();
                Physics.IgnoreCollision(actCollider, ch.Character.GetComponent<Collider>());
            }

            var chCtrl = new CharacterCtrl();
            chCtrl.Character = go;
            enemiesCtrlList.Add(chCtrl);
            if (memberId == teamModel.GetTeamById(teamId).learder.id)
            {
                DebugUtil.Log("[TWOE] Leader is " + memberId);
                enemyLeaderCtrl = chCtrl;
            }

            if (enemiesCtrlList.Count == teamInfo.members.Count)
            {
                OnSpawnMonstersTeam();
            }
        });

        for (int i = 0; i < teamInfo.members.Count; i++)
        {
            MonsterInfo mInfo = sceneModel.GetMonsterInfo(teamInfo.members[i].id);
            if (mInfo == null)
            {
                DebugUtil.LogError("[TWOE] Get monster info failed, monster id : " + teamInfo.members[i].id);
                continue;
            }
            // The model id comes from the template's pic field, which must parse as an int.
            manager.resourceManager.GetCharactor(int.Parse(mInfo.monsterTemplate.pic), makeLoadHandler((int)teamInfo.id, i));
        }
    }

    private void OnSpawnEnemyTeam()
    {
        battleModel.OpenBattleMainPanel(BattleType.PVP, 4, heroModel.GetBattleHeroInfoList());

        Battle.BattleInfo battleInfo = new Battle.BattleInfo(
            Battle.BattleType.PVP,
            heroInfo.ToArray(),
            enemyInfos.ToArray());

        battleModel.EnterBattle(battleInfo);
    }

    private void OnSpawnMonstersTeam()
    {
        battleModel.OpenBattleMainPanel(BattleType.PVE, 4, heroModel.GetBattleHeroInfoList());

        Battle.BattleInfo battleInfo = new Battle.BattleInfo(
            Battle.BattleType.PVE,
            heroInfo.ToArray(),
            monsterInfoArr);

        battleModel.EnterBattle(battleInfo);
    }

    private void AddTickListeners()
    {
    }

    /// <summary>
    /// OUT reports the finished battle and IN stops this controller's tick; other states are
    /// ignored.
    /// </summary>
    private void OnBattleStateChange(Interface.Base.IEvent obj)
    {
        if (!isGuarding)
        {
            return;
        }

        switch (battleModel.battleState)
        {
            case BattleState.OUT:
                if (battleModel.lastBattleResult == 1)
                {
                    ReportBattle(1);
                }
                else
                {
                    ReportBattle(0);
                }
                break;
            case BattleState.IN:
                manager.tickManager.RemoveTick(this);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The sent result is taken from lastBattleResult, 1 for a win and 0 otherwise, with both data
    /// lists copied from lastResultPackage.
    /// </summary>
    private void ReportBattle(int result)
    {

        cs_11010 cs = new cs_11010();
        cs.result = battleModel.lastBattleResult == 1 ? 1 : 0;
        cs.battle_data = new battle_data();
        cs.battle_data.battle_info_list.AddRange(battleModel.lastResultPackage.battle_data);
        cs.battle_data.info_list.AddRange(battleModel.lastResultPackage.info_list);
        manager.socketManager.Send(11010, cs);
    }

    public void handleSocketMsg(int cmdCode, object proto)
    {
        switch (cmdCode)
        {
            case 11010:
                ReceiveGuardBattleRet((sc_11010)proto);
                break;
        }
    }

    /// <summary>
    /// Result 1 plays the win animation on the player's characters and sets instanceResult to 1;
    /// any other value plays it on the enemies and sets 0.
    /// </summary>
    private void ReceiveGuardBattleRet(sc_11010 sc)
    {
        battleModel.modelType = 6;

        if (sc.result == 1)
        {
            LoopWinAction(playerCtrlList);
            instanceModel.instanceResult = 1;
        }
        else
        {
            LoopWinAction(enemiesCtrlList);
            instanceModel.instanceResult = 0;
        }
    }
    /// <summary>
    /// Characters are recycled while sceneModel still holds their info, before the teams are
    /// cleared. The tick is also removed here in case the battle never reached IN.
    /// </summary>
    private void ClearScene()
    {
        monsterInfoArr = null;
        ClearSceneObjs();
        manager.tickManager.RemoveTick(this);
        if (config != null)
        {
            config.SetActive(true);
        }

        teamModel.ClearAllTeam();

        DestroyHelper.Destroy(config);
    }

    private void OnBattleSumupClose(Interface.Base.IEvent obj)
    {
        if (isGuarding)
        {
            QuitScene();
        }
    }
    public void QuitScene()
    {
        // Resetting this first stops the handlers here from reacting to later events.
        model.battleState = 0;
        ClearScene();
        sceneModel.sceneId = 45001;
    }

    private void ClearSceneObjs()
    {
        players.Clear();
        enemys.Clear();
        enemyInfos.Clear();
        ClearEnemy();
        ClearPlayer();
    }
    private void ClearPlayer()
    {
        foreach (var ch in playerCtrlList)
        {
            RecycleCharactor(ch.Character, false);
        }
        playerCtrlList.Clear();
        playerLeader = null;
    }
    private void ClearEnemy()
    {
        foreach (var ch in enemiesCtrlList)
        {
            RecycleCharactor(ch.Character, true);
        }
        enemiesCtrlList.Clear();
        enemyLeaderCtrl = null;
    }

    /// <summary>
    /// go.name holds the id set at spawn. Only when sceneModel has that info is the object returned
    /// to the pool under its modelId and the info removed; otherwise the object is left untouched.
    /// </summary>
    private void RecycleCharactor(GameObject go, bool isMonster)
    {
        if (go == null)
        {
            return;
        }
        BaseHeroInfo heroInfo;
        if (isMonster)
        {
            heroInfo = sceneModel.GetMonsterInfo(Convert.ToInt64(go.name));
        }
        else
        {
            heroInfo = sceneModel.GetHeroInfo(Convert.ToInt64(go.name));
        }
        var info = heroInfo;
        if (go != null && info != null)
        {
            manager.resourceManager.ReturnCharactor(info.modelId, go);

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

    public void Dispose()
    {

    }
}
