/*
 * Pairs a hero_lv with its exp value as two plain int properties that store whatever is set.
 */
using UnityEngine;

public class HeroExpTemplate
{
	private int _hero_lv; 
	private int _exp; 

	public HeroExpTemplate(){}

	 public int hero_lv{
		get{
			return _hero_lv;
		}
		set{
			_hero_lv = value;
		}
	}

	 public int exp{
		get{
			return _exp;
		}
		set{
			_exp = value;
		}
	}
}
