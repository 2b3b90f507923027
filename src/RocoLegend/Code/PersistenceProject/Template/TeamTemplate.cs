/// <summary>
/// Holds six ints for one row, award_vigour, exp, hero_level, limit_friends, team_level and vigour,
/// each through a property that reads or writes its field directly. All start at 0, no setter
/// checks ranges, and nothing relates team_level to the other values, so each must be set on its
/// own.
/// </summary>
public class TeamTemplate
{
    private int _award_vigour;
    private int _exp;
    private int _hero_level;
    private int _limit_friends;
    private int _team_level;
    private int _vigour;

    public int award_vigour
    {
        get
        {
            return _award_vigour;
        }
        set
        {
            _award_vigour = value;
        }
    }

    public int exp
    {
        get
        {
            return _exp;
        }
        set
        {
            _exp = value;
        }
    }

    public int hero_level
    {
        get
        {
            return _hero_level;
        }
        set
        {
            _hero_level = value;
        }
    }

    public int limit_friends
    {
        get
        {
            return _limit_friends;
        }
        set
        {
            _limit_friends = value;
        }
    }

    public int team_level
    {
        get
        {
            return _team_level;
        }
        set
        {
            _team_level = value;
        }
    }

    public int vigour
    {
        get
        {
            return _vigour;
        }
        set
        {
            _vigour = value;
        }
    }
}
