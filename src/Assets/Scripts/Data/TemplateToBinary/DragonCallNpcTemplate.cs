/*
 * Holds four int settings for an NPC entry in plain get/set properties. Nothing checks week_day or
 * the buff numbers, and each reads 0 until set.
 */
using UnityEngine;

public class DragonCallNpcTemplate
{
	private int _week_day; 
	private int _npc_template_id; 
	private int _guard_buff; 
	private int _bless_buff; 

	public DragonCallNpcTemplate(){}

	 public int week_day{
		get{
			return _week_day;
		}
		set{
			_week_day = value;
		}
	}

	 public int npc_template_id{
		get{
			return _npc_template_id;
		}
		set{
			_npc_template_id = value;
		}
	}

	 public int guard_buff{
		get{
			return _guard_buff;
		}
		set{
			_guard_buff = value;
		}
	}

	 public int bless_buff{
		get{
			return _bless_buff;
		}
		set{
			_bless_buff = value;
		}
	}
}
