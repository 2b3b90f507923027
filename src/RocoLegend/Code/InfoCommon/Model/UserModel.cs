/*
 * Holds the player's account, currency and progress values, and announces each change. UserInfo
 * carries identity fields and raises events only for team name and head changes. MyUserInfo adds
 * values whose setters raise EVENT_USER_INFO_UPDATE with an attribute number, but only when the
 * value actually changes. UserModel creates MyUserInfo on first access and keeps notice records
 * keyed by type, replacing older ones of the same type.
 */
using Interface.Base;
using System.Collections.Generic;
using pb;

public class MyUserInfo : UserInfo
{
    public const string EVENT_USER_INFO_UPDATE = "eventUserInfoUpdate";
    public static string EVENT_USER_INFO_UPDATE_TEAM_LEVEL = "EVENT_USER_INFO_UPDATE_TEAM_LEVEL";
    //EVENT_USER_INFO_UPDATE带的属性号
    public const int ATTR_GOLD = 1;
    public const int ATTR_CRYSTAL = 2;
    public const int ATTR_ENERGY = 5;
    /// <summary>
    /// maxEnergy's setter also sends 20, so a listener matching this constant reacts to maxEnergy
    /// changes as well.
    /// </summary>
    public const int ATTR_TALISMAN_COIN = 20;

    private long _gold;
    private long _crystal;
    private long _teamExp;
    private long _teamLevel;
    private long _energy;
    private long _pirateGold;
    private int _maxEnergy;
    private long _vipLevel;
    private long _accRechargeCrystal;
    private long _dragonGold;
    private long _honourMedal;
    private long _dragonScale;
    private long _skillPoint;

    public long gold
    {
        get
        {
            return _gold;
        }
        set
        {
            // Assigning the current value raises nothing. The same guard applies to every setter
            // in this class.
            if (_gold != value)
            {
                _gold = value;
                // The literal 1 equals ATTR_GOLD. Likewise, crystal sends 2, equal to
                // ATTR_CRYSTAL, and energy sends 5, equal to ATTR_ENERGY.
                DispatchEvent(new CustomEvent(EVENT_USER_INFO_UPDATE, 1));
            }
        }
    }

    public long crystal
    {
        get
        {
            return _crystal;
        }
        set
        {
            if (_crystal != value)
            {
                _crystal = value;
                DispatchEvent(new CustomEvent(EVENT_USER_INFO_UPDATE, 2));
            }
        }
    }

    public long teamExp
    {
        get
        {
            return _teamExp;
        }
        set
        {
            if (_teamExp != value)
            {
                _teamExp = value;
                DispatchEvent(new CustomEvent(EVENT_USER_INFO_UPDATE, 3));
            }
        }
    }

    public long teamLevel
    {
        get
        {
            return _teamLevel;
        }
        set
        {
            if (_teamLevel != value)
            {
                // The SDK log is skipped while the stored level is still 0, so the first
                // assignment from 0 is not logged. Later changes log the new level cast to int.
                if (_teamLevel != 0 && PlatformSdkManager.ins != null)
                {
                    PlatformSdkManager.ins.RoleLevelLog((int)value);
                }
                _teamLevel = value;
                // Two events fire in order: the generic update with 4, then the dedicated
                // team-level event with no payload.
                DispatchEvent(new CustomEvent(EVENT_USER_INFO_UPDATE, 4));
                DispatchEvent(new CustomEvent(EVENT_USER_INFO_UPDATE_TEAM_LEVEL));
            }
        }
    }

    public long energy
    {
        get
        {
            return _energy;
        }
        set
        {
            if (_energy != value)
            {
                _energy = value;
                DispatchEvent(new CustomEvent(EVENT_USER_INFO_UPDATE,  5));
            }
        }
    }

    public long pirateGold
    {

        get
        {
            return _pirateGold;
        }
        set
        {
            if (_pirateGold != value)
            {
                _pirateGold = value;
                DispatchEvent(new CustomEvent(EVENT_USER_INFO_UPDATE,  7));
            }
        }
    }
    /// <summary>
    /// Unlike the other values, this one is an int.
    /// </summary>
    public int maxEnergy
    {

        get
        {
            return _maxEnergy;
        }
        set
        {
            if (_maxEnergy != value)
            {
                _maxEnergy = value;
                DispatchEvent(new CustomEvent(EVENT_USER_INFO_UPDATE, 20));
            }
        }
    }
    public long vipLevel
    {
        get
        {
            return _vipLevel;
        }
        set
        {
            if (_vipLevel != value)
            {
                _vipLevel = value;
                DispatchEvent(new CustomEvent(EVENT_USER_INFO_UPDATE, 8));
            }
        }
    }

