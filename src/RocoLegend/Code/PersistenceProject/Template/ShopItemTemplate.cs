/// <summary>
/// Holds one shop item row as four ints and one string, each behind a plain get/set property with
/// no checks, so an unset item_list reads as null and unset ints as 0.
/// </summary>
public class ShopItemTemplate
{
    private int _goods_id;
    private int _shop_type;

    public int goods_id
    {
        get
        {
            return _goods_id;
        }
        set
        {
            _goods_id = value;
        }
    }

    public int shop_type
    {
        get
        {
            return _shop_type;
        }
        set
        {
            _shop_type = value;
        }
    }

    private int _cost_num;
    private int _cost_type;
    /// <summary>
    /// item_list is one unparsed string; this class never splits or validates it.
    /// </summary>
    private string _item_list;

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

    public string item_list
    {
        get
        {
            return _item_list;
        }
        set
        {
            _item_list = value;
        }
    }
}
