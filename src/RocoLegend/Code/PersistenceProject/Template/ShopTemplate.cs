/// <summary>
/// Holds three ints and one string, id, model, open_lv and talking, each through a property that
/// returns or stores its field unchanged. talking starts as null and the ints as 0, and open_lv is
/// an int here, unlike the string open_lv in NpcTemplate.
/// </summary>
public class ShopTemplate
{
    private int _id;

    public int id
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }

    private int _model;
    private int _open_lv;
    private string _talking;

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

    public string talking
    {
        get
        {
            return _talking;
        }
        set
        {
            _talking = value;
        }
    }
}
