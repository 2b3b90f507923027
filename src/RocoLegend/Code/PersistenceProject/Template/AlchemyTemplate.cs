/// <summary>
/// A plain data row with one get/set property per column for an alchemy entry. The properties do no
/// checks or conversion, so values reach readers exactly as they were assigned.
/// </summary>
public class AlchemyTemplate 
{
    private int _hermetist_id;
    private string _comment;
    private int _open_lv;
    private int _drop_id;
    private int _vigour_cost;
    /// <summary>
    /// drop_list is kept as a raw string here, while drop_id is a single int.
    /// </summary>
    private string _drop_list;

    public int hermetist_id
    {
        get
        {
            return _hermetist_id;
        }
        set
        {
            _hermetist_id = value;
        }
    }

    public string comment
    {
        get
        {
            return _comment;
        }
        set
        {
            _comment = value;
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

    public int drop_id
    {
        get
        {
            return _drop_id;
        }
        set
        {
            _drop_id = value;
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

    public string drop_list
    {
        get
        {
            return _drop_list;
        }
        set
        {
            _drop_list = value;
        }
    }

    private string _content;
    /// <summary>
    /// Declared apart from the other fields, but it is the same kind of plain stored string.
    /// </summary>
    public string content
    {
        get
        {
            return _content;
        }
        set
        {
            _content = value;
        }
    }
}
