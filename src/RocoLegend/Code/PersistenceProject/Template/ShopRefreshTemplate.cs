/// <summary>
/// Holds four ints, id, times, cost_num and cost_type, through plain get/set properties with no
/// checks. cost_num and cost_type share their names and int type with ShopItemTemplate, though
/// nothing here links the two classes.
/// </summary>
public class ShopRefreshTemplate
{
    private int _id;
    private int _times;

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

    public int times
    {
        get
        {
            return _times;
        }
        set
        {
            _times = value;
        }
    }

    private int _cost_num;
    private int _cost_type;

    public int cost_num
    {
        get
        {
            return _cost_num;
        }
        set
        {
            _cost_num = value;
        }
    }

    public int cost_type
    {
        get
        {
            return _cost_type;
        }
        set
        {
            _cost_type = value;
        }
    }
}
