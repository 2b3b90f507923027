/*
 * Holds one instance record as plain get/set properties over private fields, with nothing beyond
 * the accessors and an empty constructor. Award, monster group, drop list and position data arrive
 * as single strings and are not split or checked here. Counts such as challenge_times and the
 * vigour costs are ints with no range enforced. Unset ints read 0 and unset strings read null.
 */
using UnityEngine;

public class InstanceTemplate
{
	private int _instance_id; 
	private string _name; 
	private int _instance_type; 
	/// <summary>
	/// _charter is an int that sits beside the _charter_name string. The two are set separately,
	/// and nothing keeps them in step.
	/// </summary>
	private int _charter; 
	private string _charter_name; 
	private int _sequence; 
	private int _challenge_times; 
	private int _win_vigour; 
	private int _lost_vigour; 
	/// <summary>
	/// _process is an int while _require_process is a string, so the two cannot be compared
	/// directly without first parsing the string.
	/// </summary>
	private int _process; 
	private string _require_process; 
	private int _map_id; 
	private int _team_exp; 
	private int _hero_exp; 
	private string _common_award; 
	private string _boss_award; 
	private string _monster_group_list; 
	private string _description; 
	private string _item_position; 
	private string _background; 
	/// <summary>
	/// _icon is a string here, unlike the int icon fields of HeroTemplate and ItemTemplate.
	/// </summary>
	private string _icon; 
	private int _monsters_quality; 
	private string _show_drop_list; 
	/// <summary>
	/// _open_lv has no minimum enforced. Because 0 is both the default and an accepted value, an
	/// unset field cannot be told apart from a level of 0.
	/// </summary>
	private int _open_lv; 

	public InstanceTemplate(){}

	 public int instance_id{
		get{
			return _instance_id;
		}
		set{
			_instance_id = value;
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

	 public int instance_type{
		get{
			return _instance_type;
		}
		set{
			_instance_type = value;
		}
	}

	 public int charter{
		get{
			return _charter;
		}
		set{
			_charter = value;
		}
	}

	 public string charter_name{
		get{
			return _charter_name;
		}
		set{
			_charter_name = value;
		}
	}

	 public int sequence{
		get{
			return _sequence;
		}
		set{
			_sequence = value;
		}
	}

	 public int challenge_times{
		get{
			return _challenge_times;
		}
		set{
			_challenge_times = value;
		}
	}

	 public int win_vigour{
		get{
			return _win_vigour;
		}
		set{
			_win_vigour = value;
		}
	}

	 public int lost_vigour{
		get{
			return _lost_vigour;
		}
		set{
			_lost_vigour = value;
		}
	}

	 public int process{
		get{
			return _process;
		}
		set{
			_process = value;
		}
	}

	 public string require_process{
		get{
			return _require_process;
		}
		set{
			_require_process = value;
		}
	}

	 public int map_id{
		get{
			return _map_id;
		}
		set{
			_map_id = value;
		}
	}

	 public int team_exp{
		get{
			return _team_exp;
		}
		set{
			_team_exp = value;
		}
	}

	 public int hero_exp{
		get{
			return _hero_exp;
		}
		set{
			_hero_exp = value;
		}
	}

	 public string common_award{
		get{
			return _common_award;
		}
		set{
			_common_award = value;
		}
	}

	 public string boss_award{
		get{
			return _boss_award;
		}
		set{
			_boss_award = value;
		}
	}

	 public string monster_group_list{
		get{
			return _monster_group_list;
		}
		set{
			_monster_group_list = value;
		}
	}

	 public string description{
		get{
			return _description;
		}
		set{
			_description = value;
		}
	}

	 public string item_position{
		get{
			return _item_position;
		}
		set{
			_item_position = value;
		}
	}

	 public string background{
		get{
			return _background;
		}
		set{
			_background = value;
		}
	}

	 public string icon{
		get{
			return _icon;
		}
		set{
			_icon = value;
		}
	}

	 public int monsters_quality{
		get{
			return _monsters_quality;
		}
		set{
			_monsters_quality = value;
		}
	}

	 public string show_drop_list{
		get{
			return _show_drop_list;
		}
		set{
			_show_drop_list = value;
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
}
