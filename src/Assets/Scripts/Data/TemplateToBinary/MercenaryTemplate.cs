/*
 * Holds one mercenary record as plain get/set properties with no logic. Values are stored exactly
 * as set, and unset ints read 0.
 */
using UnityEngine;

public class MercenaryTemplate
{
	private int _type; 
	private string _name; 
	private int _open_lv; 
	private int _vigour; 
	/// <summary>
	/// _percent_loss is a string while _percent is an int. They are stored independently and
	/// neither is converted into the other.
	/// </summary>
	private string _percent_loss; 
	private int _percent; 
	private int _model_id; 
	private int _cost_time; 
	/// <summary>
	/// _key_a and _key_b are separate ints with no relation enforced between them.
	/// </summary>
	private int _key_a; 
	private int _key_b; 
	private string _show_arg; 

	public MercenaryTemplate(){}

	 public int type{
		get{
			return _type;
		}
		set{
			_type = value;
		}
	}

	 public string name{
		get{
			return _name;
		}
		set{
			_name = value;
		}
	}

	 public int open_lv{
		get{
			return _open_lv;
		}
		set{
			_open_lv = value;
		}
	}

	 public int vigour{
		get{
			return _vigour;
		}
		set{
			_vigour = value;
		}
	}

	 public string percent_loss{
		get{
			return _percent_loss;
		}
		set{
			_percent_loss = value;
		}
	}

	 public int percent{
		get{
			return _percent;
		}
		set{
			_percent = value;
		}
	}

	 public int model_id{
		get{
			return _model_id;
		}
		set{
			_model_id = value;
		}
	}

	 public int cost_time{
		get{
			return _cost_time;
		}
		set{
			_cost_time = value;
		}
	}

	 public int key_a{
		get{
			return _key_a;
		}
		set{
			_key_a = value;
		}
	}

	 public int key_b{
		get{
			return _key_b;
		}
		set{
			_key_b = value;
		}
	}

	 public string show_arg{
		get{
			return _show_arg;
		}
		set{
			_show_arg = value;
		}
	}
}
