/*
 * Holds one drop record as plain get/set properties over private fields, with no logic. The draw
 * and bonus strings stay raw text, and no numeric field is range-checked.
 */
using UnityEngine;

public class DropsTemplate
{
	private int _id; 
	private int _sys_id; 
	private string _comment; 
	private int _mode; 
	/// <summary>
	/// _certain_drop, _bash_draw, _sup_draw and _bonus_interval are stored unparsed, and this class
	/// does not interpret any structure inside them.
	/// </summary>
	private string _certain_drop; 
	private string _bash_draw; 
	/// <summary>
	/// _draw_times and _sup_draw_times are counts stored apart from the strings beside them, so
	/// setting a string does not change its count.
	/// </summary>
	private int _draw_times; 
	private string _sup_draw; 
	private int _sup_draw_times; 
	private string _bonus_interval; 
	private int _bonus_id; 

	public DropsTemplate(){}

	 public int id{
		get{
			return _id;
		}
		set{
			_id = value;
		}
	}

	 public int sys_id{
		get{
			return _sys_id;
		}
		set{
			_sys_id = value;
		}
	}

	 public string comment{
		get{
			return _comment;
		}
		set{
			_comment = value;
		}
	}

	 public int mode{
		get{
			return _mode;
		}
		set{
			_mode = value;
		}
	}

	 public string certain_drop{
		get{
			return _certain_drop;
		}
		set{
			_certain_drop = value;
		}
	}

	 public string bash_draw{
		get{
			return _bash_draw;
		}
		set{
			_bash_draw = value;
		}
	}

	 public int draw_times{
		get{
			return _draw_times;
		}
		set{
			_draw_times = value;
		}
	}

	 public string sup_draw{
		get{
			return _sup_draw;
		}
		set{
			_sup_draw = value;
		}
	}

	 public int sup_draw_times{
		get{
			return _sup_draw_times;
		}
		set{
			_sup_draw_times = value;
		}
	}

	 public string bonus_interval{
		get{
			return _bonus_interval;
		}
		set{
			_bonus_interval = value;
		}
	}

	 public int bonus_id{
		get{
			return _bonus_id;
		}
		set{
			_bonus_id = value;
		}
	}
}
