/// <summary>
/// Holds three ints, phase, bonus and point, each through a plain get/set property with no checks;
/// all three start at 0.
/// </summary>
public class PVPRankTemplate
{
    private int _phase;

    public int phase
    {
        get
        {
            return _phase;
        }
        set
        {
            _phase = value;
        }
    }

    private int _bonus;
    private int _point;

    public int bonus
    {
        get
        {
            return _bonus;
        }
        set
        {
            _bonus = value;
        }
    }

    public int point
    {
        get
        {
            return _point;
        }
        set
        {
            _point = value;
        }
    }
}
