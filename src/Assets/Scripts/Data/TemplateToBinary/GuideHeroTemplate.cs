/*
 * Holds a model number, a name and show_arg text as plain get/set properties. The strings stay
 * null and model stays 0 until set.
 */
using UnityEngine;

public class GuideHeroTemplate
{
	private int _model; 
	private string _name; 
	private string _show_arg; 

	public GuideHeroTemplate(){}

	 public int model{
		get{
			return _model;
		}
		set{
			_model = value;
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

	 public string show_arg{
		get{
			return _show_arg;
		}
		set{
			_show_arg = value;
		}
	}
}
