/*
 * Holds one guide step's settings as 42 private fields, each exposed through a public property
 * whose getter returns the field and whose setter stores the value unchanged. Apart from these
 * accessors there is only an empty constructor. Nothing here links previous_id to next_id,
 * evaluates the condition strings, or checks that flag-like fields hold only 0 or 1. Until a
 * setter runs, ints read 0 and strings read null, and a null condition string is a different value
 * from an empty one.
 */
using UnityEngine;

public class GuideTemplate
{
	private int _template_id; 
	/// <summary>
	/// _previous_id and _next_id are plain ints. The class does not check that they refer to
	/// existing records or that the two links agree in both directions.
	/// </summary>
	private int _previous_id; 
	private int _next_id; 
	private int _group; 
	private string _guide_name; 
	private string _target_name; 
	private string _panel_name; 
	/// <summary>
	/// _duplicate_target is stored as an int, not a bool, so any integer is accepted.
	/// </summary>
	private int _duplicate_target; 
	/// <summary>
	/// The twelve _condition_ fields are raw strings. This class never reads or combines them, so
	/// whether all must hold or any one is enough is not decided here.
	/// </summary>
	private string _condition_complete_chapter; 
	private string _condition_complete_quest; 
	private string _condition_level_up; 
	private string _condition_item_count; 
	private string _condition_guide_after; 
	private string _condition_hero_item_available; 
	private string _condition_hero_item_full; 
	private string _condition_hero_fury_full; 
	private string _condition_npc_visible; 
	private string _condition_equip_available_full; 
	private string _condition_chapter_difficulty; 
	private string _condition_story_follow; 
	/// <summary>
	/// _repeatable, _show_mask, _show_npc, _show_arrow, _ignore_miss, _break_battle,
	/// _click_anywhere and _hide_frame are ints rather than bools, so values other than 0 and 1
	/// pass through unchanged.
	/// </summary>
	private int _repeatable; 
	private int _show_mask; 
	private int _style; 
	/// <summary>
	/// _guide_time is a bare int with no unit or lower bound enforced here, so a negative value is
	/// stored as given.
	/// </summary>
	private int _guide_time; 
	private int _arrow_dir; 
	private string _npc_name; 
	private string _npc_icon; 
	private string _npc_dialog; 
	/// <summary>
	/// _npc_dialog_dir, like _arrow_dir, is a bare int, and this class defines and checks no set of
	/// directions.
	/// </summary>
	private int _npc_dialog_dir; 
	/// <summary>
	/// The _npc_diff_ pair, the _diff_ pair and the _frame_diff_ pair are separate signed ints.
	/// Each is stored independently, so changing one axis never changes the other.
	/// </summary>
	private int _npc_diff_x; 
	private int _npc_diff_y; 
	private int _diff_x; 
	private int _diff_y; 
	private int _show_npc; 
	/// <summary>
	/// _seq is just another int, and nothing here sorts or compares records by it.
	/// </summary>
	private int _seq; 
	private int _show_arrow; 
	private int _ignore_miss; 
	private int _break_battle; 
	private int _frame_diff_width; 
	private int _frame_diff_height; 
	private int _click_anywhere; 
	private int _hide_frame; 

	public GuideTemplate(){}

	 public int template_id{
		get{
			return _template_id;
		}
		set{
			_template_id = value;
		}
	}

	 public int previous_id{
		get{
			return _previous_id;
		}
		set{
			_previous_id = value;
		}
	}

	 public int next_id{
		get{
			return _next_id;
		}
		set{
			_next_id = value;
		}
	}

	 /// <summary>
	 /// group is set and read independently of previous_id and next_id, with no link between the
	 /// three in this class.
	 /// </summary>
	 public int group{
		get{
			return _group;
		}
		set{
			_group = value;
		}
	}

	 public string guide_name{
		get{
			return _guide_name;
		}
		set{
			_guide_name = value;
		}
	}

	 public string target_name{
		get{
			return _target_name;
		}
		set{
			_target_name = value;
		}
	}

	 public string panel_name{
		get{
			return _panel_name;
		}
		set{
			_panel_name = value;
		}
	}

	 public int duplicate_target{
		get{
			return _duplicate_target;
		}
		set{
			_duplicate_target = value;
		}
	}

	 /// <summary>
	 /// Returns the string as stored, which is null if it was never set.
	 /// </summary>
	 public string condition_complete_chapter{
		get{
			return _condition_complete_chapter;
		}
		set{
			_condition_complete_chapter = value;
		}
	}

