/// <summary>
/// Holds one story record of eleven values, four strings and seven ints, each behind a property
/// that returns or stores its private field without checks. Nothing ties the fields together, so
/// story_id, step and instance_id are independent ints that callers must keep consistent
/// themselves. Unset strings read as null and unset ints as 0.
/// </summary>
public class StoryTemplate
{
    private string _action;
    /// <summary>
    /// begin_case is a plain int; the class gives no meaning to particular values and stores any
    /// number.
    /// </summary>
    private int _begin_case;
    private string _character;
    private int _instance_id;
    private string _name;
    private int _next_story_time;
    private int _step;
    private int _story_id;
    /// <summary>
    /// talk_text is stored exactly as set, with no trimming, formatting or length limit applied
    /// here.
    /// </summary>
    private string _talk_text;
    /// <summary>
    /// time and next_story_time are separate ints; neither setter updates the other.
    /// </summary>
    private int _time;
    private int _type;

    public string action
    {
        get
        {
            return _action;
        }
        set
        {
            _action = value;
        }
    }

    public int begin_case
    {
        get
        {
            return _begin_case;
        }
        set
        {
            _begin_case = value;
        }
    }

    public string character
    {
        get
        {
            return _character;
        }
        set
        {
            _character = value;
        }
    }

    public int instance_id
    {
        get
        {
            return _instance_id;
        }
        set
        {
            _instance_id = value;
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

    public int next_story_time
    {
        get
        {
            return _next_story_time;
        }
        set
        {
            _next_story_time = value;
        }
    }

    public int step
    {
        get
        {
            return _step;
        }
        set
        {
            _step = value;
        }
    }

    public int story_id
    {
        get
        {
            return _story_id;
        }
        set
        {
            _story_id = value;
        }
    }

    public string talk_text
    {
        get
        {
            return _talk_text;
        }
        set
        {
            _talk_text = value;
        }
    }

    public int time
    {
        get
        {
            return _time;
        }
        set
        {
            _time = value;
        }
    }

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
}
