/*
 * Holds one item record as plain get/set properties over private fields, doing nothing beyond
 * storing and returning values. Text entries such as attribute, drop, instances_id and the effect
 * strings stay unparsed, and int entries have no range checks. Unset ints read 0 and unset strings
 * read null.
 */
using UnityEngine;

public class ItemTemplate
{
	private int _template_id; 
	private string _name; 
	private int _icon; 
	private string _tips; 
	private int _quality; 
	private int _category; 
	private int _hero_level; 
	private string _show_effect; 
	private string _use_effect; 
	private int _enchant_exp; 
	private int _sequence; 
	/// <summary>
	/// _drop_id is an int while _drop is a string. The two are stored independently, so setting one
	/// leaves the other unchanged.
	/// </summary>
	private int _drop_id; 
	private int _sell_price; 
	private string _attribute; 
	private string _drop; 
	/// <summary>
	/// _instances_id is a string despite its name, so it cannot be compared with
	/// InstanceTemplate.instance_id, an int, without parsing.
	/// </summary>
	private string _instances_id; 
	private string _enchant_attribute; 
	/// <summary>
	/// _can_use is an int, so any value is accepted, not just 0 or 1.
	/// </summary>
	private int _can_use; 
	private string _use_description; 

	public ItemTemplate(){}

	 public int template_id{
		get{
			return _template_id;
		}
		set{
			_template_id = value;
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

	 public string tips{
		get{
			return _tips;
		}
		set{
			_tips = value;
		}
	}

	 public int quality{
		get{
			return _quality;
		}
		set{
			_quality = value;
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

	 public int hero_level{
		get{
			return _hero_level;
		}
		set{
			_hero_level = value;
		}
	}

	 public string show_effect{
		get{
			return _show_effect;
		}
		set{
			_show_effect = value;
		}
	}

	 public string use_effect{
		get{
			return _use_effect;
		}
		set{
			_use_effect = value;
		}
	}

	 public int enchant_exp{
		get{
			return _enchant_exp;
		}
		set{
			_enchant_exp = value;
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

	 public int drop_id{
		get{
			return _drop_id;
		}
		set{
			_drop_id = value;
		}
	}

	 public int sell_price{
		get{
			return _sell_price;
		}
		set{
			_sell_price = value;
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

	 public string drop{
		get{
			return _drop;
		}
		set{
			_drop = value;
		}
	}

	 public string instances_id{
		get{
			return _instances_id;
		}
		set{
			_instances_id = value;
		}
	}

	 public string enchant_attribute{
		get{
			return _enchant_attribute;
		}
		set{
			_enchant_attribute = value;
		}
	}

	 public int can_use{
		get{
			return _can_use;
		}
		set{
			_can_use = value;
		}
	}

	 public string use_description{
		get{
			return _use_description;
		}
		set{
			_use_description = value;
		}
	}
}
