/// <summary>
/// Holds an int team_level and a string improve_item through plain get/set properties; improve_item
/// is stored unparsed and reads as null until set.
/// </summary>
public class teamImproveTemplate
{
    private int _team_level;
    private string _improve_item;

    public int team_level
    {
        get
        {
            return _team_level;
        }
        set
        {
            _team_level = value;
        }
    }

    public string improve_item
    {
        get
        {
            return _improve_item;
        }
        set
        {
            _improve_item = value;
        }
    }
}
