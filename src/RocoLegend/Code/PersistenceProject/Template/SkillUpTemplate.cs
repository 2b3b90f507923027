/// <summary>
/// Holds three ints, skill_type, skill_lv and copper, each through a plain get/set property with no
/// range checks, so each starts at 0 and accepts any int.
/// </summary>
public class SkillUpTemplate
{
    private int _skill_type;
    private int _skill_lv;

    public int skill_type
    {
        get
        {
            return _skill_type;
        }
        set
        {
            _skill_type = value;
        }
    }

    public int skill_lv
    {
        get
        {
            return _skill_lv;
        }
        set
        {
            _skill_lv = value;
        }
    }

    private int _copper;

    public int copper
    {
        get
        {
            return _copper;
        }
        set
        {
            _copper = value;
        }
    }
}
