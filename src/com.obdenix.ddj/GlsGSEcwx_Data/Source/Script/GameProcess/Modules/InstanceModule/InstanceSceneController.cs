/*
 * Runs the walking part of an instance scene, outside of battle. When the scene model reports
 * ready, it builds player and enemy teams in the team and scene models and loads their character
 * models asynchronously. Each load callback places a model at a tagged spawn point. On each tick
 * it then turns the lead character from joystick input, keeps partners on offset slots behind it,
 * and starts a battle once an enemy leader is close enough. battleModel.modelType picks between
 * modes 1, 5 and 2, and each mode has its own team building and result message. Battle state
 * events stop ticking and advance the monster wave; after a lost battle or the last wave they send
 * results through the socket manager. Models must be injected before the manager, because
 * InjectManager writes into sceneModel and guideModel and registers listeners on the models.
 */
using System.Collections.Generic;
using Utils;
using UnityEngine;
using Battle;
using System;
using pb;
using Interface.Base;
using InstanceModule.Helper;

namespace InstanceModule {
    /// <summary>
    /// Ticking is registered when the scene becomes ready and again after each battle. It is
    /// removed while a battle runs and when the scene is cleared, so Update only ever sees the
    /// walking phase.
    /// </summary>
    class InstanceSceneController : IDisposable, IController, IModelInjection, IManagerInjection, ITick {
        /// <summary>
        /// Effect ids passed to resourceManager.GetEffect in SpawnArrow. RecycleEffect hands each
        /// loaded object back to ReturnEffect under the same id, so every constant must stay paired
        /// with the same field.
        /// </summary>
        private const int ARROW_WALKABLE = 16006;
        private const int ARROW_UNWALKABLE = 16007;
        private const int ARROW_GUIDE = 11034; // 箭头指示
        private const int RING_GREEN = 11509; // 绿圈
        private const int RING_RED = 11019;

        #region Vars
        /// <summary>
        /// Update rewrites the character's yaw only when joyModel.angle differs from this cached
        /// value. ClearScene puts it back to 1000 so that the first joystick angle after a reload
        /// is compared against a fresh value.
        /// </summary>
        private float lastAngle = 1000f;

        private SceneModel sceneModel;
        private PirateBattleModel pirateBattleModel;
        private JoysModel joyModel;
        private TeamModel teamModel;
        private BattleModel battleModel;
        private HeroModel heroModel;
        private CastleModel castleModel;
        private InstanceModel model;
        private StoryModel storyModel;
        private GuideModel guideModel;
        private TheWellOfEtemityModel twoeModel;

        private Manager manager;

        /// <summary>
        /// The hero that carries the SceneWalkController and the camera follow. It starts as the
        /// hero loaded at heroInfo index 0, and ChangeLeader replaces it with a living partner when
        /// it dies.
        /// </summary>
        private GameObject character;
        private Animator animator;

        /// <summary>
        /// partner, partnerMove and partnerAnimator are appended together in the player load
        /// callback, so the same index refers to the same hero in all three. The character itself
        /// is one of the entries, and the follow loop in Update starts at index 1.
        /// </summary>
        private List<GameObject> partner;
        /// <summary>
        /// Throttles how often following partners turn to face their slot. Each tick adds 1, and
        /// each partner that is processed as a follower adds 1 more. LookAt only runs once the
        /// count passes 30.
        /// </summary>
        private int partnerCounter = 0;
        private List<bool> partnerMove;
        private List<Animator> partnerAnimator;

        /// <summary>
        /// enemyLeadersInfo holds the id of each team's first member, one per wave row, in row
        /// order. enemyLeaders holds the loaded GameObjects of those leaders; OnWinBattle removes a
        /// leader after its battle is won. Guide and auto-walk always aim at enemyLeaders[0].
        /// </summary>
        private List<long> enemyLeadersInfo;
        private List<GameObject> enemyLeaders;
        private List<HeroInfo> heroInfo;

        private InstanceTemplate instanceTemplate;
        /// <summary>
        /// Slot 0 is a null placeholder and the remaining points are sorted by their numeric names,
        /// so spawnPoint[team] is indexed directly by team id.
        /// </summary>
        private List<Transform> spawnPoint;
        private Transform startPoint;
        private InstanceTemplate template;

        /// <summary>
        /// Offsets in the local frame of a spawn point or of the leader. They are rotated by that
        /// frame's rotation and added to its position, and the index is the member's slot. Example:
        /// a spawn at (10,0,10) with no rotation puts slot 1 at (11,0,8.5). Only five slots exist,
        /// so a team larger than five cannot be placed.
        /// </summary>
        private readonly Vector3[] followOffset = { new Vector3(0, 0, 0), new Vector3(1, 0, -1.5f), new Vector3(-1, 0, -1.5f), new Vector3(-1.5f, 0, -3), new Vector3(1.5f, 0, -3) };
        /// <summary>
        /// A wider arrangement used by OnWinBattle to line up living heroes around the character
        /// after the final wave.
        /// </summary>
        private readonly Vector3[] winOffset = { new Vector3(0, 0, 0), new Vector3(2, 0, -1.5f), new Vector3(-2, 0, -1.5f), new Vector3(-4, 0, -3), new Vector3(4, 0, -3) };

        /// <summary>
        /// Applied in SpawnMonster to monsters whose template has boss_flag == 1.
        /// </summary>
        private static readonly Vector3 BOSS_SCALE = new Vector3(1.3f, 1.3f, 1.3f);//boss放大比例

        /// <summary>
        /// Set when a leader's range check starts a battle. On battle OUT, its id is used to find
        /// the team id recorded as battle_field, and the GameObject is removed from enemyLeaders on
        /// a win.
        /// </summary>
        private long lastEnemyLeaderId = 0;
        private GameObject lastEnemyLeader;

        /// <summary>
        /// The scene object named "&lt;sceneId&gt;_config". It is hidden while the scene is played,
        /// then reactivated and destroyed by ClearScene.
        /// </summary>
        private GameObject config;

        private List<GameObject> enemies;
        /// <summary>
        /// Objects tagged WallCollider. They are off while walking and switched on when a battle
        /// state IN arrives.
        /// </summary>
        private List<GameObject> walls;

        /// <summary>
        /// Enemy roster for mode 2, built once in CreatePirateMonsterTeamInfo and passed whole to
        /// GetPirateBattleInfo.
        /// </summary>
        private HeroInfo[] pirateMonsterInfos;

        /// <summary>
        /// FollowWalkController components added to partners other than the character.
        /// ChangeController destroys them and rebuilds this list.
        /// </summary>
        private List<FollowWalkController> followWalkControllerList;
        private SceneWalkController walkController;

        private GameObject arrowWalkableGo;
        private GameObject arrowUnWalkableGo;
        private GameObject arrowGuideGo;/// 指引箭头
        private GameObject ringRedGo;
        private GameObject ringGreenGo;

        public static float disToGuideNpc = 0.1f;/// 指引npc半径距离系数 * 角色碰撞半径
        private static float guideArrowY = 0.4f;/// 指引箭头y轴偏移
        /// <summary>
        /// Backing field for autoFindEnemyFlag; the property setter also switches the auto-path
        /// indicator through ViewUtils.ShowAutoPath.
        /// </summary>
        private bool _autoFindEnemyFlag;
        /// <summary>
        /// Set true by clicking the guide arrow. Set false by a floor click, a battle start and
        /// ClearSceneData. While true, CheckAutoFindEnemy walks toward the next leader even when
        /// the battle control type is not AUTO.
        /// </summary>
        private bool autoFindEnemyFlag {
            get { return _autoFindEnemyFlag; }
            set {
                _autoFindEnemyFlag = value;
                ViewUtils.ShowAutoPath(_autoFindEnemyFlag);
            }
        }
        private bool guiding = false;/// 指引状态标记
        /// <summary>
        /// One-shot flag. OnShowMonsterGuide sets it, and the next ShowGuideArrow consumes it to
        /// open the guide mask over the arrow.
        /// </summary>
        private bool isShowArrorGuide;
        /// <summary>
        /// Reused as the output buffer of NavMesh.CalculatePath in GetNextPoint, so no new path
        /// object is allocated per tick.
        /// </summary>
        private NavMeshPath guideArrowPath = new NavMeshPath();/// 指引箭头方向
        #endregion
        #region IModelInjection
        public void InjectModel(IModel modelI)
        {
            this.model = modelI as InstanceModel;
        }
        /// <summary>
        /// Each index must match the position of the same model in OtherModelId: index 4 is the
        /// scene model, index 9 the well model, and so on. The `as` casts give null on a type
        /// mismatch instead of throwing.
        /// </summary>
        public void InjectOtherModels(List<IModel> modelsI)
        {
            this.joyModel = modelsI[0] as JoysModel;
            this.teamModel = modelsI[1] as TeamModel;
            this.battleModel = modelsI[2] as BattleModel;
            this.heroModel = modelsI[3] as HeroModel;
            this.sceneModel = modelsI[4] as SceneModel;
            this.pirateBattleModel = modelsI[5] as PirateBattleModel;
            this.castleModel = modelsI[6] as CastleModel;
            this.guideModel = modelsI[7] as GuideModel;
            this.storyModel = modelsI[8] as StoryModel;
            this.twoeModel = modelsI[9] as TheWellOfEtemityModel;
        }
        public int ModelId
        {
            get { return (int)EnumModel.Id.instance; }
        }

        /// <summary>
        /// This order defines which index InjectOtherModels reads for each model. A new model must
        /// take the same position in both places. A fresh array is built on every read.
        /// </summary>
        public int[] OtherModelId
        {
            get { return new int[] { (int)EnumModel.Id.joys, (int)EnumModel.Id.team, (int)EnumModel.Id.battle, (int)EnumModel.Id.hero, (int)EnumModel.Id.scene, (int)EnumModel.Id.pirateBattle, (int)EnumModel.Id.castle, (int)EnumModel.Id.guide, (int)EnumModel.Id.story, (int)EnumModel.Id.the_well_of_etemity }; }
        }
        #endregion

