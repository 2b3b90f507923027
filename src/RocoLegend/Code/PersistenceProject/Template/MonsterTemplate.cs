/// <summary>
/// Holds one monster record as eleven private fields, six strings and five ints, each reachable
/// only through a public property named like the field without its leading underscore. Every getter
/// returns its field and every setter stores the given value as is, with no range check, trimming
/// or parsing. An instance can therefore be filled and read field by field in any order. Nothing is
/// initialized, so unset strings read as null and unset ints as 0.
/// </summary>
public class MonsterTemplate
{
    private string _action_sequence;
    private int _attack_distance;
    private string _attribute;
    /// <summary>
    /// Stored as an int rather than a bool, so the setter accepts any value, not just 0 and 1.
    /// </summary>
    private int _boss_flag;
    private int _category;
    private int _icon;
    private int _level;
    private string _monster_desc;
    private string _monster_name;
    private string _pic;
    /// <summary>
    /// Kept as one raw string; this class never splits it, so any list structure in it is left to
    /// whoever reads it.
    /// </summary>
    private string _skill_list;

    public string action_sequence
    {
        get
        {
            return _action_sequence;
        }
        set
        {
            _action_sequence = value;
        }
    }

    public int attack_distance
    {
        get
        {
            return _attack_distance;
        }
        set
        {
            _attack_distance = value;
        }
    }

    public string attribute
    {
        get
        {
            return _attribute;
        }
        set
        {
            _attribute = value;
        }
    }

    public int boss_flag
    {
        get
        {
            return _boss_flag;
        }
        set
        {
            _boss_flag = value;
        }
    }

    public int category
    {
        get
        {
            return _category;
        }
        set
        {
            _category = value;
        }
    }

    public int icon
    {
        get
        {
            return _icon;
        }
        set
        {
            _icon = value;
        }
    }

    public int level
    {
        get
        {
            return _level;
        }
        set
        {
            _level = value;
        }
    }

    public string monster_desc
    {
        get
        {
            return _monster_desc;
        }
        set
        {
            _monster_desc = value;
        }
    }

    public string monster_name
    {
        get
        {
            return _monster_name;
        }
        set
        {
            _monster_name = value;
        }
    }

    public string pic
    {
        get
        {
            return _pic;
        }
        set
        {
            _pic = value;
        }
    }

    public string skill_list
    {
        get
        {
            return _skill_list;
        }
        set
        {
            _skill_list = value;
        }
    }
}
