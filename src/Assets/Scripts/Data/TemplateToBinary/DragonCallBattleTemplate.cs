/*
 * Stores one battle entry as independent get/set properties with no validation. Unset ints read 0
 * and name reads null.
 */
using UnityEngine;

public class DragonCallBattleTemplate
{
	private int _battle_type; 
	/// <summary>
	/// week_day is a plain int with no range enforced, so any value a caller sets is kept.
	/// </summary>
	private int _week_day; 
	private int _instance_id; 
	private string _name; 
	private int _map_id; 
	private int _monster_group_id; 

	public DragonCallBattleTemplate(){}

	 public int battle_type{
		get{
			return _battle_type;
		}
		set{
			_battle_type = value;
		}
	}

	 public int week_day{
		get{
			return _week_day;
		}
		set{
			_week_day = value;
		}
	}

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

	 public int map_id{
		get{
			return _map_id;
		}
		set{
			_map_id = value;
		}
	}

	 public int monster_group_id{
		get{
			return _monster_group_id;
		}
		set{
			_monster_group_id = value;
		}
	}
}
