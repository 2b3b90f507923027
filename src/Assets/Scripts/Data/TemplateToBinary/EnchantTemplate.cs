/*
 * Holds one enchant record as plain get/set properties with no checks. exp_list is kept as a
 * single unparsed string beside the integer fields, and every field reads its default until set.
 */
using UnityEngine;

public class EnchantTemplate
{
	private int _quality; 
	private int _limit_level; 
	private string _exp_list; 
	private int _copper; 
	private int _crystal; 

	public EnchantTemplate(){}

	 public int quality{
		get{
			return _quality;
		}
		set{
			_quality = value;
		}
	}

	 public int limit_level{
		get{
			return _limit_level;
		}
		set{
			_limit_level = value;
		}
	}

	 public string exp_list{
		get{
			return _exp_list;
		}
		set{
			_exp_list = value;
		}
	}

	 public int copper{
		get{
			return _copper;
		}
		set{
			_copper = value;
		}
	}

	 public int crystal{
		get{
			return _crystal;
		}
		set{
			_crystal = value;
		}
	}
}
