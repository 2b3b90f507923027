/*
 * Holds one hero's data as plain mutable state. Each private field is read and written only
 * through a matching public property: the getter returns the field and the setter stores the
 * incoming value unchanged. The constructor does nothing, so until a setter runs every int reads 0
 * and every string and the list read null. Nothing here checks ranges, parses text or keeps fields
 * consistent with one another. The field set matches HeroTemplate member for member, but the two
 * are separate types with no conversion between them.
 */
using UnityEngine;
using System.Collections.Generic;

public class DemoHeroTemplate
{
	private int _template_id; 
	private int _star_level; 
	private string _name; 
	private int _icon; 
	private int _sex; 
	private int _model; 
	private string _show_arg; 
	private int _category; 
	private int _ability_category; 
	private int _position; 
	private int _attack_distance; 
	private string _action_sequence; 
	/// <summary>
	/// _skill_list, _attribute and _attribute_grow are single strings, not collections, so any
	/// structure inside them is left for the reader of the record to interpret.
	/// </summary>
	private string _skill_list; 
	private int _soul_stone; 
	private int _stone_amount; 
	private int _soul_position; 
	private string _attribute; 
	private string _attribute_grow; 
	private string _introduction; 
	private string _dialogue; 
	private string _stone_from; 
	/// <summary>
	/// This list is a separate field from _stone_from, and setting one does not update the other.
	/// Code that fills stone_from has to fill this list too if the two are expected to agree.
	/// </summary>
	private List<string> _stone_from_1dList; 
	private int _card2stone; 
	private int _race_type; 

	public DemoHeroTemplate(){}

	 public int template_id{
		get{
			return _template_id;
		}
		set{
			_template_id = value;
		}
	}

	 public int star_level{
		get{
			return _star_level;
		}
		set{
			_star_level = value;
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

	 public int icon{
		get{
			return _icon;
		}
		set{
			_icon = value;
		}
	}

	 public int sex{
		get{
			return _sex;
		}
		set{
			_sex = value;
		}
	}

	 public int model{
		get{
			return _model;
		}
		set{
			_model = value;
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

	 public int category{
		get{
			return _category;
		}
		set{
			_category = value;
		}
	}

	 public int ability_category{
		get{
			return _ability_category;
		}
		set{
			_ability_category = value;
		}
	}

	 public int position{
		get{
			return _position;
		}
		set{
			_position = value;
		}
	}

	 public int attack_distance{
		get{
			return _attack_distance;
		}
		set{
			_attack_distance = value;
		}
	}

	 public string action_sequence{
		get{
			return _action_sequence;
		}
		set{
			_action_sequence = value;
		}
	}

	 public string skill_list{
		get{
			return _skill_list;
		}
		set{
			_skill_list = value;
		}
	}

	 public int soul_stone{
		get{
			return _soul_stone;
		}
		set{
			_soul_stone = value;
		}
	}

	 public int stone_amount{
		get{
			return _stone_amount;
		}
		set{
			_stone_amount = value;
		}
	}

	 public int soul_position{
		get{
			return _soul_position;
		}
		set{
			_soul_position = value;
		}
	}

	 public string attribute{
		get{
			return _attribute;
		}
		set{
			_attribute = value;
		}
	}

	 public string attribute_grow{
		get{
			return _attribute_grow;
		}
		set{
			_attribute_grow = value;
		}
	}

	 public string introduction{
		get{
			return _introduction;
		}
		set{
			_introduction = value;
		}
	}

	 public string dialogue{
		get{
			return _dialogue;
		}
		set{
			_dialogue = value;
		}
	}

	 public string stone_from{
		get{
			return _stone_from;
		}
		set{
			_stone_from = value;
		}
	}

	 /// <summary>
	 /// The getter returns the stored list reference itself, so a caller that adds or removes items
	 /// changes this record's list.
	 /// </summary>
	 public List<string> stone_from_1dList{
		get{
			return _stone_from_1dList;
		}
		set{
			_stone_from_1dList = value;
		}
	}

	 public int card2stone{
		get{
			return _card2stone;
		}
		set{
			_card2stone = value;
		}
	}

	 public int race_type{
		get{
			return _race_type;
		}
		set{
			_race_type = value;
		}
	}
}
