/// <summary>
/// Holds eight values, three strings and five ints, each behind a public property that returns or
/// overwrites its private field and does nothing else. No setter validates or normalizes, so empty
/// or null strings and negative ints are stored as given. A new instance reads null for
/// description, effect_desc and name and 0 for the rest.
/// </summary>
public class SkillDescript
{
    private int _action_type;
    private string _description;
    private string _effect_desc;
    private int _effect_type;
    private int _icon;
    private string _name;
    /// <summary>
    /// skill_id shares its name and int type with SkillData and SkillTemplate, but no code here
    /// joins these classes.
    /// </summary>
    private int _skill_id;
    private int _skill_type;

    public int action_type
    {
        get
        {
            return _action_type;
        }
        set
        {
            _action_type = value;
        }
    }

    public string description
    {
        get
        {
            return _description;
        }
        set
        {
            _description = value;
        }
    }

    public string effect_desc
    {
        get
        {
            return _effect_desc;
        }
        set
        {
            _effect_desc = value;
        }
    }

    public int effect_type
    {
        get
        {
            return _effect_type;
        }
        set
        {
            _effect_type = value;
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

    public int skill_type
    {
        get
        {
            return _skill_type;
        }
        set
        {
            _skill_type = value;
        }
    }
}
