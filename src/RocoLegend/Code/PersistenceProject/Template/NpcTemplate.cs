/// <summary>
/// Holds one record of fifteen settings, eight strings and seven ints, each behind a public
/// property that returns or overwrites its private field with no validation or conversion. No field
/// is initialized, so a fresh instance reads null for every string and 0 for every int until a
/// setter runs. The properties are independent, so setting one never changes another and the order
/// of assignment does not matter.
/// </summary>
public class NpcTemplate
{
    private string _btn_name;
    /// <summary>
    /// The three guide_finger values are stored as strings, so any numeric reading of them, and any
    /// failure on text that is not a number, happens outside this class.
    /// </summary>
    private string _guide_finger_alpha;
    private string _guide_finger_x;
    private string _guide_finger_y;
    private string _guide_id;
    private string _guide_text;
    /// <summary>
    /// An int with no lower bound; the setter stores zero or negative counts unchanged.
    /// </summary>
    private int _guide_times;
    private int _model;
    private string _name;
    /// <summary>
    /// open_lv is a string here, while RuneTemplate, ShopTemplate and TheWellTemplate keep a field
    /// of the same name as an int, so values cannot pass between them without conversion.
    /// </summary>
    private string _open_lv;
    private int _option_id;
    private int _sort_num;
    private int _template_id;
    private int _times_type;
    private int _title_id;

    public string btn_name
    {
        get
        {
            return _btn_name;
        }
        set
        {
            _btn_name = value;
        }
    }

    public string guide_finger_alpha
    {
        get
        {
            return _guide_finger_alpha;
        }
        set
        {
            _guide_finger_alpha = value;
        }
    }

    public string guide_finger_x
    {
        get
        {
            return _guide_finger_x;
        }
        set
        {
            _guide_finger_x = value;
        }
    }

    public string guide_finger_y
    {
        get
        {
            return _guide_finger_y;
        }
        set
        {
            _guide_finger_y = value;
        }
    }

    public string guide_id
    {
        get
        {
            return _guide_id;
        }
        set
        {
            _guide_id = value;
        }
    }

    public string guide_text
    {
        get
        {
            return _guide_text;
        }
        set
        {
            _guide_text = value;
        }
    }

    public int guide_times
    {
        get
        {
            return _guide_times;
        }
        set
        {
            _guide_times = value;
        }
    }

    public int model
    {
        get
        {
            return _model;
        }
        set
        {
            _model = value;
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

    public string open_lv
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

    public int option_id
    {
        get
        {
            return _option_id;
        }
        set
        {
            _option_id = value;
        }
    }

    public int sort_num
    {
        get
        {
            return _sort_num;
        }
        set
        {
            _sort_num = value;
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

    public int times_type
    {
        get
        {
            return _times_type;
        }
        set
        {
            _times_type = value;
        }
    }

    public int title_id
    {
        get
        {
            return _title_id;
        }
        set
        {
            _title_id = value;
        }
    }
}
