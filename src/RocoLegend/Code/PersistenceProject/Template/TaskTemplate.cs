/// <summary>
/// Holds one task record of eleven values, six strings and five ints, each exposed by a property
/// that returns or overwrites its private field directly. No setter parses or validates, so reward,
/// req_context and require_type keep whatever text was assigned, and this class reads no structure
/// out of them. Unset strings read as null and unset ints as 0.
/// </summary>
public class TaskTemplate
{
    private string _desc;
    private string _req_context;
    /// <summary>
    /// req_num is an int while require_type and req_context are strings; they are set separately
    /// and nothing checks that they agree.
    /// </summary>
    private int _req_num;
    private string _require_type;
    private string _reward;
    private int _screen;
    /// <summary>
    /// skip is an int, so any value can be stored, not just 0 and 1.
    /// </summary>
    private int _skip;
    private string _tag;
    private int _task_id;
    private string _task_name;
    private int _type;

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

    public string req_context
    {
        get
        {
            return _req_context;
        }
        set
        {
            _req_context = value;
        }
    }

    public int req_num
    {
        get
        {
            return _req_num;
        }
        set
        {
            _req_num = value;
        }
    }

    public string require_type
    {
        get
        {
            return _require_type;
        }
        set
        {
            _require_type = value;
        }
    }

    public string reward
    {
        get
        {
            return _reward;
        }
        set
        {
            _reward = value;
        }
    }

    public int screen
    {
        get
        {
            return _screen;
        }
        set
        {
            _screen = value;
        }
    }

    public int skip
    {
        get
        {
            return _skip;
        }
        set
        {
            _skip = value;
        }
    }

    public string tag
    {
        get
        {
            return _tag;
        }
        set
        {
            _tag = value;
        }
    }

    public int task_id
    {
        get
        {
            return _task_id;
        }
        set
        {
            _task_id = value;
        }
    }

    public string task_name
    {
        get
        {
            return _task_name;
        }
        set
        {
            _task_name = value;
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
