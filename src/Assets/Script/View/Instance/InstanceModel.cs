/*
 * Keeps the player's instance progress and per-instance records, answers queries by combining
 * those records with InstanceTemplate data from the template manager, and passes instance UI and
 * battle state to listeners as named events. Records live in instanceInfoMap, keyed by instance
 * id, while the progress and chapter values only move upward. Template-based queries need
 * templateManager assigned first, and it can be assigned only once. The Open methods store the
 * chosen panel and its parameters before dispatching OPEN_VIEW, so a listener can read openPanel
 * and the matching getters during that event. currentInstanceId, monsterWave and instanceResult
 * dispatch their own events on every assignment.
 */
using System;
using System.Collections.Generic;
using pb;
using Interface.Base;

public class InstanceModel : EventDispatcher, IModel
{
    public int Id { get { return (int)EnumModel.Id.instance; } }
    private TemplateManager _templateManager;
    public TemplateManager templateManager
    {
        // Write-once: the first non-null value stays and later assignments are ignored. There is
        // no getter, and every template lookup below dereferences the stored field.
        set
        {
            if (_templateManager == null)
                _templateManager = value;
        }
    }
    /// <summary>
    /// Per-instance records keyed by instanceId, filled only through AddInstanceInfo.
    /// </summary>
    private Dictionary<int, InstanceInfo> instanceInfoMap;

    /// <summary>
    /// Declared with new, so it hides a static member of the same name inherited from
    /// EventDispatcher.
    /// </summary>
    public new static string UPDATE_INSTANCE_DROP = "UPDATE_INSTANCE_DROP";

    #region 属性和方法

    public const string NORMAL_PROGRESS_UPDATE = "normalProgressUpdate";
    public const string ALITIST_PROGRESS_UPDATE = "alitistProgressUpdate";
    public const string NORMAL_CHAPTER_UPDATE = "normalChapterUpdate";
    public const string ALITIST_CHAPTER_UPDATE = "alitistChapterUpdate";
    //通关新关卡
    public const string PASS_NEW_INSTANCE = "passNewInstance";

    public const string EVENT_ALITIST_OPEN = "alitistOpen";
    public const string EVENT_BATTLE_MSG = "eventBattleMsg";
    public const string EVENT_CLEAR_SCENE_INSTANCE = "eventClearSceneInstance";
    public const string EVENT_CLEAR_SCENE_CASTLE = "eventClearSceneCastle";
    public const string EVENT_SWAP = "event_swap";
    public const string EVENT_ENTER_INSTANCE = "eventEnterInstance";
    public const string EVENT_REQUIRE_ENTER_INSTANCE = "eventRequireEnterInstance";
    public const string UPDATE_DROP_AWARDS = "updateDropAward";
    public const string EVENT_CURRENT_INSTANCE_CHANGE = "eventCurrentInstanceChange";

    //副本更新怪物波数
    public const string EVENT_UPDATE_MONSTER_WAVE = "EVENT_UPDATE_MONSTER_WAVE";
    public const string EVENT_RESTART_INSTANCE = "eventRestartInstance";

    public const string OPEN_VIEW = "openView";
    public const string CLOSE_VIEW = "closeView";
    public const string OPEN_HERO_TROOP_PANEL = "openHeroTroopPanel";

    //副本结果
    public const string EVENT_INSTANCE_RESULT = "eventInstanceResult";

    public InstanceModel()
    {
        instanceInfoMap = new Dictionary<int, InstanceInfo>();
        mResultPackage = new List<pb.instance_battle>();

        sceneReadyCallBacks = new List<Action>();
    }

    #region 进度 章节

    private int _normalProgressId;
    public int normalProgressId
    {
        get { return _normalProgressId; }
        set { _normalProgressId = value; }
    }

    private int _normalProgress;
    /// <summary>
    /// Only increases: a smaller or equal value is ignored, e.g. at 5, setting 3 keeps 5 and
    /// setting 7 stores 7. Unlike the chapter setters it dispatches no event.
    /// </summary>
    public int normalProgress
    {
        set
        {
            if (value > _normalProgress)
            {
                _normalProgress = value;
            }
        }
        get
        {
            return _normalProgress;
        }
    }

