/*
 * Holds one monster group record as plain get/set properties. monster_list stays one unparsed
 * string, level is an unchecked int, and unset strings read null.
 */
using UnityEngine;

public class MonsterGroupTemplate
{
	private int _group_id; 
	private string _name; 
	private string _pic; 
	/// <summary>
	/// _level accepts any int, including 0 or negative values.
	/// </summary>
	private int _level; 
	private string _monster_list; 
	private string _description; 

	public MonsterGroupTemplate(){}

	 public int group_id{
		get{
			return _group_id;
		}
		set{
			_group_id = value;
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

	 public string pic{
		get{
			return _pic;
		}
		set{
			_pic = value;
		}
	}

	 public int level{
		get{
			return _level;
		}
		set{
			_level = value;
		}
	}

	 public string monster_list{
		get{
			return _monster_list;
		}
		set{
			_monster_list = value;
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
}
