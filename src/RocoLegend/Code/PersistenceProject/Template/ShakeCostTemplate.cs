/// <summary>
/// Holds three ints, times, coin_ele and crsytal, each through a plain get/set property with no
/// validation; all start at 0, and the names are used exactly as spelled, including crsytal.
/// </summary>
public class ShakeCostTemplate
{
    private int _times;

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

    private int _coin_ele;
    private int _crsytal;

    public int coin_ele
    {
        get
        {
            return _coin_ele;
        }
        set
        {
            _coin_ele = value;
        }
    }

    public int crsytal
    {
        get
        {
            return _crsytal;
        }
        set
        {
            _crsytal = value;
        }
    }
}