        /// <summary>
        /// Only the listeners added in Init are removed here. Tick registration and the battle
        /// state listener are dropped by RemoveInstanceListeners, which ClearScene calls.
        /// </summary>
        public void Dispose() {
            RemoveGlobleListeners();
        }

        #region IManagerInjection
        /// <summary>
        /// Must run after InjectModel and InjectOtherModels: it writes the template manager into
        /// sceneModel and guideModel, and Init then registers listeners on the injected models.
        /// </summary>
        public void InjectManager(IManager managerI)
        {
            this.manager = managerI as Manager;
            sceneModel.templateManager = manager.templateManager;
            guideModel.guideTemplateDict = manager.templateManager.GetTemplateMap<GuideTemplate>();
            Init();
        }
        #endregion

        private void Init() {
            AddGlobleListeners();
        }

        #region init scene with info
        /// <summary>
        /// Mode 1 setup. Monster teams are built before spawning because SpawnMonster iterates
        /// enemyLeadersInfo. CreatConfigInfo must come before Spawn because placement reads
        /// spawnPoint and startPoint. The story is initialised only for an instance that has not
        /// been passed yet.
        /// </summary>
        private void InitSceneObject() {
            if (!model.CheckPass(model.currentInstanceId)) {
                StoryInit();
            }
            CreateMonsterTeamInfo();
            CreatePlayerTeamInfo();
            CreatConfigInfo();
            Spawn();
            SpawnArrow();
            StoryBegin(StoryBeginCase.SCENE_BEGIN);
        }

        private void StoryInit() {
            storyModel.DispatchEvent(new CustomEvent("init_scene", model.currentInstanceId));
        }

        /// <summary>
        /// Hides the guide arrow and guide view for the length of the story. The completion action
        /// given to StoryBeginInfo restores them and then runs callBack, so anything passed as
        /// callBack waits until the story model invokes that action.
        /// </summary>
        private void StoryBegin(int beginCase, Action callBack = null) {
            HideGuideArrow();
            guideModel.ShowGuideView(false);
            storyModel.DispatchEvent(new CustomEvent("begin_story", new StoryBeginInfo(beginCase, () => {
                guideModel.ShowGuideView(true);
                ShowGuideArrow();
                if(callBack != null) {
                    callBack();
                }
            })));
        }

        /// <summary>
        /// Mode 2 setup. There is no story, monsters come from the pirate battle elements, and
        /// SpawnPirateMonster replaces SpawnMonster.
        /// </summary>
        private void InitPirateSceneObject() {
            CreatePirateMonsterTeamInfo();
            CreatePiratePlayerTeamInfo();
            CreatConfigInfo();
            SpawnPlayer();
            SpawnPirateMonster();
            SpawnArrow();
        }

        private void CreatConfigInfo() {
            // The leading null keeps index 0 empty, so after sorting the point named "1" sits at
            // index 1 and team ids can index the list directly.
            spawnPoint = new List<Transform>() { null };

            GameObject[] monsterPoints = GameObject.FindGameObjectsWithTag("SpawnPoint");
            foreach (GameObject go in monsterPoints) {
                spawnPoint.Add(go.transform);
            }

            walls = new List<GameObject>();
            GameObject[] wallObjs = GameObject.FindGameObjectsWithTag("WallCollider");
            foreach(GameObject go in wallObjs) {
                walls.Add(go);
            }
            // Walls stay off while exploring; OnBattleStateChange turns them on for battle and off
            // again afterwards.
            SetWallActive(false);

            // Null maps to Int64.MinValue, so the placeholder stays first. Names are compared as
            // integers, not strings. Example: points named "10", "2" and "1" sort to [null, 1, 2,
            // 10]. A name that is not an integer makes Int32.Parse throw.
            spawnPoint.Sort(delegate(Transform a, Transform b) {
                long aId = (a != null) ? (Int32.Parse(a.name.ToString())) : Int64.MinValue;
                long bId = (b != null) ? (Int32.Parse(b.name.ToString())) : Int64.MinValue;
                int result = (aId > bId) ? 1 : ((aId == bId) ? 0 : (-1));
                return result;
            });

            // The first Transport-tagged object named "in" becomes the player start. If none
            // matches, startPoint is left as it was.
            GameObject[] objs = GameObject.FindGameObjectsWithTag("Transport");
            foreach (var go in objs) {
                if (go.name == "in") {
                    startPoint = go.transform;
                    break;
                }
            }

            // Looked up by name from the current scene id. If it is missing, only a log line is
            // written.
            config = GameObject.Find(sceneModel.sceneId + "_config");
            if (config == null) {
                DebugUtil.Log("lost config:" + sceneModel.sceneId);
            } else {
                config.SetActive(false);
            }

            if (startPoint == null) {
                DebugUtil.Log("Warning: no startPoint, check map config");
            }
        }

        /// <summary>
        /// Builds my team from the battle hero list in list order, with the first hero as leader.
        /// SetupDynamicAttribute runs before each hero info is stored in the scene model. With an
        /// empty list the team has no leader and only a warning is logged.
        /// </summary>
        private void CreatePlayerTeamInfo() {
            heroInfo = heroModel.GetBattleHeroInfoList();
            TeamInfo t = new TeamInfo();
            for (int i = 0; i < heroInfo.Count; i++) {
                heroInfo[i].SetupDynamicAttribute();
                sceneModel.AddPlayerInfo(heroInfo[i]);
                TeamMemberInfo tm = new TeamMemberInfo(heroInfo[i].id, string.Empty, RoleConst.Type.Player);
                t.AddMember(tm);
            }
            if (t.members.Count > 0) {
                t.learder = t.members[0];
            } else {
                DebugUtil.Log("Warning: empty hero info");
            }
            teamModel.myTeam = t;
        }

        /// <summary>
        /// Same as CreatePlayerTeamInfo except that SetupDynamicAttribute is not called on the
        /// heroes.
        /// </summary>
        private void CreatePiratePlayerTeamInfo() {
            heroInfo = heroModel.GetBattleHeroInfoList();
            TeamInfo t = new TeamInfo();
            for (int i = 0; i < heroInfo.Count; i++) {
                sceneModel.AddPlayerInfo(heroInfo[i]);
                TeamMemberInfo tm = new TeamMemberInfo(heroInfo[i].id, string.Empty, RoleConst.Type.Player);
                t.AddMember(tm);
            }
            if (t.members.Count > 0) {
                t.learder = t.members[0];
            } else {
                DebugUtil.Log("Warning: empty hero info");
            }
            teamModel.myTeam = t;
        }

        /// <summary>
        /// Each row of monster_group_list is one team and one wave, and column 0 is the team id,
        /// which SpawnMonster also uses as the spawn point index. Resets the wave counter and the
        /// accumulated result packages. ReSpawn calls it again, so it must be safe to repeat after
        /// the teams have been loaded once.
        /// </summary>
        private void CreateMonsterTeamInfo() {
            model.resultPackage.Clear();
            model.monsterWave = 0;
            enemyLeadersInfo = new List<long>(); //存储leaderId
            enemyLeaders = new List<GameObject>();

            instanceTemplate = manager.templateManager.GetTemplate<InstanceTemplate>(model.currentInstanceId.ToString());
            string[,] monsters = TemplateUtil.ParseFieldTo2DArray(instanceTemplate.monster_group_list);
            // ParseFieldTo2DArray returns two columns, so Length counts both cells of every row.
            // Example: three rows give Length 6, so maxMonsterWave is 3 and the loop below runs
            // three times.
            model.maxMonsterWave = monsters.Length / 2;

            int team;
            TeamInfo t;
            TeamMemberInfo tm;
            MonsterInfo[] monsterInfos;

            for (int i = 0; i < monsters.Length / 2; i++) {
                t = new TeamInfo();
                team = int.Parse(monsters[i, 0]);
                monsterInfos = sceneModel.GetMonsterInfoGroup(model.currentInstanceId, team);
                for (int j = 0; j < monsterInfos.Length; j++) {
                    // The monster id is built from its team and position. ReSpawn later turns it
                    // back into a spawn index and offset slot through MonsterIdToGroup.
                    monsterInfos[j].id = InstanceModel.MonsterPositionToId(team, monsterInfos[j].position);
                    sceneModel.AddMonsterInfo(monsterInfos[j]);
                    monsterInfos[j].SetupDynamicAttribute();
                    tm = new TeamMemberInfo(monsterInfos[j].id, string.Empty, RoleConst.Type.Monster);
                    t.AddMember(tm);
                }
                // The first member leads, so every group must have at least one monster. One
                // leader id per row is recorded in row order.
                t.learder = t.members[0];
                t.id = team;
                teamModel.AddTeam(t);
                enemyLeadersInfo.Add(t.learder.id);
            }
        }

        /// <summary>
        /// Mode 2 uses a single team with id 1 as its only wave. Elements with dead == 1 are
        /// dropped first. The remaining infos are stored with AddPlayerInfo, while the team members
        /// are typed as Monster and keyed by hero_id.
        /// </summary>
        private void CreatePirateMonsterTeamInfo() {
            model.resultPackage.Clear();
            model.monsterWave = 0;
            enemyLeaders = new List<GameObject>();

            model.maxMonsterWave = 1;
            TeamInfo team = new TeamInfo();
            enemyLeadersInfo = new List<long>(); //存储leaderId

            List<battle_element> battleElements = pirateBattleModel.battleElements;
            List<battle_element> list = new List<battle_element>();
            foreach (battle_element battle in battleElements) {
                if (battle.dead == 1) continue;
                list.Add(battle);
            }
            battleElements = list;
            int num = 1;
            pirateMonsterInfos = sceneModel.GetPirateMonsterInfoGroup(battleElements, num);
            foreach (HeroInfo info in pirateMonsterInfos) {
                sceneModel.AddPlayerInfo(info);
            }
            foreach (battle_element info in battleElements) {
                TeamMemberInfo tm = new TeamMemberInfo(info.hero_id, string.Empty, RoleConst.Type.Monster);
                team.AddMember(tm);
            }
            team.learder = team.members[0];
            team.id = num;
            teamModel.AddTeam(team);
            enemyLeadersInfo.Add(team.learder.id);
        }

