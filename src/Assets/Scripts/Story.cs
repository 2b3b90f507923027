/*
 * Runs the scripted story scenes of the current instance. OnInit loads the StoryTemplate map into
 * the model and registers four listeners. "init_scene" picks the story instance for the current
 * instance id. "begin_story" looks up the event for a begin case and passes this controller to it.
 * "update" runs the registered per-frame callbacks and then the event's own update, until the
 * event reports IsEnd. While an event runs it calls back through the public stage methods (actors,
 * talk, effects, hide and show), and most of these advance it with NextStep. Shared state is the
 * model's actor and effect maps, hideActors and updateActions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Base;
using UnityEngine;
using pb;
using Battle;

public class StoryController : BaseListenController, IStoryStage
{
    /// <summary>
    /// Also the event source of this controller, because Dispatcher returns it. It holds the
    /// current instance and event, the completion callback and the spawned actors and effects.
    /// </summary>
    private StoryModel model;
    private InstanceModel instanceModel;
    private InstanceTemplate instanceTemplate;

    private SceneModel sceneModel;
    private TeamModel teamModel;
    private HeroModel heroModel;
    private UserModel userModel;

    private TalkViewModel talkViewModel = null;

    /// <summary>
    /// Per-frame callbacks registered through AddUpdate. They are emptied at every begin_story and
    /// run on each "update" before the event's own Update.
    /// </summary>
    private List<StoryUpdate> updateActions = new List<StoryUpdate>();

    /// <summary>
    /// Objects hidden by Hide, keyed by GameObject name. Show removes single entries and
    /// ShowAllHided restores every entry when an event ends.
    /// </summary>
    private Dictionary<string, GameObject> hideActors = new Dictionary<string, GameObject>();

    public StoryController()
    {
    }

    #region override

    public override void InjectModel(IModel modelI)
    {
        model = modelI as StoryModel;
    }

    public override int ModelId
    {
        get
        {
            return (int)EnumModel.Id.story;
        }
    }

    public override int[] OtherModelId
    {
        get
        {
            return new int[]
            {
                (int)EnumModel.Id.instance,
                (int)EnumModel.Id.scene,
                (int)EnumModel.Id.team,
                (int)EnumModel.Id.hero,
                (int)EnumModel.Id.user,
                (int)EnumModel.Id.talkview,
            };
        }
    }

    /// <summary>
    /// The indexes follow the order of OtherModelId, so the two must change together, or the "as"
    /// casts yield null.
    /// </summary>
    public override void InjectOtherModels(List<IModel> modelsI)
    {
        instanceModel = modelsI[0] as InstanceModel;
        sceneModel = modelsI[1] as SceneModel;
        teamModel = modelsI[2] as TeamModel;
        heroModel = modelsI[3] as HeroModel;
        userModel = modelsI[4] as UserModel;
        talkViewModel = modelsI[5] as TalkViewModel;
    }

    public override EventDispatcher Dispatcher
    {
        get
        {
            return model;
        }
    }

    private void AddListeners()
    {
        this.AddListener("init_scene", OnInitScene);
        this.AddListener("begin_story", OnBeginStory);
        this.AddListener("update", OnUpdate);
        this.AddListener("clear_scene", ClearScene);
    }

    #endregion

    /// <summary>
    /// Does nothing while the story model is closed. Otherwise it resolves the instance template
    /// from currentInstanceId and selects the story instance mapped to its instance_id, or null
    /// when there is none.
    /// </summary>
    private void OnInitScene(IEvent obj)
    {
        if (!model.isOpen)
        {
            return;
        }

        // A leftover instance is only reported; the code below overwrites it.
        if (model.curStoryIns != null)
        {
            DebugUtil.LogWarning("model.curStoryIns not clear");
        }

        instanceTemplate = manager.templateManager.GetTemplate<InstanceTemplate>(instanceModel.currentInstanceId.ToString());
        StoryInstance storyInstance;
        model.curStoryIns = model.storyInstanceMap.TryGetValue(instanceTemplate.instance_id, out storyInstance) ? storyInstance : null;
    }

    /// <summary>
    /// The callback is run at once when there is no story instance or no event for beginCase.
    /// Otherwise it is stored and run once from EndStoryEvent.
    /// </summary>
    private void OnBeginStory(IEvent obj)
    {
        StoryBeginInfo storyBeginInfo = obj.eventData as StoryBeginInfo;
        int e = storyBeginInfo.beginCase;
        Action callBack = storyBeginInfo.callBack;

        if (model.curStoryIns == null)
        {
            if (callBack != null)
            {
                callBack();
            }

            return;
        }

        StoryEvent storyEvent = null;
        if (!model.curStoryIns.TryGetStoryEvent(e, out storyEvent))
        {
            if (callBack != null)
            {
                callBack();
            }

            return;
        }

        // The model is updated before Init so that any stage call made during Init, such as
        // NextStep, sees the new event.
        model.isStorying = true;
        model.storyEvent = storyEvent;
        model.storyEventCallBack = callBack;
        updateActions.Clear();

        storyEvent.Init(this);
    }

    /// <summary>
    /// Per-tick driver. A missing event still goes through EndStoryEvent, so a pending callback is
    /// not lost.
    /// </summary>
    private void OnUpdate(IEvent obj)
    {
        StoryModel.UpdateInfo updateInfo = obj.eventData as StoryModel.UpdateInfo;
        if (model.storyEvent == null)
        {
            DebugUtil.LogWarning("Story Unexception : Update but storyEvent is null!");
            EndStoryEvent();
            return;
        }

        // The end check comes before the updates, so an event that has finished gets no further
        // ticks; its end is handled on the next tick.
        if (model.storyEvent.IsEnd) //当前cut 剧场 结束
        {
            EndStoryEvent();
            return;
        }

        // A callback must not call AddUpdate here, because changing the list during foreach
        // throws.
        foreach (StoryUpdate su in updateActions)
        {
            su(updateInfo.count, updateInfo.deltaTime);
        }

        model.storyEvent.Update(updateInfo.count, updateInfo.deltaTime);
    }

    /// <summary>
    /// Hands every spawned actor and effect back to the resource manager with its dictionary key,
    /// empties both maps, drops the story instance and clears the storying flag.
    /// </summary>
    private void ClearScene(IEvent obj)
    {
        foreach (KeyValuePair<int, GameObject> kv in model.storyActors)
        {
            manager.resourceManager.ReturnCharactor(kv.Key, kv.Value);
        }

        model.storyActors.Clear();

        foreach (KeyValuePair<int, GameObject> kv in model.storyEffects)
        {
            manager.resourceManager.ReturnEffect(kv.Key, kv.Value);
        }

        model.storyEffects.Clear();

        model.curStoryIns = null;
        model.isStorying = false;
    }

    #region IStoryStage implementation

    /// <summary>
    /// Restores hidden actors and clears the event state, then runs the stored callback once and
    /// forgets it.
    /// </summary>
    public void EndStoryEvent()
    {
        ShowAllHided();

        model.isStorying = false;
        model.storyEvent = null;

        if (model.storyEventCallBack != null)
        {
            model.storyEventCallBack();
            model.storyEventCallBack = null;
        }
    }

    /// <summary>
    /// Reactivates each hidden object together with its CharacterContainer component, so it is
    /// drawn and enabled again.
    /// </summary>
    private void ShowAllHided()
    {
        foreach (KeyValuePair<string, GameObject> kv in hideActors)
        {
            kv.Value.SetActive(true);
            kv.Value.GetComponent<CharacterContainer>().enabled = true;
        }

        hideActors.Clear();
    }

    /// <summary>
    /// OnInit calls this before AddListeners, so the template data exists before any event arrives.
    /// </summary>
    private void InitStoryInfo()
    {
        //加载剧场表
        var m = manager.templateManager.GetTemplateMap<StoryTemplate>();
        model.InitData(m);
    }

    #endregion

    #region Controller 3 ...

    public override void OnInit()
    {
        InitStoryInfo();
        AddListeners();
    }

    #endregion

    /// <summary>
    /// Puts the team name in place of "PLAYER" in both the name and the message before opening the
    /// view.
    /// </summary>
    public void Talk(int modelId, bool isLeft, string msg, string talkName, float talkTime, Action action)
    {
        talkName = RevertMsg(talkName);
        msg = RevertMsg(msg);

        OpenTalkView(modelId, isLeft, msg, talkName, talkTime, action);
    }

    public void OpenTalkView(int modelId, bool isLeft, string msg, string talkName, float talkTime, Action action)
    {
        talkViewModel.DispatchEvent(new CustomEvent("show_talk_view", new TalkViewModel.TalkViewInfo()
        {
            modelId = modelId,
            isLeft = isLeft,
            msg = msg,
            talkTime = talkTime,
            action = action,
            talkName = talkName,
        }));
    }

    /// <summary>
    /// Returns the scene name of an actor. Side 0 gives the uKey, which CreateNewActor also uses as
    /// the object name. Side 1 gives the id of the battle hero at position info1. Side 2 gives the
    /// id of member info2 of team info1. For example, side 2 with info1 3 and info2 1 names the
    /// second member of team 3.
    /// </summary>
    public string GetActorName(StoryActorInfo actorInfo)
    {
        if (actorInfo == null)
            return null;

        switch (actorInfo.side)
        {
            case 0:
                {
                    GameObject go = null;
                    model.storyActors.TryGetValue(actorInfo.GetUKey(), out go);
                    return actorInfo.GetUKey().ToString();
                }
            case 1:
                {
                    List<HeroInfo> list = heroModel.GetBattleHeroInfoList();
                    // A position past the end of the hero list gives null.
                    if (list.Count <= actorInfo.info1)
                    {
                        return null;
                    }
                    return list[actorInfo.info1].id.ToString();
                }
            case 2:
                {
                    int team_id = actorInfo.info1;
                    int index = actorInfo.info2;
                    TeamInfo teamInfo = teamModel.GetTeamById(team_id);
                    if (teamInfo == null)
                    {
                        return null;
                    }

                    if (index < 0 || teamInfo.members.Count <= index)
                    {
                        return null;
                    }
                    var id = teamInfo.members[index].id;
                    return id.ToString();
                }
        }

        return null;
    }

    /// <summary>
    /// Uses the same lookup as GetActorName but returns the object. Sides 1 and 2 go through
    /// GameObject.Find, which only finds active objects, so actors hidden by Hide are not found
    /// here.
    /// </summary>
    public GameObject GetActorGameObject(StoryActorInfo actorInfo)
    {
        if (actorInfo == null)
            return null;

        switch (actorInfo.side)
        {
            case 0:
                {
                    GameObject go = null;
                    model.storyActors.TryGetValue(actorInfo.GetUKey(), out go);
                    return go;
                }
            case 1:
                {
                    List<HeroInfo> list = heroModel.GetBattleHeroInfoList();
                    if (list.Count <= actorInfo.info1)
                    {
                        return null;
                    }
                    return GameObject.Find(list[actorInfo.info1].id.ToString());
                }
            case 2:
                {
                    int team_id = actorInfo.info1;
                    int index = actorInfo.info2;
                    TeamInfo teamInfo = teamModel.GetTeamById(team_id);
                    if (teamInfo == null)
                    {
                        return null;
                    }

                    if (index < 0 || teamInfo.members.Count <= index)
                    {
                        return null;
                    }
                    var id = teamInfo.members[index].id;
                    return GameObject.Find(id.ToString());
                }
        }

        return null;
    }

    /// <summary>
    /// Returns null for an unknown team. An entry is null when no active object carries that
    /// member's id, and Hide skips those entries.
    /// </summary>
    public GameObject[] GetMonsters(int group)
    {
        TeamInfo info = teamModel.GetTeamById(group);
        if (info == null)
        {
            return null;
        }

        return info.members.Select(member => GameObject.Find(member.id.ToString())).ToArray();
    }

    /// <summary>
    /// Show uses names instead of objects because hidden monsters are inactive and GameObject.Find
    /// cannot see them.
    /// </summary>
    public string[] GetMonsterIds(int group)
    {
        TeamInfo info = teamModel.GetTeamById(group);
        if (info == null)
        {
            return null;
        }

        return info.members.Select(member => member.id.ToString()).ToArray();
    }

    /// <summary>
    /// Has no effect once the event is gone, so asynchronous callbacks that arrive after the end
    /// are ignored.
    /// </summary>
    public void NextStep()
    {
        if (model.storyEvent != null)
        {
            model.storyEvent.PlayNext();
        }
    }

    /// <summary>
    /// Only side 0 actors are spawned. The character info1 loads asynchronously, and the callback
    /// places it, turns it angle degrees about Y and names it with the uKey. NextStep runs only
    /// after loading, so the story waits for the actor.
    /// </summary>
    public void CreateNewActor(StoryActorInfo actorInfo, Vector3 createPos, float angle)
    {
        if (actorInfo.side != 0)
        {
            DebugUtil.Log("Can not Create type != 0 actor!");
            return;
        }

        manager.resourceManager.GetCharactor(actorInfo.info1, go =>
            {
                int uKey = actorInfo.GetUKey();
                go.transform.position = createPos;
                go.transform.rotation = Quaternion.Euler(0, angle, 0);
                go.name = uKey.ToString();

                // Dictionary.Add throws on an existing key, so the older object is returned to the
                // pool and removed first.
                if (model.storyActors.ContainsKey(uKey))
                {
                    DebugUtil.LogError("[ Story ]Create Duplicate Actor" + uKey);
                    manager.resourceManager.ReturnCharactor(actorInfo.info1, model.storyActors[uKey]);
                    model.storyActors.Remove(uKey);
                }

                model.storyActors.Add(uKey, go);
                go.SetActive(true);
                NextStep();
            });
    }

    /// <summary>
    /// Other sides and unknown keys are ignored.
    /// </summary>
    public void DestroyActor(StoryActorInfo actorInfo)
    {
        if (actorInfo.side != 0)
        {
            return;
        }

        GameObject go;
        int uKey = actorInfo.GetUKey();
        if (model.storyActors.TryGetValue(uKey, out go))
        {
            model.storyActors.Remove(uKey);
            manager.resourceManager.ReturnCharactor(actorInfo.info1, go);
        }
    }

    /// <summary>
    /// Picks the portrait model id by side. Side 0 uses info1, side 1 uses the modelId of the first
    /// battle hero, and side 2 parses the monster template's pic as an int. Every branch passes
    /// NextStep as the callback, so the story continues when the dialogue closes. The branches that
    /// return early log a warning and do not call NextStep.
    /// </summary>
    public void Talk(StoryActorInfo actorInfo, bool isLeft, string talkMsg, string talkName, float talkTime)
    {
        if (actorInfo == null)
        {
            DebugUtil.LogWarning("Actor NULL: " + talkMsg);
            return;
        }

        switch (actorInfo.side)
        {
            case 0:
                Talk(actorInfo.info1, isLeft, talkMsg, talkName, talkTime, () =>
                     {
                        NextStep();
                    });
                break;
            case 1:
                List<HeroInfo> list = heroModel.GetBattleHeroInfoList();
                Talk(list[0].modelId, isLeft, talkMsg, talkName, talkTime, () => 
                    {
                        NextStep();
                     });
                break;
            case 2:
                int team_id = actorInfo.info1;
                int index = actorInfo.info2;
                TeamInfo teamInfo = teamModel.GetTeamById(team_id);
                if (teamInfo == null)
                {
                    DebugUtil.LogWarning("[Story] Can not find team!" + team_id + "   " + index);
                    return;
                }

                if (index < 0 || teamInfo.members.Count <= index)
                {
                    DebugUtil.LogWarning("[Story] Can not find member" + team_id + "  " + index);
                    return;
                }

                var id = teamInfo.members[index].id;
                MonsterInfo monsterInfo = sceneModel.GetMonsterInfo(id);
                Talk(int.Parse(monsterInfo.monsterTemplate.pic), isLeft, talkMsg, talkName, talkTime, () => 
                    {
                        NextStep();
                    });
                break;
            default:
                DebugUtil.LogError("[Story] WTF");
                break;
        }
    }

    /// <summary>
    /// Registered callbacks stay until the next begin_story clears the list.
    /// </summary>
    public void AddUpdate(StoryUpdate action)
    {
        updateActions.Add(action);
    }

    /// <summary>
    /// Replaces every occurrence. For example, "PLAYER, go!" with the team name "Red" becomes "Red,
    /// go!".
    /// </summary>
    public string RevertMsg(string msg)
    {
        string result = msg.Replace("PLAYER", userModel.myUserInfo.teamName);

        return result;
    }

    /// <summary>
    /// Plays an effect at a world position. Without an id, it is returned after time milliseconds
    /// (1500 becomes 1.5 s). With an id, it stays under that id with its name set to effectId, so
    /// that DestroyEffect can read the id back.
    /// </summary>
    public void PlayEffectP(int effectId, Vector3 effectPos, int time, int? id)
    {
        manager.resourceManager.GetEffect(effectId, effect =>
        {
            effect.SetActive(true);
            effect.transform.position = effectPos;
            effect.GetComponent<EffectPlayInfo>().Play();

            if (!id.HasValue)
            {
                TimerUtils.ins.AddTask(time / 1000f, () => { manager.resourceManager.ReturnEffect(effectId, effect); });
            }
            else
            {
                effect.name = effectId.ToString();
                model.storyEffects[id.Value] = effect;
            }
        });
    }

    /// <summary>
    /// Like PlayEffectP, but the effect is parented to an actor at a local offset. The target is
    /// looked up once loading completes, and if it cannot be found the effect goes straight back to
    /// the pool.
    /// </summary>
    public void PlayEffectT(int effectId, StoryActorInfo actorInfo, Vector3 offset, int time, int? id)
    {
        manager.resourceManager.GetEffect(effectId, effect =>
            {
                GameObject target = GetActorGameObject(actorInfo);
                if (target == null)
                {
                    manager.resourceManager.ReturnEffect(effectId, effect);
                    return;
                }
                effect.transform.parent = target.transform;
                effect.transform.localPosition = offset;
                effect.SetActive(true);
                effect.GetComponent<EffectPlayInfo>().Play();

                if (!id.HasValue)
                {
                    TimerUtils.ins.AddTask(time / 1000f, () => { manager.resourceManager.ReturnEffect(effectId, effect); });
                }
                else
                {
                    effect.name = effectId.ToString();
                    model.storyEffects[id.Value] = effect;
                }
            });
    }

    /// <summary>
    /// Reads the effect id back from the object name. If parsing fails, the entry stays in the map
    /// and an error is logged.
    /// </summary>
    public void DestroyEffect(int id)
    {
        GameObject go;
        if (!model.storyEffects.TryGetValue(id, out go))
        {
            return;
        }

        try
        {
            int effectId = int.Parse(go.name);
            model.storyEffects.Remove(id);
            manager.resourceManager.ReturnEffect(effectId, go);
        }
        catch (Exception)
        {
            DebugUtil.LogError("[Story] Destroy Effect Failed: " + id + " now effect cache count : " + model.storyEffects.Count);
        }
    }

    /// <summary>
    /// For type 2, index is a team id and every member found is hidden. For type 1, index is a
    /// battle hero position. A hidden object is deactivated and its CharacterContainer is disabled.
    /// A monster that is already hidden is logged; a player who is already hidden is skipped
    /// silently.
    /// </summary>
    public void Hide(int type, int index)
    {
        switch (type)
        {
            case 2: //monster
                GameObject[] monsters = GetMonsters(index);
                if (monsters == null)
                {
                    break;
                }
                foreach (GameObject monster in monsters)
                {
                    if (monster == null)
                    {
                        continue;
                    }
                    if (!hideActors.ContainsKey(monster.name))
                    {
                        hideActors.Add(monster.name, monster);
                        monster.SetActive(false);
                        monster.GetComponent<CharacterContainer>().enabled = false;
                    }
                    else
                    {
                        DebugUtil.LogError(String.Format("已经被加入: type({0}), index({1})", type, index));
                    }
                }
                break;
            case 1: //player
                GameObject player = GetActorGameObject(new StoryActorInfo() { side = type, info1 = index });
                if (player == null)
                {
                    return;
                }
                if (!hideActors.ContainsKey(player.name))
                {
                    hideActors.Add(player.name, player);
                    player.SetActive(false);
                    player.GetComponent<CharacterContainer>().enabled = false;
                }
                break;
            default:
                DebugUtil.LogError("Hide Wrong type : " + type);
                break;
        }
    }

    /// <summary>
    /// Undoes Hide by name, because hidden objects are inactive and cannot be found by
    /// GameObject.Find.
    /// </summary>
    public void Show(int type, int index)
    {
        switch (type)
        {
            case 2: //monster
                string[] monsters = GetMonsterIds(index);
                if (monsters == null)
                {
                    break;
                }
                foreach (var monster in monsters)
                {
                    GameObject go;
                    if (hideActors.TryGetValue(monster, out go))
                    {
                        hideActors.Remove(monster);
                        go.SetActive(true);
                        go.GetComponent<CharacterContainer>().enabled = true;
                    }
                }
                break;
            case 1: //player
                GameObject player;
                string playerId = GetActorName(new StoryActorInfo() { side = type, info1 = index });
                if (playerId == null)
                {
                    return;
                }

                if (hideActors.TryGetValue(playerId, out player))
                {
                    hideActors.Remove(player.name);
                    player.SetActive(true);
                    player.GetComponent<CharacterContainer>().enabled = true;
                }
                break;
            default:
                DebugUtil.LogError("Hide Wrong type : " + type);
                break;
        }
    }
}