    private int _alitistProgressId;
    public int alitistProgressId
    {
        get { return _alitistProgressId; }
        set { _alitistProgressId = value; }
    }

    private int _alitistProgress;
    /// <summary>
    /// Same only-increase rule as normalProgress, used for type 1 instances, also without an event.
    /// </summary>
    public int alitistProgress
    {
        set
        {
            if (value > _alitistProgress)
            {
                _alitistProgress = value;
            }
        }
        get
        {
            return _alitistProgress;
        }
    }

    /// <summary>
    /// Type 0 selects the normal id; every other type, not only 1, falls through to the alitist id.
    /// </summary>
    public int GetProgressId(int type)
    {
        if (type == 0)
            return normalProgressId;
        else
            return alitistProgressId;
    }

    private int _normalChapter;
    /// <summary>
    /// Only a larger value is stored, and NORMAL_CHAPTER_UPDATE fires only then, so repeated or
    /// lower assignments raise nothing.
    /// </summary>
    public int normalChapter
    {
        get { return _normalChapter; }
        set
        {
            if (value > _normalChapter)
            {
                _normalChapter = value;
                DispatchEvent(new CustomEvent(NORMAL_CHAPTER_UPDATE));
            }
        }
    }

    private int _alitistChapter;
    /// <summary>
    /// Same rule as normalChapter, raising ALITIST_CHAPTER_UPDATE.
    /// </summary>
    public int alitistChapter
    {
        get { return _alitistChapter; }
        set
        {
            if (value > _alitistChapter)
            {
                _alitistChapter = value;
                DispatchEvent(new CustomEvent(ALITIST_CHAPTER_UPDATE));
            }
        }
    }

    #endregion

    #region 副本信息

    //保存副本信息列表
    public void AddInstanceInfo(InstanceInfo ii)
    {
        // A duplicate id is dropped rather than replaced, so the first InstanceInfo stored for an
        // id stays.
        if (!instanceInfoMap.ContainsKey(ii.instanceId))
        {
            instanceInfoMap.Add(ii.instanceId, ii);
        }
    }

    //取得副本剩余挑战次数，-1为不可挑战副本，int.MaxValue为无限副本
    public int GetInstanceLeftChallengeTimes(int instanceId)
    {
        // Checks run in order: a missing template, or a required process above the current
        // progress of its type, gives -1; challenge_times 0 gives int.MaxValue; otherwise the
        // count comes from the stored record, or -1 if none exists. Types other than 0 and 1 skip
        // the progress check. E.g. process 4 with normalProgress 3 gives -1; a limit of 5 with 2
        // used gives 3.
        InstanceTemplate instanceTemplate = GetInstanceTemplate(instanceId);
        if (instanceTemplate == null || (instanceTemplate.instance_type == 0 && instanceTemplate.process > normalProgress)
            || (instanceTemplate.instance_type == 1 && instanceTemplate.process > alitistProgress))
            return -1;
        if (instanceTemplate.challenge_times == 0)
            return int.MaxValue;
        InstanceInfo info = GetInstanceInfo(instanceId);
        if (info != null)
        {
            // The limit comes from the record's own template, not from the template looked up
            // above.
            return info.instanceTemplate.challenge_times - info.challengeTimes;
        }
        return -1;
    }

    //取得副本信息
    public InstanceInfo GetInstanceInfo(int instanceId)
    {
        if (instanceInfoMap.ContainsKey(instanceId))
        {
            return instanceInfoMap[instanceId];
        }
        return null;
    }

    public InstanceInfo GetInstanceInfo(int type, int progress)
    {
        // Linear scan that returns the first record whose template matches both type and process.
        // Dictionary enumeration order is not defined, so with several matches the one returned is
        // not fixed.
        foreach (InstanceInfo info in instanceInfoMap.Values)
        {
            if (info.instanceTemplate.instance_type == type && info.instanceTemplate.process == progress)
            {
                return info;
            }
        }
        return null;
    }

