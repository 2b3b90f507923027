/// <summary>
/// Holds an int quality, a string attribute and an int get_skill_type, each behind a plain get/set
/// property; the string starts as null and the ints as 0, and nothing validates what is stored.
/// </summary>
public class QualityTemplate
{
    private int _quality;

    public int quality
    {
        get
        {
            return _quality;
        }
        set
        {
            _quality = value;
        }
    }

    private string _attribute;
    private int _get_skill_type;

    public string attribute
    {
        get
        {
            return _attribute;
        }
        set
        {
            _attribute = value;
        }
    }

    public int get_skill_type
    {
        get
        {
            return _get_skill_type;
        }
        set
        {
            _get_skill_type = value;
        }
    }
}
