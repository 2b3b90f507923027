/*
 * Holds one chapter entry through plain get/set properties over private fields. Setters keep
 * whatever value arrives, unset ints read 0 and name reads null until assigned.
 */
using UnityEngine;

public class DragonCallChapterTemplate
{
	private int _battle_type; 
	private int _chapter_id; 
	private string _name; 
	private int _map_id; 
	private int _monster_group_id; 

	public DragonCallChapterTemplate(){}

	 public int battle_type{
		get{
			return _battle_type;
		}
		set{
			_battle_type = value;
		}
	}

	 public int chapter_id{
		get{
			return _chapter_id;
		}
		set{
			_chapter_id = value;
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
