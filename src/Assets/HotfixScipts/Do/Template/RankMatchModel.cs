/*
 * Holds ranked-match state: play state, phase, score, challenge counts, current opponent,
 * defending heroes, last battle result and the rank list. Each watched setter raises its change
 * event on every assignment, even when the value is unchanged; the rank list setter raises
 * nothing. Phase is also the key into the PVP rank templates, whose bonus field leads to the daily
 * reward drop template. templateManager must be assigned before either lookup.
 */
using System.Collections.Generic;
using Interface.Base;
using defend_info = pb.defend_info;

/// <summary>
/// Opponent data for one match: head, name, level and the defending heroes.
/// </summary>
public class MatchInfo
{
    public int headId;
    public string name;
    public int level;
    public BetterList<string> names;
    public List<BaseHeroInfo> defendInfos = new List<BaseHeroInfo>();
}

public class RankMatchModel : EventDispatcher, IModel
{
    public const string EVENT_OPEN_VIEW = "eventOpenView";
    public const string EVENT_PLAY_STATE_CHANGE = "eventPlayStateChange";
	public const string EVENT_PHASE_CHANGE = "eventPhaseChange";
	public const string EVENT_CHALLENGE_TIMES_CHANGE = "eventChallengeTimesChange";
	public const string EVENT_SCORE_CHANGE = "eventScoreChange";
	public const string EVENT_MATCH_INFO_CHANGE = "eventMatchInfoChange";
	public const string EVENT_DEFEND_HEROS_CHANGE = "eventDefendHerosChange";
    public const string EVENT_TROOP_ATTACK = "eventTroopAttack";
    public const string EVENT_TROOP_DEFEND = "eventTroopDefend";
    public TemplateManager templateManager;
    // 排行信息
    public string rankTitle = "天梯排行榜";
    public int buyChallengeTimes;

    private bool _playState;
    private int _phase;
    private int _score;
    public int challengeTimesSum;
    private int _challengeTimes;
    public int matchTimes;
    private MatchInfo _matchInfo;
    private List<BaseHeroInfo> _defendHeros;
    public pb.sc_11009 battleResult;
    private List<pb.user_brief> _rankList;

    public bool playState
    {
        get { return _playState; }
        set
        {
            _playState = value;
            DispatchEvent(new CustomEvent(EVENT_PLAY_STATE_CHANGE));
        }
    }

    public int phase
	{
        get { return _phase; }
		set {
			_phase = value;
			DispatchEvent(new CustomEvent (EVENT_PHASE_CHANGE));
		}
    }
	
	public int score {
		get{ return _score;}
		set {
			_score = value;
			DispatchEvent (new CustomEvent (EVENT_SCORE_CHANGE));
		}
	}
	
	public int challengeTimes {
		get{ return _challengeTimes;}
		set {
			_challengeTimes = value;
			DispatchEvent (new CustomEvent (EVENT_CHALLENGE_TIMES_CHANGE));
		}
	}

    public MatchInfo matchInfo
	{
        get { return _matchInfo; }
		set {
			_matchInfo = value;
			DispatchEvent (new CustomEvent (EVENT_MATCH_INFO_CHANGE));
		}
    }

    public List<BaseHeroInfo> defendHeros {
		get{ return _defendHeros;}
		set {
			_defendHeros = value;
			DispatchEvent (new CustomEvent (EVENT_DEFEND_HEROS_CHANGE));
		}
    }
	
	/// <summary>
	/// Assigning here raises no event, unlike the other setters.
	/// </summary>
	public List<pb.user_brief> rankList {
		get{ return _rankList;}
		set {
			_rankList = value;
		}
	}

    public int Id {
        get { return (int)EnumModel.Id.rankMatch; }
    }

    public PVPRankTemplate GetPVPRankTemplate(int phase)
    {
        return templateManager.GetTemplate<PVPRankTemplate>(phase + string.Empty);
    }

    /// <summary>
    /// Returns null for phase 0 or when no drop template exists. Otherwise it looks up the drop
    /// template keyed by bonus plus "_4_1", so bonus 500 gives "500_4_1", and returns its
    /// certain_drop text.
    /// </summary>
    public string GetRankMatchDayAward(int phase)
    {
        if (phase == 0)
        {
            return null;
        }
        PVPRankTemplate template = GetPVPRankTemplate(phase);
        DropsTemplate dropsTemplate = templateManager.GetTemplate<DropsTemplate>(template.bonus + "_4_1");
        if (dropsTemplate == null)
        {
            return null;
        }
        return dropsTemplate.certain_drop;
    }

    /// <summary>
    /// The ViewInfo is sent as the event payload.
    /// </summary>
    public void OpenRankList()
    {
        ViewInfo info = new ViewInfo();
        info.viewType = "rankList";
		DispatchEvent (new CustomEvent (EVENT_OPEN_VIEW,info));
    }
}
