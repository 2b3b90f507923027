/*
 * Holds the mercenary feature's client state (play state, current view part, transport and rob
 * counters, flags) and a table of MercenaryInfo entries keyed by id. It raises a named event
 * through the EventDispatcher base when watched fields change. Template lookups go through the
 * templateManager field, which must be assigned before any template or activity-time call. The
 * activity window comes from the parameter template: ParseRaw strips the bracketing characters
 * from open_time or end_time, and the pieces become hour, minute and second on the caller's date.
 */
using System;
using System.Collections.Generic;
using Interface.Base;

public class MercenaryModel : EventDispatcher,IModel
{

	public const string PLAY_STATE_CHANGE = "playStateChange";
	public const string EVENT_PART_CHANGE = "eventPartChange";
	public const string EVENT_HERO_TROOP_FINISH = "eventHeroTroopFinish";
	public const string TRAN_TIMES_CHANGE = "tranTimesChange";
	public const string ROB_TIMES_CHANGE = "robTimesChange";
	public const string TRAN_FLAG_CHANGE = "tranFlagChange";
	public const string EVENT_FREE_REFRESH_CHANGE = "eventFreeRefreshChange";
	public const string EVENT_UPDATE_STATE = "eventUpdateState";
	public const string EVENT_REQUIRE_WEEK_STATE = " eventRequireWeekState";

	public TemplateManager templateManager;
	public bool canTrans;

	private bool _playState;
	private Dictionary<long,MercenaryInfo> mercenaryInfos = new Dictionary<long, MercenaryInfo> ();
	private int _tranTimes;
	private int _robTimes;
	private int _maxRobTimes;
	public int tranEndTime;
	public int robGold;
	public int honorMedal;
	public int tranType;
	private bool _tranFlag;
	private bool _freeRefresh;

	private MercenaryConst.ViewPart _curPart;

	public int Id {
		get{ return (int)EnumModel.Id.mercenary;}
	}

	public bool tranFlag {
		get{ return _tranFlag;} 
		set {
			if (value != _tranFlag) {
				_tranFlag = value;
				DispatchEvent (new CustomEvent (TRAN_FLAG_CHANGE));
			}
		}
	}

	/// <summary>
	/// Raises TRAN_TIMES_CHANGE on every assignment, even when the value is unchanged. robTimes and
	/// playState behave the same way, while tranFlag, freeRefresh and curPart fire only on a real
	/// change.
	/// </summary>
	public int tranTimes {
		get{ return _tranTimes; }
		set {
			_tranTimes = value;
			DispatchEvent (new CustomEvent (TRAN_TIMES_CHANGE));
		}
	}

	public int robTimes {
		get{ return _robTimes;}
		set {
			_robTimes = value;
			DispatchEvent (new CustomEvent (ROB_TIMES_CHANGE));
		}
	}

	/// <summary>
	/// No event is raised for this field, only the stored value changes.
	/// </summary>
	public int maxRobTimes {
		get{ return _maxRobTimes;}
		set {
			if (value != _maxRobTimes) {
				_maxRobTimes = value;
			}
		}
	}

	public bool freeRefresh {
		get{ return _freeRefresh;} 
		set {
			if (value != _freeRefresh) {
				_freeRefresh = value;
				DispatchEvent (new CustomEvent (EVENT_FREE_REFRESH_CHANGE));
			}
		}
	}

	/// <summary>
	/// Returns null when no entry has this id.
	/// </summary>
	public MercenaryInfo GetMercenaryInfo(long id){
		if (mercenaryInfos.ContainsKey(id)){
			return mercenaryInfos[id];
		}
		return null;
	}

	public BetterList<MercenaryInfo> GetMercenaryInfos(){
		BetterList<MercenaryInfo> infoArray = new BetterList<MercenaryInfo> ();
		foreach (KeyValuePair<long,MercenaryInfo> pair in mercenaryInfos) {
			infoArray.Add(pair.Value);
		}
		return infoArray;
	}

	/// <summary>
	/// Replaces any entry already stored under the same id.
	/// </summary>
	public void AddMercenaryInfo(MercenaryInfo info){
		mercenaryInfos[info.id] = info;
	}

	public void RemoveMercenaryInfo(long id){
		if (mercenaryInfos.ContainsKey(id)){
			mercenaryInfos.Remove(id);
		}
	}

	public void RemoveAll(){
		mercenaryInfos.Clear();
	}

	public bool playState
	{
		get{ return _playState;}
		set
		{
			_playState = value;
			DispatchEvent(new CustomEvent(PLAY_STATE_CHANGE));
		}
	} 

	public MercenaryConst.ViewPart curPart {
		get{ return _curPart;}
		set {
			if (_curPart != value) {
				_curPart = value;
				DispatchEvent (new CustomEvent (EVENT_PART_CHANGE));
			}
		}
	}

	public MercenaryTemplate GetMercenaryTemplate(int type){
		return templateManager.GetTemplate<MercenaryTemplate> (type + string.Empty);
	}

	/// <summary>
	/// Scans MercenaryConst.TYPES from the last index down and returns the first template whose
	/// open_lv the team level reaches, or null if none does. For example, with open_lv 10, 20 and
	/// 30 at indices 0 to 2 and teamLevel 25, index 2 fails and index 1 is returned.
	/// </summary>
	public MercenaryTemplate GetMaxLevelTemplate(long teamLevel){
		for (int i = MercenaryConst.TYPES.Length - 1; i >= 0; i--){
			MercenaryTemplate template = GetMercenaryTemplate (MercenaryConst.TYPES [i]);
			if (teamLevel >= template.open_lv){
				return template;
			}
		}
		return null;
	}

	public int GetMercenaryModelId(int type){
		return GetMercenaryTemplate (type).model_id;
	}

	public void NotifyHeroDefendRefresh(){
		DispatchEvent (new CustomEvent (EVENT_HERO_TROOP_FINISH));
	}

    /// <summary>
    /// Returns whichever value the template map enumerates first, or null when the map is empty.
    /// </summary>
    public MercenaryParaTemplate GetMercenaryParaTemplate()
    {
        Dictionary<string, object> dict = this.templateManager.GetTemplateMap<MercenaryParaTemplate>();
        foreach (object t in dict.Values)
        {
            return  (MercenaryParaTemplate)t;
        }
        return null;
    }

    /// <summary>
    /// Combines the date from now with the hour, minute and second parsed from open_time. int.Parse
    /// throws if a part is not numeric.
    /// </summary>
    public DateTime GetActivityStartTime(DateTime now)
    {
        MercenaryParaTemplate paraTemplate = GetMercenaryParaTemplate();
        string[] strs = ParseRaw(paraTemplate.open_time);
        return new DateTime(now.Year, now.Month, now.Day, int.Parse(strs[0]), int.Parse(strs[1]), int.Parse(strs[2]));
    }

    public DateTime GetActivityEndTime(DateTime now)
    {
        MercenaryParaTemplate paraTemplate = GetMercenaryParaTemplate();
        string[] strs = ParseRaw(paraTemplate.end_time);
        return new DateTime(now.Year, now.Month, now.Day, int.Parse(strs[0]), int.Parse(strs[1]), int.Parse(strs[2]));
    }

    /// <summary>
    /// Drops the first and last character and splits on commas, so "[10,30,0]" yields "10", "30"
    /// and "0". Input shorter than two characters makes Substring throw.
    /// </summary>
    private string[] ParseRaw(string raw)
    {
        string rawStr = raw.Substring(1, raw.Length - 2);
        return rawStr.Split(new char[] { ',' });
    }
}
