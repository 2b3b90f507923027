/// <summary>
/// A data row mapping a talk_id to an info string through plain get/set properties that store
/// values unchanged.
/// </summary>
public class BoatTalkTemplate 
{
    private int _talk_id;
    private string _info;

    public int talk_id
    {
        get
        {
            return _talk_id;
        }
        set
        {
            _talk_id = value;
        }
    }

    public string info
    {
        get
        {
            return _info;
        }
        set
        {
            _info = value;
        }
    }
}
