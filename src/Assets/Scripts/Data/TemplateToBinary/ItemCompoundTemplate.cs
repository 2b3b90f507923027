/*
 * Holds a template_id, an int cost and an unparsed required_items string, all as plain properties
 * with no checks.
 */
using UnityEngine;

public class ItemCompoundTemplate
{
	private int _template_id; 
	private int _cost; 
	private string _required_items; 

	public ItemCompoundTemplate(){}

	 public int template_id{
		get{
			return _template_id;
		}
		set{
			_template_id = value;
		}
	}

	 public int cost{
		get{
			return _cost;
		}
		set{
			_cost = value;
		}
	}

	 public string required_items{
		get{
			return _required_items;
		}
		set{
			_required_items = value;
		}
	}
}
