/*
 * Holds one equipment record as plain get/set properties. equip_list and attribute are kept as raw
 * strings and quality_lv and quality_up_cost as ints, with no checks or parsing.
 */
using UnityEngine;

public class HeroEquipTemplate
{
	private int _template_id; 
	private int _quality_lv; 
	private string _equip_list; 
	private int _quality_up_cost; 
	private string _attribute; 

	public HeroEquipTemplate(){}

	 public int template_id{
		get{
			return _template_id;
		}
		set{
			_template_id = value;
		}
	}

	 public int quality_lv{
		get{
			return _quality_lv;
		}
		set{
			_quality_lv = value;
		}
	}

	 public string equip_list{
		get{
			return _equip_list;
		}
		set{
			_equip_list = value;
		}
	}

	 public int quality_up_cost{
		get{
			return _quality_up_cost;
		}
		set{
			_quality_up_cost = value;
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
}
