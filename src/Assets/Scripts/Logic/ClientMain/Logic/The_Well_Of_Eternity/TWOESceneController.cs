/*
 * Runs the field phase of a dungeon scene between battles. It keeps a player team and an enemy
 * team of character controllers, each with a leader. On each tick, followers move to slots behind
 * their leader, and the scene enters battle once the enemy leader comes close to the player
 * leader. OnBattleStateChange stops the tick while a battle runs. After a win it recycles the
 * enemies, picks a living leader and walks the team back to the start point. Characters are linked
 * to scene-model records by the numeric id held in their GameObject name.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using Interface.Base;
using Utils;
using pb;
using Battle;

public class TWOESceneController : IDisposable, IController, IModelInjection, IManagerInjection, ITick
{

	private Manager manager;
	private TheWellOfEtemityModel model;
    private SceneModel sceneModel;
	//动态数据model
	private HeroModel heroModel;
	private TeamModel teamModel;
	private BattleModel battleModel;
	private InstanceModel instanceModel;

	private List<CharacterCtrl> playerCtrlList = new List<CharacterCtrl>();
	private List<CharacterCtrl> enemiesCtrlList = new List<CharacterCtrl>();

	private Transform monsterPoint;
	private Transform startPoint;
	private GameObject config;

	private List<HeroInfo> heroInfo;

	private CharacterCtrl playerLeader;
	private CharacterCtrl enemyLeaderCtrl;

	/// <summary>
	/// Follow slots in the leader's local space, indexed by a member's position in its list. Slot 0
	/// is the leader's own spot. A list with more than five members would index past this array in
	/// UpdateTeam.
	/// </summary>
	readonly private Vector3[] followOffset = new Vector3[]
		{
			new Vector3(0f, 0f, 0f),
			new Vector3(1f, 0f, -1.5f),
			new Vector3(-1f, 0f, -1.5f),
			new Vector3(-1.5f, 0f, -3f),
			new Vector3(1.5f, 0f, -3f),
		};

	/// <summary>
	/// Throttle counter shared by both teams and across ticks. It decides which member updates also
	/// issue a follow move.
	/// </summary>
	private int _fps_counter = 0;

	private bool _monsterReady = false;
	private bool _playerReady = false;
	private bool _monsterSpawned = false;
	#region 基础接口



    public void InjectModel(IModel modelI)
    {
        model = modelI as TheWellOfEtemityModel;
    }

    /// <summary>
    /// Positions must follow the order returned by OtherModelId: scene, hero, team, battle,
    /// instance.
    /// </summary>
    public void InjectOtherModels(List<IModel> modelsI)
    {
        sceneModel = modelsI[0] as SceneModel;
		heroModel = modelsI[1] as HeroModel;
		teamModel = modelsI[2] as TeamModel;
		battleModel = modelsI[3] as BattleModel;
		instanceModel = modelsI[4] as InstanceModel;
    }

    public int ModelId
    {
        get
        {
			return (int)EnumModel.Id.the_well_of_etemity;
        }
    }

	public int[] OtherModelId
	{
		get
		{
			return new int[]
			{
                (int)EnumModel.Id.scene,
				(int)EnumModel.Id.hero,
				(int)EnumModel.Id.team,
				(int)EnumModel.Id.battle,
				(int)EnumModel.Id.instance,
			};
		}
	}

	public void Dispose()
	{
		DelListeners();
	}

	/// <summary>
	/// Init runs here, so the manager is injected last, after the models.
	/// </summary>
	public void InjectManager(IManager managerI)
	{
		manager = managerI as Manager;
		Init();
	}

	#endregion

	private void Init()
	{
		AddListeners();
	}

	private void AddListeners()
	{
	}
	private void DelListeners()
	{
	}

	private void OnSceneStateChange(IEvent obj)
	{
	}

	private void AddSceneListeners()
	{
		sceneModel.AddEventListener("eventSceneReadyChange", OnSceneReady);
	}

	private void DelSceneListeners()
	{
        sceneModel.RemoveEventListener("eventSceneReadyChange", OnSceneReady);
	}

    

	private void AddTickListeners()
	{
	}

	private void DelTickListeners()
	{
	}

	public void QuitScene()
	{
		ClearScene();
		sceneModel.sceneId = 45001;
	}


	private void OnBattleStateChange(IEvent obj)
	{
		switch (battleModel.battleState)
		{
		case BattleState.OUT:

			// A lastBattleResult of 1 takes the win path. Any other value only reports 0.
			if (battleModel.lastBattleResult == 1)
			{
				_monsterReady = false;
				_playerReady = false;
				_monsterSpawned = false;
				ReportBattle(1);
			    
				// ChangeLeader must run before MoveTo, because the current leader may be inactive
				// after the fight. Re-adding the tick resumes follow movement.
				ClearEnemy();
                ChangeLeader();
				manager.tickManager.AddTick(this);
                playerLeader.MoveTo(startPoint.position);
                Battle.Singleton<CameraHelper>.inst.DoEndBattle(playerLeader.Character.transform);
			}
            else
            {
                ReportBattle(0);
            }
			break;
		case BattleState.IN:
            // Removing the tick keeps Update from moving characters during the battle.
            manager.tickManager.RemoveTick (this);
			break;
		default:
			break;
		}
	}

    /// <summary>
    /// Leaves everything alone while the leader is active. Otherwise it moves inactive members to
    /// the end and keeps the relative order of both groups. For example, [A dead, B, C dead, D]
    /// becomes [B, D, A, C] and B leads. heroInfo is rebuilt in that order. If every member is
    /// inactive, the first inactive one stays leader.
    /// </summary>
    private void ChangeLeader()
    {
        if (playerLeader.Character.activeInHierarchy)
        {
            return;
        }

        List<CharacterCtrl> deadPartner = new List<CharacterCtrl>();
        heroInfo = new List<HeroInfo>();
		playerCtrlList.RemoveAll((ctrl) =>
            { if (ctrl.Character.activeInHierarchy == false)
                {
                    deadPartner.Add(ctrl); 
                }
                return ctrl.Character.activeInHierarchy == false; 
            });

        playerCtrlList.AddRange(deadPartner);

		foreach (var item in playerCtrlList)
        {
            // The character's GameObject name holds the hero id as a decimal number.
            long id = Convert.ToInt64(item.Character.name);
            heroInfo.Add(sceneModel.GetHeroInfo(id));
		}
        playerLeader = playerCtrlList[0];

		teamModel.myTeam.learder = new TeamMemberInfo(Convert.ToInt64(playerLeader.Character.name), string.Empty, RoleConst.Type.Player);
    }

	private void ClearEnemy()
	{
		foreach (var ctrl in enemiesCtrlList)
		{
			RecycleCharactor(ctrl.Character, true);
		}

		enemiesCtrlList.Clear();
		enemyLeaderCtrl = null;
	}

    private void ReportBattle( int result)
    {


    }

    private void OnSceneReady(IEvent obj)
    {
    }


    /// <summary>
    /// Marks the monster side as ready. A second call before the flags reset logs a warning and
    /// sets the flag again.
    /// </summary>
    private void CallMonster(IEvent obj)
	{
		if (_monsterReady) {
			DebugUtil.LogWarning ("[TWOE]Call Monster something err!");
		}
	    _monsterReady = true;
	}

	#region

	private void InitScene()
	{
	}

	private void SpawnPlayer()
	{
	}





	/// <summary>
	/// Adds an effect with projection enabled to the object's CharacterContainer, which the object
	/// must have.
	/// </summary>
	private void AttachShadow(GameObject gameObject, int effectId)
	{

		CharacterContainer cc = gameObject.GetComponent<CharacterContainer>();
		EffectItem item = new EffectItem();
		item.effectId = effectId;
		item.projection = true;
		cc.Add(item);

	}

	/// <summary>
	/// Returns the SpawnPoint with the lowest numeric name. At least one tagged point must exist,
	/// or index 1 is out of range.
	/// </summary>
	private Transform GetMonsterPoint()
	{
		List<Transform> points = new List<Transform>{ null };
		foreach (var go in GameObject.FindGameObjectsWithTag("SpawnPoint"))
		{
			points.Add(go.transform);
		}

		points.Sort((a, b) =>
            {
                // The null placeholder sorts as MinValue and stays at index 0, so index 1 holds
                // the smallest name. For example, names "3" and "1" sort to [null, 1, 3].
                long la = a != null ? Int32.Parse(a.name) : Int64.MinValue;
				long lb = b != null ? Int32.Parse(b.name) : Int64.MinValue;
				int t = la > lb ? 1 : la == lb ? 0 : -1;
				return t;
            });

		return points[1];
	}

	private void CreatConfigInfo()
	{
		monsterPoint = GetMonsterPoint();

		// Only the first Transport-tagged object named "in" is taken as the start point.
		foreach (var item in GameObject.FindGameObjectsWithTag("Transport").Where(go => go.name == "in"))
		{
			startPoint = item.transform;
			break;
		}

		// The config object is named after the scene id plus "_config" and is hidden once found.
		config = GameObject.Find(sceneModel.sceneId + "_config");
		config.SetActive(false);

		if (startPoint == null)
		{
			DebugUtil.LogWarning("Warning: no startPoint, check map config");
		}
	}

	/// <summary>
	/// Each battle hero gets its dynamic attributes set up and is registered in the scene model.
	/// The first hero becomes the team leader.
	/// </summary>
	private void CreatePlayerTeamInfo()
	{
		heroInfo = heroModel.GetBattleHeroInfoList();

		TeamInfo ti = new TeamInfo();
		for (int i = 0; i < heroInfo.Count; i++)
		{
			heroInfo[i].SetupDynamicAttribute();
			sceneModel.AddPlayerInfo(heroInfo[i]);
			TeamMemberInfo member = new TeamMemberInfo(heroInfo[i].id, string.Empty, RoleConst.Type.Player);
			ti.AddMember(member);
		}

		if (ti.members.Count > 0)
		{
			ti.learder = ti.members[0];
		}
		else
		{
			DebugUtil.LogWarning("Warning: empty hero info");
		}

		teamModel.myTeam = ti;


	}

	private void CreateMonsterTeamInfo()
	{
	}

	private void SpawnMonstersTeam(int wave)
	{
	}

	private void OnSpawnMonstersTeam()
	{
		DebugUtil.Log(string.Format("[TWOE]monster leader move, start {0}, end {1}", enemyLeaderCtrl.Character.transform.position, startPoint.position));
		enemyLeaderCtrl.MoveTo(startPoint.position);
	}

	private MonsterInfo CreateMonster(int groupId, string position, string templateId)
	{
        MonsterTemplate template = manager.templateManager.GetTemplate<MonsterTemplate>(templateId);
		MonsterInfo m = new MonsterInfo();
		// The id joins the digits of group and position. For example, group 12 and position "3"
		// give 123. position must parse as an int.
		m.id = long.Parse(string.Empty + groupId + position);
		m.group = groupId;
		m.position = int.Parse(position);
		m.monsterTemplate = template;

        var battleAtt = new BattleAttribute(template.category);
		battleAtt.AddRawAttribute(template.attribute, true);

		m.battleAttribute = battleAtt;

		return m;
	}


	#endregion

	private void ClearScene()
	{
	}

	private void ClearSceneObjs()
	{
		ClearEnemy();
		ClearPlayer();
	}

	private void ClearPlayer()
	{
		foreach (var ctrl in playerCtrlList)
		{
			RecycleCharactor(ctrl.Character, false);
		}

		playerCtrlList.Clear();
		playerLeader = null;
	}

    	/// <summary>
    	/// Looks up the monster or hero record by the object's numeric name. If a record exists, it
    	/// returns the object to the pool by model id and drops the record. Without a record,
    	/// nothing is returned.
    	/// </summary>
    	private void RecycleCharactor(GameObject go, bool isMonster)
    	{
    
		if (go == null)
    		{
    			return;
    		}
        
            BaseHeroInfo heroInfo = isMonster ? (BaseHeroInfo)sceneModel.GetMonsterInfo(Convert.ToInt64(go.name)) : sceneModel.GetHeroInfo(Convert.ToInt64(go.name));
    
    		if (go != null && heroInfo != null)
    		{
    			manager.resourceManager.ReturnCharactor(heroInfo.modelId, go);

                if (isMonster)
                {
                    sceneModel.RemoveMonsterInfo(heroInfo.id);
                }
                else
                {
                    sceneModel.RemovePlayerInfo(heroInfo.id);
                }
    		}
    
    	}
    
	#region ITick implementation

	/// <summary>
	/// Skips ticks while in battle. On the tick that triggers a battle it returns before any team
	/// moves. The player side counts as ready once the leader stops walking.
	/// </summary>
	public void Update(int count, float deltaTime)
	{

		if (battleModel.battleState == BattleState.IN)
		{
			DebugUtil.LogWarning("[TWOE] update   but battle IN");
			return;
		}

		if (CheckSwitchBattle())
		{
			return;
		}

        UpdateTeam(playerCtrlList,playerLeader,count,deltaTime);
		UpdateTeam(enemiesCtrlList,enemyLeaderCtrl,count,deltaTime);

        if (playerLeader != null && playerLeader.IsWalk == false)
        {
            _playerReady = true;
        }

		CheckSpawnMonster();
	}

	private void CheckSpawnMonster()
	{
	}

	/// <summary>
	/// Each member update increments _fps_counter. Once it passes 29, every non-leader member gets
	/// a new follow target, and the counter resets to 0 when it passes 29 + teamCount. For example,
	/// with 3 members, counts 30 to 33 issue moves and 33 resets. Every member's own Update runs
	/// regardless of the counter.
	/// </summary>
	private void UpdateTeam(List<CharacterCtrl> team,CharacterCtrl leader,int count, float deltaTime)
	{
		int i = 0;
		int teamCount = team.Count;
		foreach (CharacterCtrl cc in team)
		{
			GameObject go = cc.Character;
			GameObject target =leader.Character;
			_fps_counter++;
			if (go != target && _fps_counter > 29)
			{
				if (_fps_counter > 29 + teamCount)
				{
					_fps_counter = 0;
				}

				// The offset is rotated by the leader's facing and kept at the follower's height.
				// For example, a leader at (10,0,5) with no rotation puts slot 1 at (11,0,3.5).
				var dest =  target.transform.rotation * followOffset[i] + target.transform.position;
				dest.y = go.transform.position.y;
				cc.MoveTo(dest);
			}

			cc.Update(count, deltaTime);
			i++;
		}
	}
		
	/// <summary>
	/// Same throttled follow logic as UpdateTeam, fixed to the player list, with a log once the
	/// leader has stopped.
	/// </summary>
	private void UpdatePlayer(int count, float deltaTime)
	{
		int i = 0;
		int teamCount = playerCtrlList.Count;
		foreach (CharacterCtrl cc in playerCtrlList)
		{
			GameObject go = cc.Character;
			GameObject target = playerLeader.Character;
			_fps_counter++;
			if (go != target && _fps_counter > 29)
			{
				if (_fps_counter > 29 + teamCount)
				{
					_fps_counter = 0;
				}
				var dest =  target.transform.rotation * followOffset[i] + target.transform.position;
				dest.y = go.transform.position.y;
				cc.MoveTo(dest);
			}

			cc.Update(count, deltaTime);
			i++;
		}

		if (playerLeader != null && playerLeader.IsWalk == false)
        {
			DebugUtil.Log("Player move ok!");
			_playerReady = true;
		}
	}

	/// <summary>
	/// Same throttled follow logic as UpdateTeam, fixed to the enemy list and its leader.
	/// </summary>
	private void UpdateEnemy(int count, float deltaTime)
	{
		int i = 0;
		int teamCount = enemiesCtrlList.Count;
		foreach (CharacterCtrl cc in enemiesCtrlList)
		{
			GameObject go = cc.Character;
			GameObject target = enemyLeaderCtrl.Character;
			_fps_counter++;
			if (go != target && _fps_counter > 29)
			{
				if (_fps_counter > 29 + teamCount)
				{
					_fps_counter = 0;
				}

				var dest =  target.transform.rotation * followOffset[i] + target.transform.position;
				dest.y = go.transform.position.y;
				cc.MoveTo(dest);
			}

			cc.Update(count, deltaTime);
			i++;
		}
	}
    #endregion

	#region 碰撞战斗

	/// <summary>
	/// Compares squared distances, so it needs no square root.
	/// </summary>
	private bool InBattleRange(Transform t1, Transform t2, float sqrDist)
	{
		return (t1.position - t2.position).sqrMagnitude < sqrDist;
	}

	private Battle.BattleInfo GenerateBattleInfo()
	{
		return null;

	}

	private bool CheckSwitchBattle()
	{
		if (enemyLeaderCtrl == null)
		{
			return false;
		}

		// A squared range of 144 means the two leaders must be closer than 12 units. Enemies are
		// stopped before the battle starts.
		if (InBattleRange(enemyLeaderCtrl.Character.transform, playerLeader.Character.transform, 144f))
		{
			foreach (var ctrl in enemiesCtrlList)
			{
				ctrl.StopMove();
			}
			BattleInfo info = GenerateBattleInfo();
			battleModel.EnterBattle(info);
			return true;

		}

		return false;
	}

	#endregion

}