    //检查副本是否通过
    public bool CheckPass(int instanceId)
    {
        // False both when no record exists and when the record is not passed.
        if (instanceInfoMap.ContainsKey(instanceId) && instanceInfoMap[instanceId].isPassed)
        {
            return true;
        }
        return false;
    }

    public bool CheckPass(int type, int progress)
    {
        // Same as CheckPass by id, but the record is found through type and progress, with that
        // lookup's first-match rule.
        InstanceInfo info = GetInstanceInfo(type, progress);
        if (info != null)
            return info.isPassed;
        return false;
    }

    //取得已通过副本信息列表
    public BetterList<InstanceInfo> GetPassedInstanceInfo(int chapter, int type)
    {
        // Filters the stored records by chapter (the template field charter) and by type, and
        // keeps only passed ones.
        BetterList<InstanceInfo> result = new BetterList<InstanceInfo>();
        foreach (KeyValuePair<int, InstanceInfo> kvp in instanceInfoMap)
        {
            if (kvp.Value.instanceTemplate.charter == chapter && kvp.Value.instanceTemplate.instance_type == type && kvp.Value.isPassed)
            {
                result.Add(kvp.Value);
            }
        }
        return result;
    }

    public BetterList<InstanceInfo> GetOpenedInstanceInfo(int chapter, int type)
    {
        // Same chapter and type filter as GetPassedInstanceInfo but without the isPassed test, so
        // every stored record of that chapter and type is returned.
        BetterList<InstanceInfo> result = new BetterList<InstanceInfo>();
        foreach (KeyValuePair<int, InstanceInfo> kvp in instanceInfoMap)
        {
            if (kvp.Value.instanceTemplate.charter == chapter && kvp.Value.instanceTemplate.instance_type == type)
            {
                result.Add(kvp.Value);
            }
        }
        return result;
    }

    #endregion

    public BetterList<InstanceTemplate> GetInstanceTemplateList(int chapter, int type)
    {
        BetterList<InstanceTemplate> result = new BetterList<InstanceTemplate>();
        // Reads all templates, not the stored records, so instances without an InstanceInfo are
        // included. Result order follows the template map's enumeration.
        Dictionary<string, object> templateMap = _templateManager.GetTemplateMap<InstanceTemplate>();
        foreach (KeyValuePair<string, object> kvp in templateMap)
        {
            InstanceTemplate instanceTemplate = (InstanceTemplate)kvp.Value;
            if (instanceTemplate.charter == chapter && instanceTemplate.instance_type == type)
                result.Add(instanceTemplate);
        }
        return result;
    }

    public int GetInstanceBackground(int chapter, int type)
    {
        Dictionary<string, object> templateMap = _templateManager.GetTemplateMap<InstanceTemplate>();
        foreach (KeyValuePair<string, object> kvp in templateMap)
        {
            InstanceTemplate instanceTemplate = (InstanceTemplate)kvp.Value;
            if (instanceTemplate.charter == chapter && instanceTemplate.instance_type == type)
                return int.Parse(instanceTemplate.background);
        }
        return 0;
    }

    public InstanceTemplate GetInstanceTemplate(int id)
    {
        // Templates are keyed by the id as text, e.g. 1001 becomes "1001".
        return _templateManager.GetTemplate<InstanceTemplate>(id + string.Empty);
    }

    public InstanceTemplate GetInstanceTemplate(int type, int progress)
    {
        // Returns the first template with the given type and process, or null. Unlike
        // GetInstanceInfo(type, progress), it needs no stored record.
        Dictionary<string, object> templateMap = _templateManager.GetTemplateMap<InstanceTemplate>();
        foreach (KeyValuePair<string, object> kvp in templateMap)
        {
            InstanceTemplate instanceTemplate = (InstanceTemplate)kvp.Value;
            if (instanceTemplate.instance_type == type && instanceTemplate.process == progress)
                return instanceTemplate;
        }
        return null;
    }

