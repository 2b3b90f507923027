/*
 * Guard model that holds the guard activity state (remaining NPC time, challenge purchases, guard
 * and bless info) and battle data for its encounters. It looks up several template tables by
 * integer keys stored as strings. Its methods raise events to open the main and rank panels and to
 * query guard info or the guard NPC; QueryAndOpenMainPanel chains the query and the open. The
 * template dictionaries must be assigned before any lookup, since each getter reads them directly.
 */
using Interface.Base;
using pb;
using System.Collections.Generic;
using UnityEngine;

public class GuardModel : EventDispatcher, IModel
{
    #region 常量
    public static string EVENT_OPEN_GUARD_VIEW = "EVENT_OPEN_GUARD_VIEW";
    public static string EVENT_QUERY_GUARD_INFO = "EVENT_QUERY_GUARD_INFO";
    public static string EVENT_QUERY_GUARD_NPC = "EVENT_QUERY_GUARD_NPC";
    public static string EVENT_QUERY_BLESS_INFO = "EVENT_QUERY_BLESS_INFO";
    public static string EVENT_QUERY_GUARD_RANK = "EVENT_QUERY_GUARD_RANK";
    public static string EVENT_SEND_MATCH_BATTLE = "EVENT_SEND_MATCH_BATTLE";
    public static string EVENT_SEND_BUY_CHALLENGE_TIME = "EVENT_SEND_BUY_CHALLENGE_TIME";
    public static string EVENT_SEND_START_BATTLE = "EVENT_SEND_START_BATTLE";
    #endregion

    #region 变量
    public int npcLefTime;
    public int buyChallengeTime;
    public guard_info guardInfo;
    public bless_buff_info blessInfo;

    public Dictionary<string, object> dragonCallBattleTemplate;
    public Dictionary<string, object> dragonCallNpcTemplate;
    public Dictionary<string, object> dragonCallAwardTemplate;
    public Dictionary<string, object> npcTemplateDict;
    public Dictionary<string, object> dragonCallChapterTemplate;
    #endregion
    #region 战斗验证

    public sc_16407 enemyInfo;

    public int npcId;
    public int battleState = 0;
    public int battleField = 0;
    public int battleType = 8;
    /// <summary>
    /// Starts empty rather than null, so it can be iterated before anything is added.
    /// </summary>
    public List<HeroInfo> enemyInfos = new List<HeroInfo>();

    #endregion

    #region 构造函数
    public GuardModel()
    {

    }
    #endregion

    #region 方法

    public int Id
    {
        get { return (int)EnumModel.Id.guard; }
    }

    /// <summary>
    /// 活动时间有则显示NPC，无则坑
    /// </summary>
    public int validNpcId
    {
        // Hides the NPC once its time runs out: npcLefTime 0 gives 0 whatever npcId holds, while
        // npcLefTime 120 gives npcId.
        get { return npcLefTime > 0 ? this.npcId : 0; }
    }

    public void OpenMainPanel()
    {
        ViewInfo viewInfo = new ViewInfo();      
        viewInfo.viewType = "guardMainPanel";
        DispatchEvent(new CustomEvent(EVENT_OPEN_GUARD_VIEW, viewInfo));
    }

    public void QueryAndOpenMainPanel()
    {
        // The query event is raised before the open event, and this method opens the panel without
        // waiting for any reply.
        DispatchEvent(new CustomEvent(EVENT_QUERY_GUARD_INFO));
        OpenMainPanel();
    }

    public void QueryGuardNpc()
    { 
        DispatchEvent(new CustomEvent(EVENT_QUERY_GUARD_NPC));
    }

    public void OpenRankPanel()
    {
        ViewInfo viewInfo = new ViewInfo();
        viewInfo.viewType = "rankPanel";
        DispatchEvent(new CustomEvent(EVENT_OPEN_GUARD_VIEW, viewInfo));
    }

    public DragonCallBattleTemplate GetDragonCallBattleTemplate(int battle_type)
    {
        // Keys are the number as text, so battle_type 2 looks up "2"; the direct cast expects the
        // matching template type.
        if (dragonCallBattleTemplate.ContainsKey(battle_type.ToString()))
        {
            return ((DragonCallBattleTemplate)dragonCallBattleTemplate[battle_type.ToString()]);
        }
        return null;
    }

    public DragonCallNpcTemplate GetDragonCallNpcTemplate(int week_day)
    {
        if (dragonCallNpcTemplate.ContainsKey(week_day.ToString()))
        {
            return ((DragonCallNpcTemplate)dragonCallNpcTemplate[week_day.ToString()]);
        }
        return null;
    }

    public DragonCallAwardTemplate GetDragonCallAwardTemplate(int battle_type)
    {
        if (dragonCallAwardTemplate.ContainsKey(battle_type.ToString()))
        {
            return ((DragonCallAwardTemplate)dragonCallAwardTemplate[battle_type.ToString()]);
        }
        return null;
    }


    public NpcTemplate GetNpcTemplate(int templateId)
    {
        string key = templateId.ToString();
        // Same string-key lookup as above, returning null when the id is absent.
        return npcTemplateDict.ContainsKey(key) ? (NpcTemplate)npcTemplateDict[key] : null;
    }

    public DragonCallChapterTemplate GetDragonCallChapterTemplate(int templateId)
    {
        string key = templateId.ToString();
        return dragonCallChapterTemplate.ContainsKey(key) ? (DragonCallChapterTemplate)dragonCallChapterTemplate[key] : null;
    }
    #endregion
}
