/// <summary>
/// Holds one record of nine ints, vip_lv plus eight counts and switches, each behind a property
/// that returns or overwrites its private field directly. Nothing checks ranges or relates the
/// values to vip_lv, so each must be set on its own, and each starts at 0.
/// </summary>
public class VipTemplate
{
    private int _vip_lv;

    public int vip_lv
    {
        get
        {
            return _vip_lv;
        }
        set
        {
            _vip_lv = value;
        }
    }

    private int _car_rob_cnt;
    private int _midas_hand_times;
    /// <summary>
    /// The three open_ values are ints rather than bools, so the setters store any number, not only
    /// 0 and 1.
    /// </summary>
    private int _open_skill_point_shop;
    private int _open_sup_enchanting;
    private int _open_sup_wipeout;
    /// <summary>
    /// Count-like values such as pvp_times and vigour_buy_times have no lower bound; zero or
    /// negative numbers are stored as given.
    /// </summary>
    private int _pvp_times;
    private int _reset_sup_dups;
    private int _vigour_buy_times;

    public int car_rob_cnt
    {
        get
        {
            return _car_rob_cnt;
        }
        set
        {
            _car_rob_cnt = value;
        }
    }

    public int midas_hand_times
    {
        get
        {
            return _midas_hand_times;
        }
        set
        {
            _midas_hand_times = value;
        }
    }

    public int open_skill_point_shop
    {
        get
        {
            return _open_skill_point_shop;
        }
        set
        {
            _open_skill_point_shop = value;
        }
    }

    public int open_sup_enchanting
    {
        get
        {
            return _open_sup_enchanting;
        }
        set
        {
            _open_sup_enchanting = value;
        }
    }

    public int open_sup_wipeout
    {
        get
        {
            return _open_sup_wipeout;
        }
        set
        {
            _open_sup_wipeout = value;
        }
    }

    public int pvp_times
    {
        get
        {
            return _pvp_times;
        }
        set
        {
            _pvp_times = value;
        }
    }

    public int reset_sup_dups
    {
        get
        {
            return _reset_sup_dups;
        }
        set
        {
            _reset_sup_dups = value;
        }
    }

    public int vigour_buy_times
    {
        get
        {
            return _vigour_buy_times;
        }
        set
        {
            _vigour_buy_times = value;
        }
    }
}
