/// <summary>
/// A row pairing a type string with a json string. The json text is stored unparsed, exactly as
/// assigned.
/// </summary>
public class BattleDamageTemplate
{
    private string _type;
    private string _json;

    public string type
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
        }
    }

    public string json
    {
        get
        {
            return _json;
        }
        set
        {
            _json = value;
        }
    }
}