        private void Spawn() {
            SpawnPlayer();
            SpawnMonster();
        }
        #endregion
        #region IgnoreCollision
        /// <summary>
        /// Turns off physics contacts between go and every other active object in the list, so team
        /// members placed on close offsets do not push each other. Both objects need a Collider.
        /// </summary>
        private void IgnoreCollision(GameObject go, List<GameObject> list) {
            if (go == null || !go.activeInHierarchy) return;
            foreach (var g in list) {
                if (g != null && g.activeInHierarchy && g != go) {
                    var collider = go.GetComponent<Collider>();
                    Physics.IgnoreCollision(collider, g.GetComponent<Collider>());
                }
            }
        }
        #endregion
        #region Spawn Monster



        /// <summary>
        /// Requests one model per member of each leader's team. enemyCount is the number of
        /// requests made, and the load callback compares enemies.Count against it to detect that
        /// every monster has arrived.
        /// </summary>
        private void SpawnMonster() {
            enemies = new List<GameObject>();

            int enemyCount = 0;

            // The factory fixes team id and member index for each request, so every asynchronous
            // callback places its own model. It is placed at spawnPoint[team].rotation *
            // followOffset[idx] + spawnPoint[team].position.
            Func<int, int, GameObjectLoadHandler> firstHandler = (team, idx) => {
                return go => {
                    long id = teamModel.GetTeamById(team).members[idx].id;

                    go.name = id.ToString();
                    go.SetActive(true);
                    go.transform.position = spawnPoint[team].rotation * followOffset[idx] + spawnPoint[team].position;
                    go.transform.rotation = spawnPoint[team].rotation;

                    //add shadow
                    MonsterInfo mInfo = sceneModel.GetMonsterInfo(id);
                    // Bosses get effect 11023 as their ground ring and everyone else gets
                    // RING_RED; bosses are also scaled by BOSS_SCALE.
                    AttachShadow(go, mInfo.monsterTemplate.boss_flag == 1 ? 11023 : RING_RED);

                    if (mInfo.monsterTemplate.boss_flag == 1) {
                        go.transform.localScale = BOSS_SCALE;
                    }

                    IgnoreCollision(go, enemies);

                    // A loaded model counts as a leader when its id is in enemyLeadersInfo. Once
                    // every leader has loaded, the guide check in LoadMonsterLeaderComplete runs.
                    if (enemyLeadersInfo.IndexOf(id) > -1) {
                        enemyLeaders.Add(go);
                    }
                    enemies.Add(go);

                    if (enemyLeaders.Count == enemyLeadersInfo.Count) {
                        //catch first enemy team
                        LoadMonsterLeaderComplete();
                    }

                    if (enemies.Count == enemyCount) {
                        //catch all monster
                        LoadMonsterComplete();
                    }
                };
            };

            for (int i = 0; i < enemyLeadersInfo.Count; i++) {
                TeamInfo tInfo = teamModel.GetTeamByRole(enemyLeadersInfo[i]);
                if (tInfo != null) {
                    for (int j = 0; j < tInfo.members.Count; j++) {
                        enemyCount++;
                        MonsterInfo mInfo = sceneModel.GetMonsterInfo(tInfo.members[j].id);
                        // The template's pic field is parsed as the integer model id that
                        // resourceManager loads.
                        manager.resourceManager.GetCharactor(int.Parse(mInfo.monsterTemplate.pic), firstHandler((int)tInfo.id, j));
                    }
                }
            }
        }

        private void LoadMonsterComplete() {
        }

        private void LoadPlayerComplete() {
        }

        private void LoadMonsterLeaderComplete() {
            CheckNpcGuide();
        }

