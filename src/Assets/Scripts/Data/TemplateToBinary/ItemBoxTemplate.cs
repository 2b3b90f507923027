/*
 * Holds one box record as plain get/set properties with no logic. Every field except desc is an
 * int, including is_reset, so flags and counts alike accept any integer.
 */
using UnityEngine;

public class ItemBoxTemplate
{
	private int _box_id; 
	private string _desc; 
	private int _one_click; 
	private int _ten_clicks; 
	private int _cool_time; 
	private int _free_times; 
	private int _is_reset; 
	private int _cost_type; 
	/// <summary>
	/// _one_drop and _ten_drop are plain ints beside _one_click and _ten_clicks, and nothing here
	/// ties each pair together or checks the values.
	/// </summary>
	private int _one_drop; 
	private int _ten_drop; 

	public ItemBoxTemplate(){}

	 public int box_id{
		get{
			return _box_id;
		}
		set{
			_box_id = value;
		}
	}

	 public string desc{
		get{
			return _desc;
		}
		set{
			_desc = value;
		}
	}

	 public int one_click{
		get{
			return _one_click;
		}
		set{
			_one_click = value;
		}
	}

	 public int ten_clicks{
		get{
			return _ten_clicks;
		}
		set{
			_ten_clicks = value;
		}
	}

	 public int cool_time{
		get{
			return _cool_time;
		}
		set{
			_cool_time = value;
		}
	}

	 public int free_times{
		get{
			return _free_times;
		}
		set{
			_free_times = value;
		}
	}

	 public int is_reset{
		get{
			return _is_reset;
		}
		set{
			_is_reset = value;
		}
	}

	 public int cost_type{
		get{
			return _cost_type;
		}
		set{
			_cost_type = value;
		}
	}

	 public int one_drop{
		get{
			return _one_drop;
		}
		set{
			_one_drop = value;
		}
	}

	 public int ten_drop{
		get{
			return _ten_drop;
		}
		set{
			_ten_drop = value;
		}
	}
}
