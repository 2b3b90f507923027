/// <summary>
/// Holds one record of eleven values, five strings and six ints, each behind a property that
/// returns or stores its private field with no checks. type and level are declared first, but
/// declaration order has no effect on how the properties behave. Unset strings read as null and
/// unset ints as 0.
/// </summary>
public class TheWellTemplate
{
    private int _type;
    private int _level;

    public int type
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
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

    private string _desc;
    private int _map_id;
    /// <summary>
    /// monster_group_list and show_drop_list are single raw strings; this class never splits them
    /// into items.
    /// </summary>
    private string _monster_group_list;
    private int _monsters_quality;
    private string _name;
    private int _open_lv;
    /// <summary>
    /// open_time is a string while open_lv is an int, so no time parsing or level comparison
    /// happens here.
    /// </summary>
    private string _open_time;
    private string _show_drop_list;
    /// <summary>
    /// vigour_cost is a plain int; the setter stores a negative value without complaint.
    /// </summary>
    private int _vigour_cost;

    public string desc
    {
        get
        {
            return _desc;
        }
        set
        {
            _desc = value;
        }
    }

    public int map_id
    {
        get
        {
            return _map_id;
        }
        set
        {
            _map_id = value;
        }
    }

    public string monster_group_list
    {
        get
        {
            return _monster_group_list;
        }
        set
        {
            _monster_group_list = value;
        }
    }

    public int monsters_quality
    {
        get
        {
            return _monsters_quality;
        }
        set
        {
            _monsters_quality = value;
        }
    }

    public string name
    {
        get
        {
            return _name;
        }
        set
        {
            _name = value;
        }
    }

    public int open_lv
    {
        get
        {
            return _open_lv;
        }
        set
        {
            _open_lv = value;
        }
    }

    public string open_time
    {
        get
        {
            return _open_time;
        }
        set
        {
            _open_time = value;
        }
    }

    public string show_drop_list
    {
        get
        {
            return _show_drop_list;
        }
        set
        {
            _show_drop_list = value;
        }
    }

    public int vigour_cost
    {
        get
        {
            return _vigour_cost;
        }
        set
        {
            _vigour_cost = value;
        }
    }
}