    public List<int> GetDropInstanceIds(int itemId)
    {
        List<int> result = new List<int>();
        Dictionary<string, object> templateMap = _templateManager.GetTemplateMap<InstanceTemplate>();
        foreach (InstanceTemplate template in templateMap.Values)
        {
            // Compares against the item id in text form. Each template whose show_drop_list
            // contains it adds its instance_id, in template map order.
            if (template.show_drop_list.Contains(itemId + string.Empty))
            {
                result.Add(template.instance_id);
            }
        }
        return result;
    }

    /// <summary>
    /// Ascending comparer by instance_id: a negative result puts x first, e.g. x 1001 and y 1002
    /// gives -1.
    /// </summary>
    private int OnSortInstanceTemplates(InstanceTemplate x, InstanceTemplate y)
    {
        if (y.instance_id < x.instance_id)
        {
            return 1;
        }
        else if (y.instance_id > x.instance_id)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    public List<BaseHeroInfo> GetSimpleMonsterInfoGroup(int instanceId, int group)
    {
        InstanceTemplate instanceTemplate = _templateManager.GetTemplate<InstanceTemplate>(instanceId + string.Empty);
        if (instanceTemplate == null)
        {
            return null;
        }
        // monster_group_list parses into rows of group number, then MonsterGroupTemplate id. The
        // first row whose first column equals group wins, e.g. rows (1, 101) and (2, 102) with
        // group 2 select 102.
        string[,] monsterGroups = TemplateUtil.ParseFieldTo2DArray(instanceTemplate.monster_group_list);
        string groupId = null;
        for (int i = 0; i < monsterGroups.GetLength(0); i++)
        {
            if (monsterGroups[i, 0] == group + string.Empty)
            {
                groupId = monsterGroups[i, 1];
                break;
            }
        }
        // Null is returned both for an unknown instance and for a group number that is not in the
        // list.
        if (groupId == null)
        {
            return null;
        }
        MonsterGroupTemplate monsterGroupTemplate = _templateManager.GetTemplate<MonsterGroupTemplate>(groupId);
        // Only column 1 of each monster_list row is read, as the MonsterTemplate id. The group id
        // must resolve to a template, since its field is read without a check.
        string[,] monsterIds = TemplateUtil.ParseFieldTo2DArray(monsterGroupTemplate.monster_list);
        List<BaseHeroInfo> monsterInfoList = new List<BaseHeroInfo>();
        for (int i = 0; i < monsterIds.GetLength(0); i++)
        {
            MonsterTemplate monsterTemplate = _templateManager.GetTemplate<MonsterTemplate>(monsterIds[i, 1]);
            MonsterInfo monsterInfo = new MonsterInfo();
            monsterInfo.monsterTemplate = monsterTemplate;
            // Every monster gets the instance-wide monsters_quality, not a per-monster value.
            monsterInfo.qualityLv = instanceTemplate.monsters_quality;
            monsterInfoList.Add(monsterInfo);
        }
        return monsterInfoList;
    }

    public int GetInstanceDropGold(int instanceId)
    {
        InstanceTemplate instanceTemplate = GetInstanceTemplate(instanceId);
        if (instanceTemplate == null)
            return 0;
        // Sums the gold from both award fields; a missing template gives 0.
        return GetGoldFromDrop(instanceTemplate.common_award) + GetGoldFromDrop(instanceTemplate.boss_award);
    }

    private int GetGoldFromDrop(string str)
    {
        string[] sets = TemplateUtil.ParseFieldToArray(str);
        if (sets == null || sets.Length == 0)
            return 0;
        int totalGold = 0;
        foreach (string set in sets)
        {
            // Each drop set id gets the _1_2 suffix to select one DropsTemplate. Sets without that
            // template, or without a certain_drop table, add nothing.
            DropsTemplate templates = _templateManager.GetTemplate<DropsTemplate>(set + "_1_2");  //按职业算最高奖励
            if (templates == null)
                continue;
            string[,] detailStrs = TemplateUtil.ParseFieldTo2DArray(templates.certain_drop);
            if (detailStrs == null)
                continue;
            for (int i = 0, max = detailStrs.GetLength(0); i < max; i++)
            {
                // Adds column 1 of every row whose type column is 1, e.g. rows (1, 50), (2, 7) and
                // (1, 30) give 80. int.Parse throws on a non-numeric amount.
                if (detailStrs[i, 0] == "1")  //子规则，类型1为金币
                {
                    totalGold += int.Parse(detailStrs[i, 1]);
                }
            }
        }
        return totalGold;
    }

    public int GetInstanceTeamExp(int instanceId)
    {
        InstanceTemplate instanceTemplate = GetInstanceTemplate(instanceId);
        if (instanceTemplate == null)
            return 0;
        return instanceTemplate.team_exp;
    }

    #region 副本

    /// <summary>
    /// -1 means outside any instance, and inInstanceScene tests exactly this value.
    /// </summary>
    private int mCurrentInstanceId = -1;
    /// <summary>
    /// Read by the parameterless OpenBlockPanel; they start at chapter 1, type 0.
    /// </summary>
    public int lastChapter = 1;
    public int lastType = 0;

    public int currentInstanceId
    {
        get { return mCurrentInstanceId; }
        set
        {
            // Dispatches on every assignment, even when the id does not change.
            mCurrentInstanceId = value;
            DispatchEvent(new CustomEvent(EVENT_CURRENT_INSTANCE_CHANGE));
        }
    }

    public bool inInstanceScene
    {
        get { return mCurrentInstanceId != -1; }
    }

    private int mMonsterWave = 0;
    public int monsterWave
    {
        get { return mMonsterWave; }
        set
        {
            // The event fires on every set; RestartInstance skips it by writing the field
            // directly.
            mMonsterWave = value;
            DispatchEvent(new CustomEvent(EVENT_UPDATE_MONSTER_WAVE, null));
        }
    }

    private int mMaxMonsterWave = 0;
    public int maxMonsterWave
    {
        get { return mMaxMonsterWave; }
        set { mMaxMonsterWave = value; }
    }

    public int remainWave
    {
        // Waves left, e.g. max 5 and current 2 give 3. Neither setter checks the other, so the
        // result goes negative when monsterWave exceeds maxMonsterWave.
        get { return mMaxMonsterWave - mMonsterWave; }
    }

    private int _instanceResult;
    public int instanceResult
    {
        get { return _instanceResult; }
        set
        {
            _instanceResult = value;
            DispatchEvent(new CustomEvent(EVENT_INSTANCE_RESULT, null));
        }
    }

    public static long MonsterPositionToId(int groupId, int position)
    {
        // Puts the group in the high bits and the position in the low 16 bits, computed as int and
        // then widened, e.g. group 3 and position 5 give 196613. Positions must stay below 65536
        // or they overlap the group bits.
        return groupId << 16 | position;
    }

    public static List<int> MonsterIdToGroup(long id)
    {
        // Reverses MonsterPositionToId. Shifting the truncated id right gives the group, and XOR
        // with the group shifted back leaves the position, e.g. 196613 gives 3 and 5. The list
        // holds the group first.
        int groupId = (int)id >> 16;
        int position = (int)(groupId << 16 ^ id);
        List<int> result = new List<int>();
        result.Add(groupId);
        result.Add(position);
        return result;
    }

    public int selectedInstance = 0;

    #endregion

    private pb.sc_11003 _instanceAward;

    public pb.sc_11003 instanceAward
    {
        get { return _instanceAward; }
        set
        {
            // Replacing the award object raises UPDATE_INSTANCE_DROP each time; changes made
            // inside the held object raise nothing.
            _instanceAward = value;
            DispatchEvent(new CustomEvent(UPDATE_INSTANCE_DROP));
        }
    }


    public List<drop_info> commonAward;
    public List<drop_info> bossAward;
    public string monster_group_list;

    public void RestartInstance()
    {
        // Resets the wave through the field, so only EVENT_RESTART_INSTANCE fires, not
        // EVENT_UPDATE_MONSTER_WAVE. maxMonsterWave is left unchanged.
        mMonsterWave = 0;
        DispatchEvent(new CustomEvent(EVENT_RESTART_INSTANCE));
    }

    public void SendMsg()
    {
        DispatchEvent(new CustomEvent(EVENT_BATTLE_MSG));
    }

    public void CloseView()
    {
        DispatchEvent(new CustomEvent(CLOSE_VIEW));
    }

    private InstanceView.Panel _openPanel;

    public InstanceView.Panel openPanel
    {
        get { return _openPanel; }
    }

    public void OpenView()
    {
        _openPanel = InstanceView.Panel.chapter;
        DispatchEvent(new CustomEvent(OPEN_VIEW));
    }

    private int _troopType;
    public int troopType
    {
        get { return _troopType; }
        set { _troopType = value; }
    }

    private object _troopExtraData;
    public object troopExtraData { get { return _troopExtraData; } }

    private int _troopTimeLimit;
    public int troopTimeLimit { get { return _troopTimeLimit; } }

    public void OpenHeroTroopPanel(int type, int timeLimit = 0, object extraData = null)
    {
        // Every call overwrites all three values, so omitted arguments reset timeLimit to 0 and
        // extraData to null.
        _troopType = type;
        _troopTimeLimit = timeLimit;
        _troopExtraData = extraData;
        _openPanel = InstanceView.Panel.heroTroop;
        DispatchEvent(new CustomEvent(OPEN_VIEW));
    }

    private int _blockPanelChapter;
    private int _blockPanelType;

    public void OpenBlockPanel(int chapter, int type, int selectedInstance = 0)
    {
        _blockPanelChapter = chapter;
        _blockPanelType = type;
        this.selectedInstance = selectedInstance;
        _openPanel = InstanceView.Panel.block;
        DispatchEvent(new CustomEvent(OPEN_VIEW));
    }

    public void OpenBlockPanel()  //传送到上一个闯关记录地点
    {
        // Reopens the block panel at lastChapter and lastType, with selectedInstance reset to 0.
        _blockPanelType = lastType;
        _blockPanelChapter = lastChapter;
        selectedInstance = 0;
        _openPanel = InstanceView.Panel.block;
        DispatchEvent(new CustomEvent(OPEN_VIEW));
    }

    public int blockPanelChapter { get { return _blockPanelChapter; } }

    public int blockPanelType { get { return _blockPanelType; } }

    private int _instancePanelId;

    public void OpenInstanceView(int instanceId)
    {
        // Does nothing unless both a template and a stored record exist, so no OPEN_VIEW fires for
        // an unknown or unrecorded instance.
        if (GetInstanceTemplate(instanceId) == null || GetInstanceInfo(instanceId) == null)
            return;
        _instancePanelId = instanceId;
        _openPanel = InstanceView.Panel.instance;
        DispatchEvent(new CustomEvent(OPEN_VIEW));
    }

    public int instancePanleId
    {
        get { return _instancePanelId; }
    }

    public void OpenSwapPanel()
    {
        _openPanel = InstanceView.Panel.swap;
        DispatchEvent(new CustomEvent(OPEN_VIEW));
    }

    List<instance_battle> mResultPackage;
    public List<instance_battle> resultPackage
    {
        get { return mResultPackage; }
        set { mResultPackage = value; }

    }

    public SwapInfo swapInfo;

    public void SwapInstance(int instanceId, int times)
    {
        // The event data is a two-item int array: the instance id, then times.
        DispatchEvent(new CustomEvent(EVENT_SWAP, new int[] { instanceId, times }));
    }

    public void ClearSceneInstance()
    {
        DispatchEvent(new CustomEvent(EVENT_CLEAR_SCENE_INSTANCE));
    }

    public void ClearSceneCastle()
    {
        DispatchEvent(new CustomEvent(EVENT_CLEAR_SCENE_CASTLE));
    }

    #endregion

    /// <summary>
    /// Created empty in the constructor; this class neither adds to these actions nor runs them.
    /// </summary>
    public List<Action> sceneReadyCallBacks;
}
