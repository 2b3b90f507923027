/// <summary>
/// Holds one record of nine values, two strings and seven ints, each exposed through a property
/// that reads or writes its private field directly. No setter checks ranges or ties fields
/// together, so, for example, level and open_lv can hold any pair of ints, including level below
/// open_lv. Unset strings are null and unset ints are 0.
/// </summary>
public class RuneTemplate
{
    private string _attribute;
    private int _combine_cost;
    private int _helo;
    private int _icon;
    private int _level;
    private string _name;
    /// <summary>
    /// Typed int here but string in NpcTemplate, so code that handles both must convert between
    /// them.
    /// </summary>
    private int _open_lv;
    private int _rune_id;
    private int _type;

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

    public int combine_cost
    {
        get
        {
            return _combine_cost;
        }
        set
        {
            _combine_cost = value;
        }
    }

    public int helo
    {
        get
        {
            return _helo;
        }
        set
        {
            _helo = value;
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

    public int rune_id
    {
        get
        {
            return _rune_id;
        }
        set
        {
            _rune_id = value;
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
