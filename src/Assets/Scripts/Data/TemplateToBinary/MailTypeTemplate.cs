/*
 * Holds one mail entry as an int mail_id and three strings. Each is a plain property that stores
 * and returns its value unchanged, and unset strings read null.
 */
using UnityEngine;

public class MailTypeTemplate
{
	private int _mail_id; 
	private string _mail_from; 
	private string _mail_title; 
	private string _content; 

	public MailTypeTemplate(){}

	 public int mail_id{
		get{
			return _mail_id;
		}
		set{
			_mail_id = value;
		}
	}

	 public string mail_from{
		get{
			return _mail_from;
		}
		set{
			_mail_from = value;
		}
	}

	 public string mail_title{
		get{
			return _mail_title;
		}
		set{
			_mail_title = value;
		}
	}

	 public string content{
		get{
			return _content;
		}
		set{
			_content = value;
		}
	}
}
