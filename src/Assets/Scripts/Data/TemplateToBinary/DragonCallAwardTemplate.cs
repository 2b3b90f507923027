/*
 * Pairs a battle_type number with its battle_award text through get/set properties that store
 * values as given, with no checks.
 */
using UnityEngine;

public class DragonCallAwardTemplate
{
	private int _battle_type; 
	private string _battle_award; 

	public DragonCallAwardTemplate(){}

	 public int battle_type{
		get{
			return _battle_type;
		}
		set{
			_battle_type = value;
		}
	}

	 public string battle_award{
		get{
			return _battle_award;
		}
		set{
			_battle_award = value;
		}
	}
}
