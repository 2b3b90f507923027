/// <summary>
/// Holds a string skill_effect and two ints, skill_id and skill_lv, through plain get/set
/// properties; skill_effect is kept as given, unparsed, and reads as null until set.
/// </summary>
public class SkillData
{
    private string _skill_effect;
    private int _skill_id;
    private int _skill_lv;

    public string skill_effect
    {
        get
        {
            return _skill_effect;
        }
        set
        {
            _skill_effect = value;
        }
    }

    public int skill_id
    {
        get
        {
            return _skill_id;
        }
        set
        {
            _skill_id = value;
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
}
