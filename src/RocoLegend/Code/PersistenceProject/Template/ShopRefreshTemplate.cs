public class ShopRefreshTemplate
{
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