    public long accRechargeCrystal
    {
        get
        {
            return _accRechargeCrystal;
        }
        set
        {
            if (_accRechargeCrystal != value)
            {
                _accRechargeCrystal = value;
                DispatchEvent(new CustomEvent(EVENT_USER_INFO_UPDATE, 9));
            }
        }
    }

    public long dragonGold
    {
        get
        {
            return _dragonGold;
        }
        set
        {
            if (_dragonGold != value)
            {
                _dragonGold = value;
                DispatchEvent(new CustomEvent(EVENT_USER_INFO_UPDATE, 10));
            }
        }
    }

    public long honourMedal
    {
        get
        {
            return _honourMedal;
        }
        set
        {
            if (_honourMedal != value)
            {
                _honourMedal = value;
                DispatchEvent(new CustomEvent(EVENT_USER_INFO_UPDATE, 11));
            }
        }
    }

    public long dragonScale
    {
        get
        {
            return _dragonScale;
        }
        set
        {
            if (_dragonScale != value)
            {
                _dragonScale = value;
                DispatchEvent(new CustomEvent(EVENT_USER_INFO_UPDATE, 12));
            }
        }
    }

    public long skillPoint
    {
        get
        {
            return _skillPoint;
        }
        set
        {
            if (_skillPoint != value)
            {
                _skillPoint = value;
                DispatchEvent(new CustomEvent(EVENT_USER_INFO_UPDATE, 6));
            }
        }
    }

    /// <summary>
    /// These two are plain auto-properties, so changing them raises no event.
    /// </summary>
    public int skillPointLimit { get; set; }
    public int buySkillPointTimes { get; set; }
}

/// <summary>
/// 用户数据 数据源
/// </summary>
public class UserInfo : EventDispatcher
{
    public const string TEAM_NAME_UPDATE = "teamNameUpdate";
    public const string TEAM_HEAD_UPDATE = "teamHeadUpdate";

    private long _id; //流水roleId
    private int _serverId;
    private string _teamName;
    private int _headId;
    private int _accountId;
    private int _loginCount;


    /// <summary>
    /// id, serverId, accountId and loginCount are set without any change event.
    /// </summary>
    public long id
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }
    public int serverId
    {
        get
        {
            return _serverId;
        }
        set
        {
            _serverId = value;
        }
    }
    public string teamName
    {
        get
        {
            return _teamName;
        }
        set
        {
            // String comparison is by value, so assigning an equal string, or null over null,
            // raises nothing.
            if (_teamName != value)
            {
                _teamName = value;
                DispatchEvent(new CustomEvent(TEAM_NAME_UPDATE));
            }
        }
    }
    public int headId
    {
        get
        {
            return _headId;
        }
        set
        {
            if (_headId != value)
            {
                _headId = value;
                DispatchEvent(new CustomEvent(TEAM_HEAD_UPDATE));
            }
        }
    }

    public int accountId
    {
        get
        {
            return _accountId;
        }
        set
        {
            _accountId = value;
        }
    }

    public int loginCount
    {
        get
        {
            return _loginCount;
        }
        set
        {
            _loginCount = value;
        }
    }
}

public class UserModel : EventDispatcher, IModel
{
    private MyUserInfo _myUserInfo;
	public int lastRecoverTime = 0;

    public MyUserInfo myUserInfo
    {
        get
        {
            // Created once and never replaced, so every caller shares the same instance and its
            // listeners.
            if (_myUserInfo == null)
            {
				_myUserInfo = new MyUserInfo();
            }
            return _myUserInfo;
        }
    }

    #region notice
	public Dictionary<int, pb.notice_info> noticeInfoDic = new Dictionary<int, notice_info>();
	public static string UPDATE_NOTICE_INFOS = "UPDATE_NOTICE_INFOS";
	#endregion
	#region IModel

	public int Id
	{
		get { return (int)EnumModel.Id.user; }
	}
	#endregion



	public void UpdateNoticeInfo(System.Collections.Generic.List<notice_info> noticeInfos)
	{
		foreach (notice_info notice in noticeInfos)
		{
			// Assigning by key overwrites the notice with the same type. Types not in the list
			// keep their old entries, and an empty list still raises the event.
			noticeInfoDic[notice.type] = notice;
		}
		DispatchEvent(new CustomEvent(UPDATE_NOTICE_INFOS));
	}
}
