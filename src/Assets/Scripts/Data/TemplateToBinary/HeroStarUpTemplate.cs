using UnityEngine;

/// <summary>
/// Holds one star-up record as int properties over private fields. Setters store values unchanged,
/// so nothing stops a negative cost or amount, and each field reads 0 until set.
/// </summary>
public class HeroStarUpTemplate
{
	private int _template_id; 
	private int _star_level; 
	private int _soul_stone; 
	private int _stone_amount; 
	private int _star_up_cost; 

	public HeroStarUpTemplate(){}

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

	 public int star_up_cost{
		get{
			return _star_up_cost;
		}
		set{
			_star_up_cost = value;
		}
	}
}
