/*
 * Tracks rune templates, owned counts and socket state, and keeps a per-rune RuneItemInfo cache
 * that merges all three for views. Counts and socket states live in runeCountDict and
 * runeSockDict. UpdateRuneCount and UpdateRuneSockState write to these and then refresh the
 * matching cache entry. UpdateAllRuneInfoDict must run after runeTemplateDict is assigned and
 * before either update call, because the refresh helpers only look up a cache entry and never
 * create one. A socket state of 0 means not socketed; any other value is compared against template
 * slots.
 */
using Interface.Base;
using System.Collections.Generic;

public class RuneModel : EventDispatcher, IModel
{
    public const string EVENT_OPEN_RUNE_VIEW = "EVENT_OPEN_RUNE_VIEW";

    public const string EVENT_QUERY_RUNE_LIST = "EVENT_QUERY_RUNE_LIST";
    public const string EVENT_QUERY_RUNE_SOCK_LIST = "EVENT_QUERY_RUNE_SOCK_LIST";
    public const string EVENT_SEND_SOCKET_RUNE = "EVENT_SEND_SOCKET_RUNE";
    public const string EVENT_SEND_COMPOUND_RUNE = "EVENT_SEND_COMPOUND_RUNE";
    public const string EVENT_SEND_UNSOCK_RUNE = "EVENT_SEND_UNSOCK_RUNE";
    public const string EVENT_ON_CLICK_TO_SOCK = "EVENT_ON_CLICK_TO_SOCK";
    public const string EVENT_ON_CLICK_COMPOUND = "EVENT_ON_CLICK_COMPOUND";
    public const string EVENT_ON_CLICK_UN_SOCK = "EVENT_ON_CLICK_UN_SOCK";
    public const string EVENT_ON_CLICK_UN_SOCK_ASK = "EVENT_ON_CLICK_UN_SOCK_ASK";
    public const string EVENT_RUNE_DESTROY_EFFECT = "EVENT_RUNE_DESTROY_EFFECT";
    public const string EVENT_ON_QUERY_RUNE_STATE = "EVENT_ON_QUERY_RUNE_STATE";
    public const string EVENT_RED_POINT_STATE_CHANGE = "EVENT_RED_POINT_STATE_CHANGE";

    public Dictionary<string, object> runeTemplateDict;
    public Dictionary<int, int> runeCountDict = new Dictionary<int, int>();   // runeID -- count
    /// <summary>
    /// Maps rune id to socket state. 0 or absent means not socketed; otherwise it is the value
    /// IsSlotSocked compares with a slot.
    /// </summary>
    public Dictionary<int, int> runeSockDict = new Dictionary<int, int>();
    /// <summary>
    /// Rebuilt from the templates by UpdateAllRuneInfoDict and keyed by rune_id.
    /// </summary>
    public Dictionary<int, RuneItemInfo> runeInfoDict = new Dictionary<int, RuneItemInfo>();


    private bool _showRedPoint;

    public int Id
    {
        get { return (int)EnumModel.Id.rune; }
    }

    /// <summary>
    /// The ViewInfo is created fresh and travels as the event payload, not as a field on the model.
    /// </summary>
    public void OpenRunePanel()
    {
        ViewInfo viewInfo = new ViewInfo();
        viewInfo.viewType = "runePanel";
        this.DispatchEvent(new CustomEvent(EVENT_OPEN_RUNE_VIEW, viewInfo));
    }

    public void OpenRuneUnSockPanel()
    {
        ViewInfo viewInfo = new ViewInfo();
        viewInfo.viewType = "runeUnSockPanel";
        this.DispatchEvent(new CustomEvent(EVENT_OPEN_RUNE_VIEW, viewInfo));
    }

    /// <summary>
    /// Template keys are the id in decimal text. Returns null on a miss.
    /// </summary>
    public RuneTemplate GetRuneTemplate(int id)
    {
        string strId = id.ToString();
        if (runeTemplateDict.ContainsKey(strId))
        {
            return (RuneTemplate)runeTemplateDict[strId];
        }

        return null;
    }

    /// <summary>
    /// Returns the first template in enumeration order whose helo equals slot, or null.
    /// </summary>
    public RuneTemplate GetRuneTemplateBySlot(int slot)
    {
        foreach (var item in this.runeTemplateDict)
        {
            RuneTemplate template = (RuneTemplate)item.Value;
            if (slot == template.helo)
            {
                return template;
            }
        }

        return null;
    }

