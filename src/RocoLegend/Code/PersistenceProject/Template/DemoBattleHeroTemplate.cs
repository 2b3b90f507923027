/// <summary>
/// A data row for one hero in a demo battle. It holds ids, team, name, a template_id, added fury
/// and hp, talk and cast timing strings, a quit value and two levels. The properties are plain
/// get/set with no checks, so values arrive exactly as assigned.
/// </summary>
public class DemoBattleHeroTemplate
{
    private int _hero_id;
    /// <summary>
    /// team is a plain int with no range check.
    /// </summary>
    private int _team;
    private string _name;
    private int _template_id;
    private int _add_fury;
    private int _add_hp;
    /// <summary>
    /// talk_time and cast_time are strings, not numbers, so any list or value inside them is left
    /// unparsed here.
    /// </summary>
    private string _talk_time;
    /// <summary>
    /// quit_after_talk is an int rather than a bool, and nothing here gives its values a meaning.
    /// </summary>
    private int _quit_after_talk;
    private string _cast_time;
    /// <summary>
    /// hero_level and quality_level are separate ints and are not checked against each other.
    /// </summary>
    private int _hero_level;
    private int _quality_level;

    public int hero_id
    {
        get
        {
            return _hero_id;
        }
        set
        {
            _hero_id = value;
        }
    }

    public int team
    {
        get
        {
            return _team;
        }
        set
        {
            _team = value;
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

    public int template_id
    {
        get
        {
            return _template_id;
        }
        set
        {
            _template_id = value;
        }
    }

    public int add_fury
    {
        get
        {
            return _add_fury;
        }
        set
        {
            _add_fury = value;
        }
    }

    public int add_hp
    {
        get
        {
            return _add_hp;
        }
        set
        {
            _add_hp = value;
        }
    }

    public string talk_time
    {
        get
        {
            return _talk_time;
        }
        set
        {
            _talk_time = value;
        }
    }

    public int quit_after_talk
    {
        get
        {
            return _quit_after_talk;
        }
        set
        {
            _quit_after_talk = value;
        }
    }

    public string cast_time
    {
        get
        {
            return _cast_time;
        }
        set
        {
            _cast_time = value;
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

    public int quality_level
    {
        get
        {
            return _quality_level;
        }
        set
        {
            _quality_level = value;
        }
    }
}
