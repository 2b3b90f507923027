/// <summary>
/// Holds twelve values, eleven ints and one string, each reachable through a public property that
/// simply reads or writes its private field. The seven target_ ints sit side by side with no
/// cross-check, so target_nums and target_fetch_index, for example, may hold any combination,
/// including zero or negative values. Nothing is initialized, so every int starts at 0 and raw
/// starts as null.
/// </summary>
public class SkillTemplate
{
    private int _before_roll_time;
    private int _cast_area;
    private int _play_speed;
    /// <summary>
    /// raw is the only string field and is stored verbatim; this class never parses it into the
    /// other fields, which are each set separately.
    /// </summary>
    private string _raw;
    private int _skill_id;
    /// <summary>
    /// Like target_is_fetch, this flag-like value is an int, so the setter accepts any number
    /// rather than only 0 and 1.
    /// </summary>
    private int _target_contains_self;
    private int _target_fetch_index;
    private int _target_is_fetch;
    private int _target_nums;
    private int _target_side;
    private int _target_sort_type;
    private int _target_type;

    public int before_roll_time
    {
        get
        {
            return _before_roll_time;
        }
        set
        {
            _before_roll_time = value;
        }
    }

    public int cast_area
    {
        get
        {
            return _cast_area;
        }
        set
        {
            _cast_area = value;
        }
    }

    public int play_speed
    {
        get
        {
            return _play_speed;
        }
        set
        {
            _play_speed = value;
        }
    }

    public string raw
    {
        get
        {
            return _raw;
        }
        set
        {
            _raw = value;
        }
    }

    public int skill_id
    {
        get
        {
            return _skill_id;
        }
        set
        {
            _skill_id = value;
        }
    }

    public int target_contains_self
    {
        get
        {
            return _target_contains_self;
        }
        set
        {
            _target_contains_self = value;
        }
    }

    public int target_fetch_index
    {
        get
        {
            return _target_fetch_index;
        }
        set
        {
            _target_fetch_index = value;
        }
    }

    public int target_is_fetch
    {
        get
        {
            return _target_is_fetch;
        }
        set
        {
            _target_is_fetch = value;
        }
    }

    public int target_nums
    {
        get
        {
            return _target_nums;
        }
        set
        {
            _target_nums = value;
        }
    }

    public int target_side
    {
        get
        {
            return _target_side;
        }
        set
        {
            _target_side = value;
        }
    }

    public int target_sort_type
    {
        get
        {
            return _target_sort_type;
        }
        set
        {
            _target_sort_type = value;
        }
    }

    public int target_type
    {
        get
        {
            return _target_type;
        }
        set
        {
            _target_type = value;
        }
    }
}