    public List<RuneTemplate> GetRuneTemplateByType(int type)
    {
        List<RuneTemplate> list = new List<RuneTemplate>();
        foreach (var item in this.runeTemplateDict)
        {
            RuneTemplate template = (RuneTemplate)item.Value;
            if (template.type == type)
            {
                list.Add(template);
            }
        }
        return list;
    }

    public RuneTemplate GetRuneTemplateByTypeAndLevel(int type, int level)
    {
        foreach (var item in this.runeTemplateDict)
        {
            RuneTemplate template = (RuneTemplate)item.Value;
            if (template.type == type && template.level == level)
            {
                return template;
            }
        }
        return null;
    }

    /// <summary>
    /// Clears the cache and creates one entry per template, filling count and the socketed flag
    /// from the two state dictionaries. Runes with no recorded state get count 0 and isSocked
    /// false.
    /// </summary>
    public void UpdateAllRuneInfoDict()
    {
        this.runeInfoDict.Clear();
        foreach (var item in this.runeTemplateDict)
        {
            RuneTemplate template = (RuneTemplate)item.Value;

            RuneItemInfo info = new RuneItemInfo();
            info.runeId = template.rune_id;
            info.template = template;

            this.runeInfoDict[template.rune_id] = info;

            UpdateRuneInfoCount(info.runeId);
            UpdateRuneInfoSockState(info.runeId);
        }
    }

    public RuneItemInfo GetRuneInfo(int runeId)
    {
        if(this.runeInfoDict.ContainsKey(runeId))
        {
            return this.runeInfoDict[runeId];
        }

        return null;
    }

    /// <summary>
    /// Throws NullReferenceException if the rune has no cache entry. That is the case until
    /// UpdateAllRuneInfoDict has run with its template.
    /// </summary>
    private void UpdateRuneInfoCount(int runeId)
    {
        RuneItemInfo info = GetRuneInfo(runeId);
        int count = GetRuneCount(runeId);
        info.count = count;
    }

    private void UpdateRuneInfoSockState(int runeId)
    {
        RuneItemInfo info = GetRuneInfo(runeId);
        // Any nonzero state, negative ones included, marks the rune socketed.
        int state = GetRuneSockState(info.runeId);
        info.isSocked = state == 0 ? false : true;
    }

    public int GetRuneCount(int runeId)
    {
        if (this.runeCountDict.ContainsKey(runeId))
        {
            return this.runeCountDict[runeId];
        }

        return 0;
    }

    public int GetRuneSockState(int runeId)
    {
        if(this.runeSockDict.ContainsKey(runeId))
        {
            return this.runeSockDict[runeId];
        }
        
        return 0;
    }

    /// <summary>
    /// True when any rune's stored state equals this slot, meaning a socketed rune already holds
    /// it.
    /// </summary>
    public bool IsSlotSocked(int slot)
    {
        foreach(var state in this.runeSockDict.Values)
        {
            if(slot == state)
            {
                return true;
            }
        }

        return false;
    }

    public void UpdateRuneCount(int runeId,int count)
    {
        this.runeCountDict[runeId] = count;
        UpdateRuneInfoCount(runeId);
    }

    public void UpdateRuneSockState(int runeId, int state)
    {
        this.runeSockDict[runeId] = state;
        UpdateRuneInfoSockState(runeId);
    }

    public bool showRedPoint
    {
        get
        {
            return this._showRedPoint;
        }
        set
        {
            if(this._showRedPoint != value)
            {
                this._showRedPoint = value;
                this.DispatchEvent(new CustomEvent(EVENT_RED_POINT_STATE_CHANGE));
            }
        }
    }

    /// <summary>
    /// True only when the rune is cached, owned at least once, not itself socketed, unlocked at
    /// teamLevel and its template slot is free. For example, count 2, state 0, open_lv 30 and
    /// teamLevel 35, with no rune whose state equals its helo, gives true.
    /// </summary>
    public bool canBeSocked(int runeId,int teamLevel)
    {
        RuneItemInfo info = GetRuneInfo(runeId);
        if(info != null && info.count > 0 && GetRuneSockState(info.runeId) == 0
            && info.template.open_lv <= teamLevel)
        {
            bool isSlotSocked = IsSlotSocked(info.template.helo);
            if(!isSlotSocked)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Collects the ids of runes whose socket state is positive.
    /// </summary>
    public List<int> GetSockedRuneList()
    {
        List<int> list = new List<int>();
        foreach( KeyValuePair<int,int> pair in this.runeSockDict)
        {
            if(pair.Value > 0)
            {
                list.Add(pair.Key);
            }
        }
        return list;
    }

}
