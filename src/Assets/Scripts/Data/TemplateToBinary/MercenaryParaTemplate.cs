/*
 * Keeps open_time and end_time as raw strings, with no time parsing or ordering check in this
 * class.
 */
using UnityEngine;

public class MercenaryParaTemplate
{
	private string _open_time; 
	private string _end_time; 

	public MercenaryParaTemplate(){}

	 public string open_time{
		get{
			return _open_time;
		}
		set{
			_open_time = value;
		}
	}

	 public string end_time{
		get{
			return _end_time;
		}
		set{
			_end_time = value;
		}
	}
}
