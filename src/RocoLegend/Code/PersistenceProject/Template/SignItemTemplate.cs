/// <summary>
/// Holds an int id, a string award_item and two more ints, each through a plain get/set property
/// with no validation or parsing.
/// </summary>
public class SignItemTemplate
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

    private string _award_item;
    private int _double_lv;
    /// <summary>
    /// is_double is an int, not a bool, so any value can be stored, not only 0 and 1.
    /// </summary>
    private int _is_double;

    public string award_item
    {
        get
        {
            return _award_item;
        }
        set
        {
            _award_item = value;
        }
    }

    public int double_lv
    {
        get
        {
            return _double_lv;
        }
        set
        {
            _double_lv = value;
        }
    }

    public int is_double
    {
        get
        {
            return _is_double;
        }
        set
        {
            _is_double = value;
        }
    }
}