	 public string condition_complete_quest{
		get{
			return _condition_complete_quest;
		}
		set{
			_condition_complete_quest = value;
		}
	}

	 public string condition_level_up{
		get{
			return _condition_level_up;
		}
		set{
			_condition_level_up = value;
		}
	}

	 public string condition_item_count{
		get{
			return _condition_item_count;
		}
		set{
			_condition_item_count = value;
		}
	}

	 public string condition_guide_after{
		get{
			return _condition_guide_after;
		}
		set{
			_condition_guide_after = value;
		}
	}

	 public string condition_hero_item_available{
		get{
			return _condition_hero_item_available;
		}
		set{
			_condition_hero_item_available = value;
		}
	}

	 public string condition_hero_item_full{
		get{
			return _condition_hero_item_full;
		}
		set{
			_condition_hero_item_full = value;
		}
	}

	 public string condition_hero_fury_full{
		get{
			return _condition_hero_fury_full;
		}
		set{
			_condition_hero_fury_full = value;
		}
	}

	 public string condition_npc_visible{
		get{
			return _condition_npc_visible;
		}
		set{
			_condition_npc_visible = value;
		}
	}

	 public string condition_equip_available_full{
		get{
			return _condition_equip_available_full;
		}
		set{
			_condition_equip_available_full = value;
		}
	}

	 public string condition_chapter_difficulty{
		get{
			return _condition_chapter_difficulty;
		}
		set{
			_condition_chapter_difficulty = value;
		}
	}

	 public string condition_story_follow{
		get{
			return _condition_story_follow;
		}
		set{
			_condition_story_follow = value;
		}
	}

	 public int repeatable{
		get{
			return _repeatable;
		}
		set{
			_repeatable = value;
		}
	}

	 public int show_mask{
		get{
			return _show_mask;
		}
		set{
			_show_mask = value;
		}
	}

	 public int style{
		get{
			return _style;
		}
		set{
			_style = value;
		}
	}

	 public int guide_time{
		get{
			return _guide_time;
		}
		set{
			_guide_time = value;
		}
	}

	 public int arrow_dir{
		get{
			return _arrow_dir;
		}
		set{
			_arrow_dir = value;
		}
	}

	 public string npc_name{
		get{
			return _npc_name;
		}
		set{
			_npc_name = value;
		}
	}

	 public string npc_icon{
		get{
			return _npc_icon;
		}
		set{
			_npc_icon = value;
		}
	}

	 public string npc_dialog{
		get{
			return _npc_dialog;
		}
		set{
			_npc_dialog = value;
		}
	}

	 public int npc_dialog_dir{
		get{
			return _npc_dialog_dir;
		}
		set{
			_npc_dialog_dir = value;
		}
	}

	 public int npc_diff_x{
		get{
			return _npc_diff_x;
		}
		set{
			_npc_diff_x = value;
		}
	}

	 public int npc_diff_y{
		get{
			return _npc_diff_y;
		}
		set{
			_npc_diff_y = value;
		}
	}

	 public int diff_x{
		get{
			return _diff_x;
		}
		set{
			_diff_x = value;
		}
	}

	 public int diff_y{
		get{
			return _diff_y;
		}
		set{
			_diff_y = value;
		}
	}

	 public int show_npc{
		get{
			return _show_npc;
		}
		set{
			_show_npc = value;
		}
	}

	 public int seq{
		get{
			return _seq;
		}
		set{
			_seq = value;
		}
	}

	 public int show_arrow{
		get{
			return _show_arrow;
		}
		set{
			_show_arrow = value;
		}
	}

	 public int ignore_miss{
		get{
			return _ignore_miss;
		}
		set{
			_ignore_miss = value;
		}
	}

	 public int break_battle{
		get{
			return _break_battle;
		}
		set{
			_break_battle = value;
		}
	}

	 public int frame_diff_width{
		get{
			return _frame_diff_width;
		}
		set{
			_frame_diff_width = value;
		}
	}

	 public int frame_diff_height{
		get{
			return _frame_diff_height;
		}
		set{
			_frame_diff_height = value;
		}
	}

	 public int click_anywhere{
		get{
			return _click_anywhere;
		}
		set{
			_click_anywhere = value;
		}
	}

	 public int hide_frame{
		get{
			return _hide_frame;
		}
		set{
			_hide_frame = value;
		}
	}
}