        /// <summary>
        /// 加载结束后重查指引
        /// </summary>
        private void CheckNpcGuide() {
            // The template map is reloaded before the check is dispatched with the "Monster" tag.
            guideModel.guideTemplateDict = manager.templateManager.GetTemplateMap<GuideTemplate>();
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "Monster"));
        }

        /// <summary>
        /// Mode 2 spawning. Placement works as in SpawnMonster, but there is no boss scaling, no
        /// collision ignoring and no completion callbacks. The model comes from the hero template
        /// matching each battle element's template id and star level.
        /// </summary>
        private void SpawnPirateMonster() {
            enemies = new List<GameObject>();

            Func<int, int, GameObjectLoadHandler> firstHandler = (team, idx) => {
                return go => {
                    long id = teamModel.GetTeamById(team).members[idx].id;
                    go.name = id.ToString();
                    go.SetActive(true);
                    go.transform.position = spawnPoint[team].rotation * followOffset[idx] + spawnPoint[team].position;
                    go.transform.rotation = spawnPoint[team].rotation;

                    //add shadow
                    AttachShadow(go, RING_RED);

                    if (enemyLeadersInfo.IndexOf(id) > -1) {
                        enemyLeaders.Add(go);
                    }
                    enemies.Add(go);
                };
            };

            for (int i = 0; i < enemyLeadersInfo.Count; i++) {
                TeamInfo tInfo = teamModel.GetTeamByRole(enemyLeadersInfo[i]);
                if (tInfo != null) {
                    for (int j = 0; j < tInfo.members.Count; j++) {
                        long heroId = tInfo.members[j].id;
                        battle_element bBattle = pirateBattleModel.GetBattleElement(heroId);
                        HeroTemplate heroTef = heroModel.GetHeroTemplate(bBattle.hero_tmplID, bBattle.star_lv);
                        manager.resourceManager.GetCharactor(heroTef.model, firstHandler((int)tInfo.id, j));
                    }
                }
            }
        }

        /// <summary>
        /// Loads the five effects. Each callback stores its object in the matching field. The click
        /// markers and the red ring start hidden, and the green ring is kept as loaded. The guide
        /// arrow is moved to the Effect_UI layer and is shown right away unless a story is playing.
        /// </summary>
        private void SpawnArrow() {
            Func<GameObjectLoadHandler> handlerBuilderWalkable = () => {
                return go => {
                    arrowWalkableGo = go;
                    arrowWalkableGo.SetActive(false);
                };
            };
            Func<GameObjectLoadHandler> handlerBuilderUnWalkable = () => {
                return go => {
                    arrowUnWalkableGo = go;
                    arrowUnWalkableGo.SetActive(false);
                };
            };
            Func<GameObjectLoadHandler> handlerBuilderGuide = () => {
                return go => {
                    arrowGuideGo = go;

                    arrowGuideGo.layer = (int)BattleUtil.Layer.Effect_UI;
                    SetNotifyGoActive(arrowGuideGo, true);
                    if (!storyModel.isStorying) {
                        ShowGuideArrow();
                    }
                };
            };
            Func<GameObjectLoadHandler> handlerBuilderRingRed = () => {
                return go => {
                    ringRedGo = go;
                    ringRedGo.SetActive(false);
                };
            };
            Func<GameObjectLoadHandler> handlerBuilderRingGreen = () => {
                return go => {
                    ringGreenGo = go;
                };
            };
            manager.resourceManager.GetEffect(ARROW_WALKABLE, handlerBuilderWalkable());
            manager.resourceManager.GetEffect(ARROW_UNWALKABLE, handlerBuilderUnWalkable());
            manager.resourceManager.GetEffect(ARROW_GUIDE, handlerBuilderGuide());
            manager.resourceManager.GetEffect(RING_RED, handlerBuilderRingRed());
            manager.resourceManager.GetEffect(RING_GREEN, handlerBuilderRingGreen());
        }

        /// <summary>
        /// Toggles the first Animator found under the object, inactive children included, together
        /// with the object itself.
        /// </summary>
        private void SetNotifyGoActive(GameObject notifyGo, bool notifyState) {
            if (notifyGo != null) {
                SetAnimatorActive(notifyGo, notifyState);
                notifyGo.SetActive(notifyState);
            }
        }

        private void SetAnimatorActive(GameObject go, bool active) {
            Animator[] animators = go.GetComponentsInChildren<Animator>(true);
            if (animators != null && animators.Length > 0) {
                animators[0].enabled = active;
            }
        }

        /// <summary>
        /// Loads every hero in heroInfo order. The hero at index 0 gets the SceneWalkController and
        /// camera follow, and the others get FollowWalkController. Everyone is placed at startPoint
        /// using the offset slot of their heroInfo index.
        /// </summary>
        private void SpawnPlayer() {
            partner = new List<GameObject>();
            partnerMove = new List<bool>();
            partnerAnimator = new List<Animator>();
            followWalkControllerList = new List<FollowWalkController>();

            Func<int, GameObjectLoadHandler> firstHandler = (idx) => {
                return go => {
                    go.name = heroInfo[idx].id.ToString();
                    go.SetActive(true);
                    go.transform.position = startPoint.rotation * followOffset[idx] + startPoint.position;
                    go.transform.rotation = startPoint.rotation;
                    if (idx == 0) {
                        character = go;
                        animator = character.GetComponent<Animator>();
                        ChangeWalkController();
                        CameraHelper.inst.SetupMove(character.transform);
                    } else {
                        ChangeFollowWalkController(go);
                    }

                    AttachShadow(go, 11018);

                    IgnoreCollision(go, partner);

                    partner.Add(go);
                    partnerMove.Add(false);
                    partnerAnimator.Add(go.GetComponent<Animator>());

                    // All heroes are loaded once partner holds as many entries as heroInfo.
                    if (heroInfo.Count == partner.Count) {
                        //catch partner
                        LoadPlayerComplete();
                    }

                };
            };

            for (int i = 0; i < heroInfo.Count; i++) {
                manager.resourceManager.GetCharactor(heroInfo[i].heroTemplate.model, firstHandler(i));
            }
        }

        /// <summary>
        /// DestroyImmediate removes the old controllers at once. Unity's deferred Destroy would
        /// leave them attached until the end of the frame, and the GetComponent checks in
        /// ChangeWalkController and ChangeFollowWalkController below would then reuse the dying
        /// components. Controllers are rebuilt only for active partners, with the current character
        /// taking the leader controller.
        /// </summary>
        private void ChangeController() {
            if (followWalkControllerList != null && followWalkControllerList.Count > 0) {
                for (int i = followWalkControllerList.Count - 1; i >= 0; i--) {
                    FollowWalkController followWalkControl = followWalkControllerList[i];
                    UnityEngine.Object.DestroyImmediate(followWalkControl);
                }
            }
            if(walkController != null) {
                UnityEngine.Object.DestroyImmediate(walkController);
            }

            followWalkControllerList = new List<FollowWalkController>();
            foreach (var pat in partner) {
                if (pat.activeInHierarchy) {
                    if (pat == character) {
                        ChangeWalkController();
                    } else {
                        ChangeFollowWalkController(pat);
                    }
                }
            }
        }

        /// <summary>
        /// Swaps a follower into the leader role: its FollowWalkController is removed, an existing
        /// SceneWalkController is reused or a new one added, and castleModel is set as its
        /// dispatcher, the same model whose click events this class listens to.
        /// </summary>
        private void ChangeWalkController() {
            if (character) { // 避免重复添加主角控制器以及destroy和add同时进行报错问题
                var followWalkController = character.GetComponent<FollowWalkController>();
                if (followWalkController) {
                    DestroyHelper.Destroy(followWalkController);
                }


                walkController = character.GetComponent<SceneWalkController>();
                if (walkController == null) {
                    walkController = character.AddComponent<SceneWalkController>();
                }
                walkController.dispatcher = castleModel;
            }
        }

        /// <summary>
        /// Reuses an existing follow controller or adds one, and records it so ChangeController can
        /// destroy it later.
        /// </summary>
        private void ChangeFollowWalkController(GameObject go) {
            FollowWalkController followWalkController = go.GetComponent<FollowWalkController>();
            if (followWalkController == null) {
                followWalkController = go.AddComponent<FollowWalkController>();
            }
            followWalkControllerList.Add(followWalkController);
        }

        /// <summary>
        /// Requires a CharacterContainer on the object, because cc is used without a null check.
        /// Adds a projected effect with the given id, used as the character's ground ring.
        /// </summary>
        private void AttachShadow(GameObject gameObject, int effectId) {
            var cc = gameObject.GetComponent<CharacterContainer>(); //默认添加上下文管理器
            var ef = new EffectItem();
            ef.effectId = effectId;
            ef.projection = true;
            cc.Add(ef);
        }
        #endregion
        #region StartBattle
        /// <summary>
        /// Compares squared lengths to avoid a square root. Update passes 144, which means a radius
        /// of 12 units.
        /// </summary>
        private bool InRange(Transform t1, Transform t2, float sqrDist) {
            return (t1.position - t2.position).sqrMagnitude < sqrDist;
        }


        /// <summary>
        /// Collects the monster infos of the whole team that contains enemyId and pairs them with
        /// the full heroInfo list as a PVE battle.
        /// </summary>
        BattleInfo GetBattleInfo(long enemyId) {
            TeamInfo tInfo = teamModel.GetTeamByRole(enemyId);
            List<BaseHeroInfo> monsterInfos = new List<BaseHeroInfo>();
            foreach (TeamMemberInfo tm in tInfo.members) {
                monsterInfos.Add(sceneModel.GetMonsterInfo(tm.id));
            }
            BattleInfo battleInfo = new BattleInfo(BattleType.PVE, heroInfo.ToArray(), monsterInfos.ToArray());

            return battleInfo;
        }

        /// <summary>
        /// Mode 2 always fights the whole pirate roster, whichever leader was reached.
        /// </summary>
        BattleInfo GetPirateBattleInfo() {
            BattleInfo battleInfo = new BattleInfo(BattleType.PVE, heroInfo.ToArray(), pirateMonsterInfos);
            return battleInfo;
        }
        #endregion

        #region ITick
        /// <summary>
        /// The guards run in order: no walking during battle, nothing to do before the heroes are
        /// loaded, and while a story plays the leader controller is disabled and the tick goes to
        /// the story model. After that come joystick movement, guide and auto-walk, the battle
        /// trigger, partner following and finally the leader controller's update.
        /// </summary>
        public void Update(int count, float deltaTime) {

            if (battleModel.battleState == BattleState.IN) {
                return;
            }
            if (partner == null || partner.Count == 0 || enemyLeaders == null) {
                return;
            }

            if(storyModel.isStorying) {
                walkController.enabled = false;
                storyModel.DispatchEvent(new CustomEvent("update", new StoryModel.UpdateInfo(count, deltaTime)));
                return;
            } 

            walkController.enabled = true;
            // The yaw is taken straight from the joystick angle. StepForward then moves the
            // character one fixed step along its facing if the navmesh allows it.
            if (!joyModel.stopMove) {
                if (lastAngle != joyModel.angle) {
                    lastAngle = joyModel.angle;
                    character.transform.eulerAngles = new Vector3(0f, lastAngle, 0f);
                }
                StepForward(character.transform);
            }

            // Guide and auto-walk only run while waves remain.
            if (model.monsterWave < model.maxMonsterWave) {
                CheckAutoFindEnemy();
                CheckShowGuideArrow();
            }

            // && binds tighter than ||, so in modelType 2 the first entry of enemyLeaders triggers
            // immediately, with no distance check. In the other modes a leader must be within 12
            // units of the character.
            foreach (GameObject enemyLeader in enemyLeaders) {
                if (enemyLeader != null && InRange(enemyLeader.transform, character.transform, 144) || battleModel.modelType == 2) // 会拉动画导致其他角色动画重新刷新
                {
                    // Partners and the leader are forced to idle before the battle starts. The
                    // loop starts at 1 because index 0 is handled through animator.
                    for (int j = 1; j < partner.Count; j++) {
                        partnerMove[j] = false;
                        partnerAnimator[j].CrossFade("CommonState.idle", 0);
                    }
                    lastEnemyLeaderId = long.Parse(enemyLeader.name);
                    lastEnemyLeader = enemyLeader;
                    animator.CrossFade("CommonState.idle", 0);

                    switch (battleModel.modelType) {
                        case 1:
                            // Before-fight cases are spaced by two so they interleave with the
                            // after-fight cases in OnBattleStateChange. Example: at monsterWave 0
                            // this is SCENE_BEFORE_FIGHT_1, and at wave 1 it is
                            // SCENE_BEFORE_FIGHT_1 + 2.
                            int beforeCase = (model.monsterWave) * 2 + StoryBeginCase.SCENE_BEFORE_FIGHT_1;

                            // In mode 1 the battle starts only when the pre-fight story invokes
                            // its completion action.
                            StoryBegin(beforeCase, () => {
                                battleModel.EnterBattle(GetBattleInfo(lastEnemyLeaderId));
                            });
                            break;
                        case 5:
                            battleModel.EnterBattle(GetBattleInfo(lastEnemyLeaderId));
                            break;
                        case 2:
                            battleModel.EnterBattle(GetPirateBattleInfo());
                            break;
                    }

                    CheckClearGuide();

                    autoFindEnemyFlag = false;
                    // Returns after the first triggering leader, so only one battle starts per
                    // tick and the follow update is skipped for that tick.
                    return;
                }
            }


            // Example with three partners, two of them following: the count rises by 3 per tick
            // and reaches 30 after ten ticks. On tick eleven it goes 31, 32, 33, so both followers
            // call LookAt. On tick twelve the first follower brings it to 35, calls LookAt and
            // resets it to 0.
            partnerCounter++;
            for (int i = 1; i < partner.Count; i++) {
                // A null partner ends the whole Update for this tick, so the leader controller's
                // SceneUpdate is skipped as well.
                if (partner[i] == null) {
                    return;
                }

                var followWalkController = partner[i].GetComponent<FollowWalkController>();
                if (!partner[i].activeInHierarchy || !followWalkController) {
                    continue;
                }

                BaseWalkController moveController = followWalkController;
                if (model.monsterWave < model.maxMonsterWave) {

                    // Each follower's slot is the leader's rotation applied to followOffset[i],
                    // plus the leader's position, snapped to the closest walkable point. The
                    // height is then replaced by the partner's own so that LookAt stays level.
                    Vector3 relativePosition = character.transform.rotation * followOffset[i];
                    Vector3 walkTarget = relativePosition + character.transform.position;

                    walkTarget = SceneStepManager.inst.GetClosestWalkablePoint(walkTarget);


                    var dir = walkTarget - partner[i].transform.position;
                    walkTarget.y = partner[i].transform.position.y;

                    partnerCounter++;
                    if (partnerCounter > 30) {
                        partner[i].transform.LookAt(walkTarget);
                    }
                    if (partnerCounter > 30 + partner.Count) {
                        partnerCounter = 0;
                    }

                    bool following = false;
                    // 0.64 is 0.8 squared. A partner walks only when its slot is more than 0.8
                    // units away and either the leader is walking or the partner is already on its
                    // way.
                    if (dir.sqrMagnitude > 0.64) {
                        if (walkController.isWalking || followWalkController.isWalking) {
                            followWalkController.WalkTo(walkTarget, 0.3f, null, null, false, false, true);

                            if (!partnerMove[i])
                            {
                                partnerMove[i] = true;
                                partnerAnimator[i].CrossFade("CommonState.walk", 0, 0, 0);
                            }
                            following = true;
                        }
                    }

                    // A partner that was moving and is no longer following is stopped and set to
                    // idle, but only once the leader has stopped too.
                    if (!following && partnerMove[i]) {
                        if(!walkController.isWalking) {
                            partnerMove[i] = false;
                            moveController.StopAgent(true);
                            partnerAnimator[i].CrossFade("CommonState.idle", 0, 0, 0);
                        }
                    }
                } 

                followWalkController.SceneUpdate(count, deltaTime);
            }

            // After the last wave the leader controller is disabled but still receives
            // SceneUpdate.
            if(model.monsterWave >= model.maxMonsterWave) {
                walkController.enabled = false;
            }
            walkController.SceneUpdate(count, deltaTime);
        }

        /// <summary>
        /// Hides the guide arrow if it is showing and tells the guide model to close its guide.
        /// </summary>
        private void CheckClearGuide() {
            if (arrowGuideGo != null && arrowGuideGo.activeInHierarchy) {
                arrowGuideGo.SetActive(false);
            }
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE, null));
        }

        /// <summary>
        /// Nothing happens until SpawnArrow has loaded the arrow. Otherwise the arrow effect is
        /// restarted from the beginning and placed at once, and a pending isShowArrorGuide opens
        /// the guide mask whose click acts like clicking the arrow.
        /// </summary>
        private void ShowGuideArrow() {
            if (arrowGuideGo == null) {
                return;
            }
            guiding = true;

            if (arrowGuideGo != null) {
                arrowGuideGo.SetActive(true);
                EffectPlayInfo epi = arrowGuideGo.GetComponent<EffectPlayInfo>();
                epi.Stop();
                epi.Play();
            }
            CheckShowGuideArrow();

            if (isShowArrorGuide) {
                isShowArrorGuide = false;
                guideModel.ShowGuideMaskPanel(arrowGuideGo, () => {
                    OnClickArrow(null);
                });
            }
        }

        /// <summary>
        /// Clears guiding, so CheckShowGuideArrow stops moving the arrow until ShowGuideArrow runs
        /// again.
        /// </summary>
        private void HideGuideArrow() {
            guiding = false;
            CheckClearGuide();
        }

        /// <summary>
        /// Places the arrow disToGuideNpc units from the character toward enemyLeaders[0], raised
        /// by guideArrowY, and aims it at the first corner of the navmesh path. Example: with
        /// disToGuideNpc at 0.1, the arrow shows while the leader is more than 0.2 units away,
        /// sitting 0.1 units out and 0.4 up.
        /// </summary>
        private void CheckShowGuideArrow() {
            if (!guiding) {
                return;
            }
            if (sceneModel.sceneId == 45001) {
                return;
            }
            if (battleModel.battleState == BattleState.IN) {
                return;
            }
            if (enemyLeaders == null || enemyLeaders.Count == 0) {
                return;
            }
            if (arrowGuideGo == null || !arrowGuideGo.activeInHierarchy) {
                return;
            }
            // Won leaders are removed from enemyLeaders, so the first entry is the next leader,
            // not necessarily the nearest one.
            var nearEnemyLeader = enemyLeaders[0];

            if (character == null || nearEnemyLeader == null || !nearEnemyLeader.activeInHierarchy) {
                return;
            }

            Vector3 dir = nearEnemyLeader.transform.position - character.transform.position;
            float distanceFlat = DistHelper.Distance(nearEnemyLeader.transform.position, character.transform.position);
            if (distanceFlat > disToGuideNpc * 2.0f) { //小于指引npc直径认为是无需超找的状态
                Vector3 guidePosition = character.transform.position + dir.normalized * disToGuideNpc;
                guidePosition += new Vector3(0, guideArrowY, 0);
                arrowGuideGo.transform.position = guidePosition;
                Vector3 nextPoint = GetNextPoint(nearEnemyLeader.transform.position);
                arrowGuideGo.transform.LookAt(nextPoint);
                arrowGuideGo.SetActive(true);
            } else {
                arrowGuideGo.SetActive(false);
            }
        }

        /// <summary>
        /// corners[0] of a computed path is the start position, so corners[1] is the first turn
        /// toward the target. With no path, or a path of a single point, the target itself is
        /// returned.
        /// </summary>
        private Vector3 GetNextPoint(Vector3 targetPoint) {
            bool hasPath = NavMesh.CalculatePath(character.transform.position, targetPoint, NavMesh.AllAreas, guideArrowPath);
            if (hasPath && guideArrowPath.corners.Length > 1) {
                Vector3 next = guideArrowPath.corners[1];
                return next;
            }
            return targetPoint;
        }

        /// <summary>
        /// m7:自动寻敌
        /// </summary>
        private void CheckAutoFindEnemy() {
            // Triggers when the control type is AUTO or the arrow was clicked. Only a joystick at
            // rest, no battle and a leader controller that is not already walking let it start a
            // new walk toward enemyLeaders[0].
            if (battleModel.battleControllType != BattleControllType.AUTO && !autoFindEnemyFlag) {
                return;
            }
            if (sceneModel.sceneId == 45001) { //新手和引导关卡禁用
                return;
            }
            if (battleModel.battleState == BattleState.IN) {//战斗中
                return;
            }
            if (!joyModel.stopMove) {//手动操作中
                return;
            }
            if (enemyLeaders == null || enemyLeaders.Count == 0) {//敌人已死
                return;
            }
            if (walkController == null || walkController.isWalking) {
                return;
            }
            walkController.WalkTo(enemyLeaders[0].transform.position, 0.3f, null, null, true, true, false);
        }

        /// <summary>
        /// t9:将在m7章节中的自动寻敌进行停止
        /// </summary>
        /// <param name="obj"></param>
        private void OnBattleTypeChange(IEvent obj) {
            // Uses the same guards as CheckAutoFindEnemy, but acts only when the leader is walking
            // and the new control type is not AUTO; it then stops the walk.
            if (sceneModel.sceneId == 45001) { //新手和引导关卡禁用
                return;
            }
            if (battleModel.battleState == BattleState.IN) {//战斗中
                return;
            }
            if (!joyModel.stopMove) {//手动操作中
                return;
            }
            if (enemyLeaders == null || enemyLeaders.Count == 0) {//敌人已死
                return;
            }
            if (walkController == null || !walkController.isWalking) {
                return;
            }
            if (battleModel.battleControllType == BattleControllType.AUTO) {
                return;
            }
            walkController.StopAgent(true);
        }

        /// <summary>
        /// Moves a fixed CastleConst.walkSpeed per tick, not scaled by deltaTime. Example: at the
        /// default 0.16, ten ticks cover 1.6 units. The step is dropped when a navmesh raycast from
        /// the current position hits an edge first.
        /// </summary>
        private bool StepForward(Transform transform) {
            Vector3 targetPosition = transform.position + transform.forward * CastleConst.walkSpeed;
            if (IsWalkable(transform.position, targetPosition)) {
                transform.position = targetPosition;
                return true;
            }
            return false;
        }

        /// <summary>
        /// NavMesh.Raycast returns true when it hits a navmesh boundary before newPos, so the
        /// negation means the straight segment stays on the mesh.
        /// </summary>
        private bool IsWalkable(Vector3 originPos, Vector3 newPos) {
            NavMeshHit hit;
            return !NavMesh.Raycast(originPos, newPos, out hit, NavMesh.AllAreas);
        }
        #endregion

        #region AddListeners
        /// <summary>
        /// Registered once from InjectManager. RemoveGlobleListeners mirrors this list and must be
        /// kept in step with it.
        /// </summary>
        private void AddGlobleListeners() {
            model.AddEventListener("eventCurrentInstanceChange", OnInstanceChange);
            model.AddEventListener("eventClearSceneInstance", OnClearSceneInstance);
            model.AddEventListener("eventRestartInstance", OnRestartInstance);
            sceneModel.AddEventListener("eventSceneReadyChange", OnSceneReady);
            castleModel.AddEventListener("EVENT_CLICK_FLOOR", OnClickFloor);
            castleModel.AddEventListener("EVENT_CLICK_ARROW", OnClickArrow);
            battleModel.AddEventListener("controll_type_change", OnBattleTypeChange);
            guideModel.AddEventListener(GuideModel.EVENT_SHOW_MONSTER_GUIDE, OnShowMonsterGuide);
        }

        /// <summary>
        /// eventData must be a GuideTemplate, or the cast throws. Setting the flag before
        /// ShowGuideArrow makes that call open the guide mask.
        /// </summary>
        private void OnShowMonsterGuide(IEvent obj) {
            GuideTemplate guideTemplate = (GuideTemplate)obj.eventData;
            isShowArrorGuide = true;
            ShowGuideArrow();
        }

        /// <summary>
        /// 战斗准备完成
        /// </summary>
        /// <param name="obj"></param>
        private void AllReadyHandler(IEvent obj) {
            // Runs once the battle reports all members ready. Any member whose id is not in
            // heroInfo is treated as an enemy: it may receive the first-battle boss fury and gets
            // a burst state listener.
            if (battleModel.battleInfo.allReady) {
                guideModel.enemyFirstCasting = false;
                bool isFirstBattle = IsFirstBattle();
                // Won leaders are removed from enemyLeaders only after each win, so a count of one
                // means the current battle is against the last leader.
                bool isLastWave = enemyLeaders.Count == 1;
                var dictMemberInfos = battleModel.battleInfo.memberInfos;
                foreach (var dictMemberInfo in dictMemberInfos) {
                    MemberInfo m = dictMemberInfo.Value;
                    bool isHero = false;
                    foreach ( var info in heroInfo ) {
                        if (m.id == info.id) {
                            isHero = true;
                            break;
                        }
                    }
                    if(!isHero) {
                        AddEnemyOnFirstBattle(m, isFirstBattle, isLastWave);

                        m.AddEventListener("burst_state_change", OnMonsterBurstStateChange);
                    }
                }
            }
        }

        /// <summary>
        /// When an enemy starts casting, the battle is paused while the camera moves to it.
        /// Resuming play also runs the first-battle hero fury grant.
        /// </summary>
        private void OnMonsterBurstStateChange(IEvent obj) {
            MemberInfo m = (MemberInfo)obj.target;
            if(m.burstState == BurstState.OK) {

            } else if(m.burstState == BurstState.CASTING) {
                battleModel.battleRadioState = BattleRadioState.PAUSE;
                CameraHelper.inst.DoMovePositionAction(m.position, 30f, 0.1f, () => {
                    battleModel.battleRadioState = BattleRadioState.PLAY;
                    AddMyFuryOnFirstBattle();
                });
            }
        }

        /// <summary>
        /// Only the boss in the last wave of a first battle, as IsFirstBattle defines it, gets its
        /// fury set to 950.
        /// </summary>
        private void AddEnemyOnFirstBattle(MemberInfo info, bool isFirstBattle, bool isLastWave) {
            if (isFirstBattle && isLastWave && info.typeInfo.baseInfo.isBoss) {
                info.fury = 950;
            }
        }

        /// <summary>
        /// In the last wave of a first battle, the hero whose template id is 31017 gets full fury
        /// and an enabled burst. burstState is written as CD and then OK, so it ends at OK after
        /// passing through CD. Outside that case, enemyFirstCasting is cleared.
        /// </summary>
        private void AddMyFuryOnFirstBattle() {
            bool isFirstBattle = IsFirstBattle();
            bool isLastWave = enemyLeaders.Count == 1;
            if (isFirstBattle && isLastWave) {
                guideModel.enemyFirstCasting = true;
                long guideCaster = 0;
                foreach (var hero in heroInfo ) {
                    if (hero.heroTemplate.template_id == 31017) {
                        guideCaster = hero.id;
                        break;
                    }
                }
                if(guideCaster == 0) {
                    return;
                }
                var dictMemberInfos = battleModel.battleInfo.memberInfos;
                foreach (var dictMemberInfo in dictMemberInfos) {
                    MemberInfo m = dictMemberInfo.Value;
                    if(m.id == guideCaster) {
                        m.fury = m.attribute.maxFury;
                        m.burstTargetEnable = true;
                        m.burstState = BurstState.CD;
                        m.burstState = BurstState.OK;
                        break;
                    }
                }
            } else {
                guideModel.enemyFirstCasting = false;
            }
        }

        /// <summary>
        /// Ignored while the leader controller is missing or disabled, for example during a story.
        /// Otherwise it starts auto-walk on the next tick and hides the arrow.
        /// </summary>
        private void OnClickArrow(IEvent obj) {
            if (walkController != null && walkController.enabled) {
                autoFindEnemyFlag = true;
                HideGuideArrow();
            }
        }

        /// <summary>
        /// Any floor click cancels auto-walk, and the guide arrow returns if auto-walk was on.
        /// eventData must be an object array of a RaycastHit and a bool that says whether a marker
        /// should appear.
        /// </summary>
        private void OnClickFloor(IEvent obj) {
            if (autoFindEnemyFlag) {
                ShowGuideArrow();
            }
            autoFindEnemyFlag = false;

            object[] eventData = (object[])obj.eventData;
            RaycastHit hit = (RaycastHit)eventData[0];
            bool showArrow = (bool)eventData[1];

            // After the last wave the click is ignored, though auto-walk has already been
            // cancelled above.
            if (model.monsterWave >= model.maxMonsterWave) {
                return;
            }

            if (walkController && walkController.enabled) {
                walkController.WalkTo(hit.point, 0.3f, null, null, true, true, true);
                Vector3 walkablePoint = SceneStepManager.inst.GetClosestWalkablePoint(hit.point);
                if (showArrow) {
                    // A hit that needs no snapping to the navmesh gets the walkable marker. Any
                    // change in x or z, compared exactly, gets the unwalkable one.
                    if (walkablePoint.x == hit.point.x && walkablePoint.z == hit.point.z) {
                        ShowArrow(arrowWalkableGo, hit.point);
                    } else {
                        ShowArrow(arrowUnWalkableGo, hit.point);
                    }
                }
            }
        }

        /// <summary>
        /// The effect restarts at the clicked point. When playback ends, RecycleArrow hides both
        /// markers, not only this one.
        /// </summary>
        private void ShowArrow(GameObject arrow, Vector3 position) {
            if (arrow != null) {
                arrow.SetActive(true);
                var effectPlayInfo = arrow.GetComponent<EffectPlayInfo>();
                effectPlayInfo.playOverAction = RecycleArrow;
                effectPlayInfo.Stop();
                effectPlayInfo.Play();
                arrow.transform.position = position;
            }
        }

        private void RecycleArrow() {
            if (arrowWalkableGo != null) {
                arrowWalkableGo.SetActive(false);
            }
            if (arrowUnWalkableGo != null) {
                arrowUnWalkableGo.SetActive(false);
            }
        }

        private void OnClearSceneInstance(IEvent obj) {
            ClearScene();
        }

        /// <summary>
        /// Each model is null-checked before its listeners are removed, except guideModel.
        /// </summary>
        private void RemoveGlobleListeners() {
            if(battleModel != null) {
                battleModel.RemoveEventListener("controll_type_change", OnBattleTypeChange);
            }
            if(castleModel != null) {
                castleModel.RemoveEventListener("EVENT_CLICK_FLOOR", OnClickFloor);
                castleModel.RemoveEventListener("EVENT_CLICK_ARROW", OnClickArrow);
            }
            if (sceneModel != null) {
                sceneModel.RemoveEventListener("eventSceneReadyChange", OnSceneReady);
            }
            if(model != null) {
                model.RemoveEventListener("eventCurrentInstanceChange", OnInstanceChange);
                model.RemoveEventListener("eventClearSceneInstance", OnClearSceneInstance);
                model.RemoveEventListener("eventRestartInstance", OnRestartInstance);
            }
            guideModel.RemoveEventListener(GuideModel.EVENT_SHOW_MONSTER_GUIDE, OnShowMonsterGuide);
        }

        /// <summary>
        /// Tick registration and the battle state listener live only while an instance scene is
        /// loaded.
        /// </summary>
        private void AddInstanceListeners() {
            manager.tickManager.AddTick(this);
            battleModel.AddEventListener("state_change", OnBattleStateChange);
        }

        private void RemoveInstanceListeners() {
            manager.tickManager.RemoveTick(this);
            battleModel.RemoveEventListener("state_change", OnBattleStateChange);
        }

        private void OnRestartInstance(IEvent obj) {
            ReSpawn();
        }

        /// <summary>
        /// Removing before adding keeps a repeated ready event from registering the tick and
        /// listener twice. The mode switch picks the setup; any other modelType spawns nothing but
        /// still opens the battle panel.
        /// </summary>
        private void OnSceneReady(IEvent obj) {
            if (sceneModel.sceneReady && model.inInstanceScene) {
                joyModel.isOpen = true;
                RemoveInstanceListeners();
                AddInstanceListeners();

                switch(battleModel.modelType) {
                    case 1:
                        InitSceneObject();
                        break;
                    case 5:
                        InitTWOESceneObject();
                        break;
                    case 2:
                        InitPirateSceneObject();
                        break;
                }
                
                battleModel.OpenBattleMainPanel(BattleType.PVE, battleModel.modelType, heroInfo);
            }
            // This runs for any ready scene other than 45001, whether or not it is an instance
            // scene.
            if (sceneModel.sceneReady && sceneModel.sceneId != 45001) {
                manager.resourceManager.DestroyUIAtlas("InstanceIcon");
            }
        }

        /// <summary>
        /// Mode 5 setup: the same as mode 1 but with teams from model.monster_group_list and no
        /// story steps.
        /// </summary>
        private void InitTWOESceneObject() {
            CreateTWOEMonsterTeamInfo();
            CreatePlayerTeamInfo();
            CreatConfigInfo();
            Spawn();
            SpawnArrow();
        }

        /// <summary>
        /// Unlike CreateMonsterTeamInfo, column 1 of each row is a group id passed to
        /// GetMonsterInfoGroup, while column 0 stays the team id and spawn index. Example: row
        /// ("2", "301") builds team 2 from group 301.
        /// </summary>
        private void CreateTWOEMonsterTeamInfo() {
            model.resultPackage.Clear();
            model.monsterWave = 0;
            enemyLeadersInfo = new List<long>(); //存储leaderId
            enemyLeaders = new List<GameObject>();
            string[,] monsters = TemplateUtil.ParseFieldTo2DArray(model.monster_group_list);
            model.maxMonsterWave = monsters.Length / 2;

            int team;
            TeamInfo t;
            TeamMemberInfo tm;
            MonsterInfo[] monsterInfos;

            for (int i = 0; i < monsters.Length / 2; i++) {
                t = new TeamInfo();
                team = int.Parse(monsters[i, 0]);
                monsterInfos = sceneModel.GetMonsterInfoGroup(int.Parse(monsters[i, 1]));
                for (int j = 0; j < monsterInfos.Length; j++) {
                    monsterInfos[j].id = InstanceModel.MonsterPositionToId(team, monsterInfos[j].position);
                    sceneModel.AddMonsterInfo(monsterInfos[j]);
                    monsterInfos[j].SetupDynamicAttribute();
                    tm = new TeamMemberInfo(monsterInfos[j].id, string.Empty, RoleConst.Type.Monster);
                    t.AddMember(tm);
                }
                t.learder = t.members[0];
                t.id = team;
                teamModel.AddTeam(t);
                enemyLeadersInfo.Add(t.learder.id);
            }
        }

        /// <summary>
        /// IN freezes walking, raises the walls, waits for all-ready, stops ticking and hides the
        /// arrow. OUT, unless the battle was force-quit, records the result package, then either
        /// sends a loss or advances the wave and continues through a story (mode 1) or directly
        /// into OnWinBattle.
        /// </summary>
        private void OnBattleStateChange(IEvent obj) {
            switch (battleModel.battleState) {
                case BattleState.IN:
                    SetAgentActive(false);
                    SetWallActive(true);
                    battleModel.battleInfo.AddEventListener("all_ready_change", AllReadyHandler);
                    manager.tickManager.RemoveTick(this);
                    HideGuideArrow();
                    break;
                case BattleState.OUT:
                    if(battleModel.lastBattleLoseType == BattleLoseType.FORCE_QUIT) {
                        return;
                    }
                    SetWallActive(false);
                    // The result is filed under the team id of the leader that started the battle.
                    int fieldId = (int)teamModel.GetTeamByRole(lastEnemyLeaderId).id;
                    battleModel.lastResultPackage.battle_field = fieldId;
                    model.resultPackage.Add(battleModel.lastResultPackage);
                    if (battleModel.lastBattleResult == (int)BattleResult.LOSE) {
                        switch (battleModel.modelType) {
                            case 1: SendResult((int)BattleResult.LOSE); break;
                            case 2: SendPirateResult((int)BattleResult.LOSE); break;
                            case 5: SendTWOEResult((int)BattleResult.LOSE); break;
                        }
                    } else {
                        model.monsterWave++;
                        ChangeLeader();
                        ShowGuideArrow();
                        AddTickAndResetCamera();
                        if (battleModel.modelType == 1) {
                            // Runs after the wave increment. Example: winning the first battle
                            // makes monsterWave 1, giving SCENE_AFTER_FIGHT_1; the second win
                            // gives SCENE_AFTER_FIGHT_1 + 2.
                            int winCase = (model.monsterWave) * 2 - 2 + StoryBeginCase.SCENE_AFTER_FIGHT_1;

                            StoryBegin(winCase, OnWinBattle);
                        } else {
                            OnWinBattle();
                        }
                    }
                    CheckNpcGuide();
                    break;
            }
        }

        /// <summary>
        /// Sends every accumulated wave result together with the current type and level from the
        /// well model.
        /// </summary>
        private void SendTWOEResult(int result) {
            cs_11204 proto = new cs_11204() {
                result = result,
                type = twoeModel.nowBattleType,
                level = twoeModel.nowBattleLevel
            };
            proto.battle_field_data.AddRange(model.resultPackage);
            manager.socketManager.Send((int)MessageId.CS_11204, proto);
            DebugUtil.Log("SendTWOEResult : " + proto.result + "   " + proto.type + "   " + proto.level);
        }

        private void OnWinBattle() {
            // On the last wave, each living hero walks to its winOffset slot around the character
            // and plays the win animation. The camera win action then sends the result. On earlier
            // waves the won leader is dropped and walking resumes.
            if (model.monsterWave >= model.maxMonsterWave) {

                int teamEnum = 0;
                int partnerCount = 0;
                int wakeOk = 0;

                foreach (var pat in partner) {
                    if ((IsCharacterActive(pat))) {
                        partnerCount++;
                        // With more than one living hero, the shared walk speed drops to 0.08 for
                        // the line-up. The arrival callback puts it back to 0.16 once wakeOk
                        // reaches the number of living heroes.
                        if (partnerCount > 1) {
                            CastleConst.walkSpeed = 0.08f;
                        } 
                        // teamEnum only advances for living heroes, so the slots stay packed.
                        // Example: if the second hero is dead, the third takes winOffset[1].
                        Vector3 relativePosition = character.transform.rotation * winOffset[teamEnum++];
                        Vector3 position = character.transform.position + relativePosition;
                        var followWalkController = pat.GetComponent<BaseWalkController>();
                        BaseWalkController waker = followWalkController;
                        followWalkController.GetComponent<Animator>().CrossFade("CommonState.walk", 0, 0, 0);
                        waker.WalkTo(position, 0.5f, () => {
                            waker.transform.rotation = character.transform.rotation;
                            followWalkController.GetComponent<Animator>().CrossFade("CommonState.win", 0, 0, 0);
                            wakeOk++;
                            if (wakeOk >= partnerCount) {
                                CastleConst.walkSpeed = 0.16f;
                            }
                        }, null, true, true, true);
                    }
                }

                HideGuideArrow();
                enemyLeaders.Remove(lastEnemyLeader);
                
                CameraHelper.inst.DoWinAction(character.transform, SendWinResult);
            } else {
                enemyLeaders.Remove(lastEnemyLeader);
                SetAgentActive(true);
            }
        }

        /// <summary>
        /// Picks the result message by mode; any other modelType sends nothing.
        /// </summary>
        private void SendWinResult() {
            if(battleModel.modelType == 1) {
                SendResult((int)BattleResult.WIN);
            }
            if (battleModel.modelType == 2) {
                SendPirateResult((int)BattleResult.WIN);
            }
            if (battleModel.modelType == 5) {
                SendTWOEResult((int)BattleResult.WIN);
            }
        }

        /// <summary>
        /// Unity's bool conversion treats a destroyed component as false. Any NavMeshAgent on the
        /// character is destroyed whether the agent is being enabled or disabled.
        /// </summary>
        private void SetAgentActive(bool active) {
            if (character == null) {
                return;
            }

            if((bool)walkController) {
                walkController.enabled = active;
            }
            if ((bool)walkController && !active) {
                walkController.StopAgent(true);
            }
            NavMeshAgent agent = character.GetComponent<NavMeshAgent>();
            if (agent != null) {
                DestroyHelper.Destroy(agent);
            }
        }
		
		/// <summary>
		/// Does nothing before CreatConfigInfo has filled walls.
		/// </summary>
		private void SetWallActive(bool active) {
            if(walls != null && walls.Count > 0) {
                foreach(GameObject go in walls) {
                    go.SetActive(active);
                }
            }
        }

        /// <summary>
        /// Crossfades every partner animator to the win state.
        /// </summary>
        private void LoopVictoryAnimation() {
            foreach (var aim in partnerAnimator) {
                if (aim != null) {
                    aim.CrossFade("CommonState.win", 0, 0, 0);
                }
            }
        }

        /// <summary>
        /// Relies on the GameObject name being the hero id, as set in SpawnPlayer, and reads the
        /// live flag from the hero model.
        /// </summary>
        private bool IsCharacterActive(GameObject go) {
            string heroId = go.name;
            var hero = heroModel.GetHeroInfo(long.Parse(heroId));
            return hero != null && hero.live;
        }

        /// <summary>
        /// 死者归尘，生者继续,战斗进行中有伙伴阵亡的情况
        /// </summary>
        private void ChangeLeader() {
            // Runs only if the current character is dead. Living heroes are moved to the front and
            // the dead ones to the back, with heroInfo and partnerAnimator rebuilt in the same
            // order. Example: [A dead, B, C] becomes [B, C, A] and B leads. The team leader and
            // controllers are then rebuilt.
            if (IsCharacterActive(character)) {
                return;
            }

            List<GameObject> deadPartner = new List<GameObject>();
            heroInfo = new List<HeroInfo>();

            partnerAnimator = new List<Animator>();
            // RemoveAll keeps the relative order of the heroes that stay, so living partners keep
            // their sequence.
            partner.RemoveAll((go) => {
                if (!IsCharacterActive(go)) {
                    deadPartner.Add(go);
                }
                return !IsCharacterActive(go);
            });
            partner.AddRange(deadPartner);

            foreach (var pat in partner) {
                partnerAnimator.Add(pat.GetComponent<Animator>());
                long heroId = System.Convert.ToInt64(pat.name);
                heroInfo.Add(sceneModel.GetHeroInfo(heroId));
            }

            // partner[0] is alive whenever at least one hero is alive, because the dead were
            // appended at the end.
            character = partner[0];
            teamModel.myTeam.learder = new TeamMemberInfo(System.Convert.ToInt64(character.name), string.Empty, RoleConst.Type.Player);
            animator = character.GetComponent<Animator>();
            ChangeController();
        }

        /// <summary>
        /// Resumes ticking and returns the camera from battle framing to following the character.
        /// </summary>
        private void AddTickAndResetCamera() {
            manager.tickManager.AddTick(this);
            CameraHelper.inst.DoEndBattle(character.transform);
        }

        /// <summary>
        /// Restarts the instance without reloading models. Rebuilding the teams also resets the
        /// wave counter and results. Enemies are reactivated, their attributes reset, leaders
        /// re-collected and each one placed from its id. Heroes return to startPoint using their
        /// heroInfo slot.
        /// </summary>
        private void ReSpawn() {
            CreateMonsterTeamInfo();

            foreach (var enemy in enemies) {
                if (enemy != null) {
                    enemy.SetActive(true);

                    long id = System.Convert.ToInt64(enemy.name);
                    MonsterInfo info = (MonsterInfo)sceneModel.GetMonsterInfo(id);
                    if (info != null) {
                        info.SetupDynamicAttribute();
                    }
                    if (teamModel.IsLeader(id)) {
                        enemyLeaders.Add(enemy);
                    }

                    // Index 0 of the result is used as the spawn point index and index 1 as the
                    // offset slot.
                    var listteamId = InstanceModel.MonsterIdToGroup(id);
                    enemy.transform.position = spawnPoint[listteamId[0]].rotation * followOffset[listteamId[1]] + spawnPoint[listteamId[0]].position;
                    enemy.transform.rotation = spawnPoint[listteamId[0]].rotation;

                }
            }

            foreach (var pat in partner) {
                if (pat != null) {
                    pat.SetActive(true);
                    var heroID = System.Convert.ToInt64(pat.name);
                    var index = heroInfo.FindIndex((member) => {
                        return member.id == heroID;
                    });
                    pat.transform.position = startPoint.rotation * followOffset[index] + startPoint.position;
                    pat.transform.rotation = startPoint.rotation;
                }
            }

            foreach (var member in heroInfo) {
                member.SetupDynamicAttribute();
            }

            AddTickAndResetCamera();
        }

        /// <summary>
        /// Sends the instance id with every wave result gathered so far.
        /// </summary>
        private void SendResult(int result) {
            cs_11004 proto = new cs_11004();
            proto.instance_id = model.currentInstanceId;
            proto.result = result;
            proto.battle_field_data.AddRange(model.resultPackage);
            manager.socketManager.Send((int)MessageId.CS_11004, proto);
        }

        /// <summary>
        /// Mode 2 has a single wave, so only the first result package is read. OnBattleStateChange
        /// adds it before calling this.
        /// </summary>
        private void SendPirateResult(int result) {
            instance_battle right = model.resultPackage[0];
            battle_data battles = new battle_data();
            battles.battle_info_list.AddRange(right.battle_data);
            battles.info_list.AddRange(right.info_list);
            cs_11006 pirateProto = new cs_11006();
            pirateProto.result = result;
            pirateProto.battle_field_data = battles;
            manager.socketManager.Send((int)MessageId.CS_11006, pirateProto);
        }

        private void OnInstanceChange(IEvent obj) {
            // The old scene is always torn down first. An id of -1 means leaving: modes 1 and 5
            // switch to scene 45001 and mode 2 reopens the current land.
            ClearScene();
            if (model.currentInstanceId == -1) {
                if(battleModel.modelType == 1 || battleModel.modelType == 5) {
                    sceneModel.sceneId = 45001;
                }
                if(battleModel.modelType == 2) {
                    pirateBattleModel.OpenCurrLand();
                }
                return;
            }

            // For each mode, the preload list is filled before sceneModel.sceneId is set, so the
            // list is in place when the id changes.
            switch (battleModel.modelType) {
                case 1:
                    model.ClearSceneCastle();
                    if (model.currentInstanceId > 0) {
                        //关卡
                        template = manager.templateManager.GetTemplate<InstanceTemplate>(model.currentInstanceId.ToString());
                        List<LoadInfo> loadInfos = battleModel.GetBattleHeroLoadInfo(heroModel.GetBattleHeroInfoList());
                        List<MonsterInfo> monsterInfos = new List<MonsterInfo>();


                        string[,] monsters = TemplateUtil.ParseFieldTo2DArray(template.monster_group_list);
                        for (int i = 0; i < monsters.Length / 2; i++) {
                            int team = int.Parse(monsters[i, 0]);
                            var monsterInfo = sceneModel.GetMonsterInfoGroup(model.currentInstanceId, team);
                            monsterInfos.AddRange(monsterInfo);
                        }
                        loadInfos.AddRange(battleModel.GetBattleMonsterLoadInfo(monsterInfos));
                        loadInfos.AddRange(battleModel.GetBattleUILoadInfo());
                        sceneModel.preLoadInfos = loadInfos;
                        sceneModel.sceneId = template.map_id;
                    }
                    break;
                case 5:
                    model.ClearSceneCastle();
                    if (model.currentInstanceId > 0) {
                        //关卡
                        List<LoadInfo> loadInfos = battleModel.GetBattleHeroLoadInfo(heroModel.GetBattleHeroInfoList());
                        List<MonsterInfo> monsterInfos = new List<MonsterInfo>();


                        string[,] monsters = TemplateUtil.ParseFieldTo2DArray(model.monster_group_list);
                        for (int i = 0; i < monsters.Length / 2; i++) {
                            int team = int.Parse(monsters[i, 1]);
                            var monsterInfo = sceneModel.GetMonsterInfoGroup(team);
                            monsterInfos.AddRange(monsterInfo);
                        }
                        loadInfos.AddRange(battleModel.GetBattleUILoadInfo());
                        sceneModel.preLoadInfos = loadInfos;
                        sceneModel.sceneId = model.currentInstanceId;
                    }
                    break;
                // Heroes and pirate monsters are combined into one hero load list, and the scene
                // id is fixed at 41003.
                case 2:
                    model.ClearSceneCastle();
                    if (model.currentInstanceId > 0) {
                        //关卡
                        List<LoadInfo> loadInfos = new List<LoadInfo>();
                        var heroInfos = heroModel.GetBattleHeroInfoList();
                        heroInfos.AddRange(sceneModel.GetPirateMonsterInfoGroup(pirateBattleModel.battleElements, 1));

                        loadInfos.AddRange(battleModel.GetBattleHeroLoadInfo(heroInfos));
                        loadInfos.AddRange(battleModel.GetBattleUILoadInfo());
                        sceneModel.preLoadInfos = loadInfos;
                        sceneModel.sceneId = 41003;
                    }
                    break;
            }
        }

        /// <summary>
        /// True only in scenes 41006 and 41005 when their guide template (39 or 40) exists and
        /// GuideManager reports its state as valid. The local guiding hides the field of the same
        /// name.
        /// </summary>
        private bool IsFirstBattle() {
            if(guideModel == null) {
                return false;
            }
            int eventId = sceneModel.sceneId;
            if( eventId != 41006 && eventId != 41005) {
                return false;
            }

            GuideTemplate guideTemplate = null;
            if (eventId == 41006) {
                guideTemplate = guideModel.GetGuideTemplate(39);
            } else if(eventId == 41005) {
                guideTemplate = guideModel.GetGuideTemplate(40);
            }
            var guiding = (guideTemplate != null) && GuideManager.inst.IsStateValid(guideTemplate);
            return guiding;
        }

        /// <summary>
        /// 丢弃当前场景
        /// </summary>
        private void ClearScene() {
            // Ticks and the battle listener are removed first so Update cannot run on half-cleared
            // state. Characters go back to the pool before the lists are nulled, and the config
            // object is reactivated before it is destroyed. The walk speed is restored because
            // OnWinBattle may have lowered it.
            RemoveInstanceListeners();

            lastAngle = 1000f;
            ClearDetecter();
            RecycleCharactor(lastEnemyLeader, true);
            RecycleCharactor(character, false);
            RecycleCharactor(partner, false);
            RecycleCharactor(enemyLeaders, true);
            RecycleCharactor(enemies, true);
            RecycleCharactor(enemies, false);
            lastEnemyLeader = null;
            character = null;
            partner = null;
            enemyLeaders = null;
            enemies = null;

            if (config != null) {
                config.SetActive(true);
            }
            teamModel.ClearAllTeam();
            DestroyHelper.Destroy(config);
            ClearSceneData();
            RecycleEffect();
            storyModel.ClearScene();
            CastleConst.walkSpeed = 0.16f; // 恢复默认基础速度
        }

        /// <summary>
        /// Each effect is returned under the id it was loaded with, and its field is cleared so the
        /// next SpawnArrow fills it again.
        /// </summary>
        private void RecycleEffect() {
            if (arrowGuideGo != null) {
                manager.resourceManager.ReturnEffect(ARROW_GUIDE, arrowGuideGo);
                arrowGuideGo = null;
            }
            if (arrowWalkableGo != null) {
                manager.resourceManager.ReturnEffect(ARROW_WALKABLE, arrowWalkableGo);
                arrowWalkableGo = null;
            }
            if (arrowUnWalkableGo != null) {
                manager.resourceManager.ReturnEffect(ARROW_UNWALKABLE, arrowUnWalkableGo);
                arrowUnWalkableGo = null;
            }
            if (ringRedGo != null) {
                manager.resourceManager.ReturnEffect(RING_RED, ringRedGo);
                ringRedGo = null;
            }
            if (ringGreenGo != null) {
                manager.resourceManager.ReturnEffect(RING_GREEN, ringGreenGo);
                ringGreenGo = null;
            }
        }

        /// <summary>
        /// 清理用户缓存的数据
        /// </summary>
        private void ClearSceneData() {
            // ClearDetecter has already disposed the walk controller when ClearScene calls this,
            // so the second branch normally finds it null.
            autoFindEnemyFlag = false;
            if(followWalkControllerList != null) {
                followWalkControllerList.Clear();
            }
            if(walkController != null) {
                walkController.dispose();
                walkController = null;
            }
        }

        /// <summary>
        /// 丢弃清理碰撞检测
        /// </summary>
        private void ClearDetecter() {
            // Disposes the leader's walk controller and drops the reference, so nothing ticks it
            // after the scene is cleared.
            if (walkController != null) {
                walkController.dispose();
                walkController = null;
            }
        }

        private void RecycleCharactor(List<GameObject> list, bool isMonster) {
            // A null or empty list is skipped; each entry goes through the single-object overload.
            if (list != null && list.Count > 0) {
                foreach (var go in list) {
                    RecycleCharactor(go, isMonster);
                }
            }
        }

        /// <summary>
        /// 回收角色，归还角色数据池
        /// </summary>
        /// <param name="go">角色对象</param>
        /// <param name="isMonster">true:回收monster,false:回收hero</param>
        private void RecycleCharactor(GameObject go, bool isMonster) {
            // The name must parse as an Int64 id. Otherwise the error is logged and the object is
            // not pooled. With a parsed id, the info is looked up in the monster or hero table and
            // the model is returned under its modelId, and only then is the info removed from the
            // scene model.
            if (go == null) {
                return;
            }
            long id = 0;
            try {
                id = System.Convert.ToInt64(go.name);
            } catch (Exception e) {
                DebugUtil.LogError(e.Message + "   " + go.name);
                return;
            }
            var baseHero = isMonster ? sceneModel.GetMonsterInfo(id) : (BaseHeroInfo)sceneModel.GetHeroInfo(id);

            if (go != null && baseHero != null) {
                manager.resourceManager.ReturnCharactor(baseHero.modelId, go);
                if (isMonster) {
                    sceneModel.RemoveMonsterInfo(baseHero.id);
                } else {
                    sceneModel.RemovePlayerInfo(baseHero.id);
                }
            }
        }
        #endregion
    }
}
