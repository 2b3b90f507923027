/*
 * Holds eight int properties for one hero entry, with no logic. star_1 through star_5 are separate
 * fields rather than an array, so code that loops over star levels has to pick each property by
 * name.
 */
using UnityEngine;

public class HeroTranslateTemplate
{
	private int _hero_id; 
	private int _hero_card_id; 
	private int _herostone_id; 
	/// <summary>
	/// Each star_ field reads 0 until set, and nothing enforces an order among them.
	/// </summary>
	private int _star_1; 
	private int _star_2; 
	private int _star_3; 
	private int _star_4; 
	private int _star_5; 

	public HeroTranslateTemplate(){}

	 public int hero_id{
		get{
			return _hero_id;
		}
		set{
			_hero_id = value;
		}
	}

	 public int hero_card_id{
		get{
			return _hero_card_id;
		}
		set{
			_hero_card_id = value;
		}
	}

	 public int herostone_id{
		get{
			return _herostone_id;
		}
		set{
			_herostone_id = value;
		}
	}

	 public int star_1{
		get{
			return _star_1;
		}
		set{
			_star_1 = value;
		}
	}

	 public int star_2{
		get{
			return _star_2;
		}
		set{
			_star_2 = value;
		}
	}

	 public int star_3{
		get{
			return _star_3;
		}
		set{
			_star_3 = value;
		}
	}

	 public int star_4{
		get{
			return _star_4;
		}
		set{
			_star_4 = value;
		}
	}

	 public int star_5{
		get{
			return _star_5;
		}
		set{
			_star_5 = value;
		}
	}
}
