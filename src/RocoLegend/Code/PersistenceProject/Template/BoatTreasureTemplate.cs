/// <summary>
/// A data row keyed by box_id with four string columns. Every property is a plain get/set with no
/// parsing, so the strings reach callers exactly as loaded.
/// </summary>
public class BoatTreasureTemplate 
{
    private int _box_id;
    private string _dropid;
    private string _di;
    private string _ai;
    private string _b;

    public int box_id
    {
        get
        {
            return _box_id;
        }
        set
        {
            _box_id = value;
        }
    }

    /// <summary>
    /// dropid is a string here, while AlchemyTemplate holds drop_id as an int, so the two cannot be
    /// compared without conversion.
    /// </summary>
    public string dropid
    {
        get
        {
            return _dropid;
        }
        set
        {
            _dropid = value;
        }
    }

    public string di
    {
        get
        {
            return _di;
        }
        set
        {
            _di = value;
        }
    }

    public string ai
    {
        get
        {
            return _ai;
        }
        set
        {
            _ai = value;
        }
    }

    public string b
    {
        get
        {
            return _b;
        }
        set
        {
            _b = value;
        }
    }
}
