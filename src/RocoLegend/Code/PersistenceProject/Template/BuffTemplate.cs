/// <summary>
/// Two data rows for buffs. BuffOverlap pairs a buff id with a limit. BuffTemplate holds a buff id
/// and level with effect, type, timing, offset and shader columns. All members are plain get/set
/// properties with no validation: numeric fields are ints, and the others stay unparsed strings.
/// </summary>
public class BuffOverlap
{
    /// <summary>
    /// This buff_id is an int like BuffTemplate.buff_id, so an overlap row can be matched to a
    /// template by id.
    /// </summary>
    private int _buff_id;
    private int _buff_limit;

    public int buff_id
    {
        get
        {
            return _buff_id;
        }
        set
        {
            _buff_id = value;
        }
    }

    public int buff_limit
    {
        get
        {
            return _buff_limit;
        }
        set
        {
            _buff_limit = value;
        }
    }
}

public class BuffTemplate
{
    private int _buff_id;
    private int _buff_level;
    /// <summary>
    /// buff_effect_id is a string rather than an int, so it may hold text that callers must split
    /// or parse.
    /// </summary>
    private string _buff_effect_id;
    private string _buff_type;
    private string _buff_effect_type;
    /// <summary>
    /// buff_time is a string while buff_effect_time is an int, so readers must handle the two
    /// timing columns differently.
    /// </summary>
    private string _buff_time;
    private int _buff_effect_time;
    /// <summary>
    /// buff_effect_value stays a string, so any number inside it must be parsed by the caller.
    /// </summary>
    private string _buff_effect_value;
    private int _buff_offset;
    private string _buff_shader_effect;

    public int buff_id
    {
        get
        {
            return _buff_id;
        }
        set
        {
            _buff_id = value;
        }
    }

    public int buff_level
    {
        get
        {
            return _buff_level;
        }
        set
        {
            _buff_level = value;
        }
    }

    public string buff_effect_id
    {
        get
        {
            return _buff_effect_id;
        }
        set
        {
            _buff_effect_id = value;
        }
    }

    public string buff_type
    {
        get
        {
            return _buff_type;
        }
        set
        {
            _buff_type = value;
        }
    }

    public string buff_effect_type
    {
        get
        {
            return _buff_effect_type;
        }
        set
        {
            _buff_effect_type = value;
        }
    }

    public string buff_time
    {
        get
        {
            return _buff_time;
        }
        set
        {
            _buff_time = value;
        }
    }

    public int buff_effect_time
	{
		get
		{
			return _buff_effect_time;
		}
		set
		{
			_buff_effect_time = value;
		}
	}

	public string buff_effect_value
	{
		get
		{
			return _buff_effect_value;
		}
		set
		{
			_buff_effect_value = value;
		}
	}

	public int buff_offset
	{
		get
		{
			return _buff_offset;
		}
		set
		{
			_buff_offset = value;
		}
	}

	public string buff_shader_effect
	{
		get
		{
            return _buff_shader_effect;
		}
		set
		{
            _buff_shader_effect = value;
		}
	}
}
