/// <summary>
/// A data row keyed by a buff_type string, with one string column for each named state and one for
/// betray. Every property is a plain get/set, so any meaning given to the stored strings comes from
/// the code that reads them.
/// </summary>
public class BuffMutexTemplate
{
    /// <summary>
    /// buff_type is a string, the same type as BuffTemplate.buff_type, so the two can be compared
    /// directly.
    /// </summary>
    private string _buff_type;
    private string _dizzy_stone;
    private string _dizzy_stun;
    private string _dizzy_silence;
    private string _dizzy_frozen;
    private string _dizzy_sleep;
    private string _dizzy_net;
    private string _betray;

	public string buff_type
	{
		get
		{
            return _buff_type;
		}
		set
		{
            _buff_type = value;
		}
	}

	public string dizzy_stone
	{
		get
		{
			return _dizzy_stone;
		}
		set
		{
			_dizzy_stone = value;
		}
	}

	public string dizzy_stun
	{
		get
		{
			return _dizzy_stun;
		}
		set
		{
			_dizzy_stun = value;
		}
	}

	public string dizzy_silence
	{
		get
		{
            return _dizzy_silence;
		}
		set
		{
            _dizzy_silence = value;
		}
	}

	public string dizzy_frozen
	{
		get
		{
            return _dizzy_frozen;
		}
		set
		{
            _dizzy_frozen = value;
		}
	}

	public string dizzy_sleep
	{
		get
		{
            return _dizzy_sleep;
		}
		set
		{
            _dizzy_sleep = value;
		}
	}

	public string dizzy_net
	{
		get
		{
            return _dizzy_net;
		}
		set
		{
            _dizzy_net = value;
		}
	}

	public string betray
	{
		get
		{
			return _betray;
		}
		set
		{
			_betray = value;
		}
	}
}
