/*
 * Holds the shake feature's view state, its cost and VIP template tables, and the latest server
 * data, and turns UI calls into events. Request methods wrap a new protobuf message in a REQUIRED_
 * event for another component to send. The Update methods store the reply and fire the matching
 * UPDATE_ event. Opening either panel first sets isStopShake to true, so EVENT_SHAKE_STATE fires
 * before eventOpenView.
 */
using Interface.Base;
using pb;
using System.Collections.Generic;

public class ShakeModel : EventDispatcher, IModel
{
	public static string REQUIRED_SHAKE_INFO = "REQUIRED_SHAKE_INFO";
	public static string REQUIRED_SHAKE = "REQUIRED_SHAKE";
	public static string UPDATE_SHAKE_INFO = "UPDATE_SHAKE_INFO";
	public static string UPDATE_SHAKE_AWARD = "UPDATE_SHAKE_AWARD";
	public static string EVENT_SHAKE_STATE = "EVENT_SHAKE_STATE";
	public static string EVENT_CLOSE_AWARD_PANEL = "EVENT_CLOSE_AWARD_PANEL";
	public ViewInfo viewInfo = new ViewInfo();
	public Dictionary<string, object> shakeCostTemplateDic;
	public Dictionary<string, object> vipTemplateDic;

	private bool _isCanShake;
	public bool isStopShake{
		get{return _isCanShake; }
		set{_isCanShake = value; DispatchEvent (new CustomEvent (EVENT_SHAKE_STATE));}
	}
	public int Id
	{
		get { return (int)EnumModel.Id.shake; }     	
	}

	/// <summary>
	/// Keys are the times count as text, so 3 reads "3". A missing entry shows a message and
	/// returns null.
	/// </summary>
	public ShakeCostTemplate GetShakeCostTemplate(int times)
	{
		if( shakeCostTemplateDic.ContainsKey( times +""))
		{
			ShakeCostTemplate shakeCostTemplate = (ShakeCostTemplate)(shakeCostTemplateDic[times +""]);
			return shakeCostTemplate;
		}
		else
		{
			GameUITools.ShowMsg ("未配表，感觉整个人萌萌哒！");
			return null;
		}

	}

	/// <summary>
	/// Uses the dictionary indexer, so a level missing from vipTemplateDic throws
	/// KeyNotFoundException instead of returning null.
	/// </summary>
	public VipTemplate GetVipTemplate(int lv)
	{
		return (VipTemplate)vipTemplateDic[ lv.ToString ()];
	}
	public void OpenMainPanel(bool isShow)
	{
		isStopShake = true;
		viewInfo.isShow = isShow;
		viewInfo.viewType = "mainPanel";
		DispatchEvent(new CustomEvent("eventOpenView"));
	}  

	public void OpenAwardPanel(bool isShow = true)
	{
		isStopShake = true;
		viewInfo.isShow = isShow;
		viewInfo.viewType = "awardPanel";
		DispatchEvent(new CustomEvent("eventOpenView"));
		// Closing fires EVENT_CLOSE_AWARD_PANEL as well, after eventOpenView.
		if (!isShow) {
			DispatchEvent (new CustomEvent (EVENT_CLOSE_AWARD_PANEL));	
		}
	}
	internal void RequiredShakeInfo()
	{
		cs_15200 cs_sw = new cs_15200();
		DispatchEvent (new CustomEvent (REQUIRED_SHAKE_INFO, cs_sw));
	}
	public int currShakeTimes;
	internal void RequiredShake()
	{
		cs_15201 cs_sw = new cs_15201();
		// The caller must set currShakeTimes before this request, because it is copied into the
		// message as shake_times.
		cs_sw.shake_times = currShakeTimes;
		DispatchEvent (new CustomEvent (REQUIRED_SHAKE, cs_sw));
	}
	public int times;
	public List<int> blows;
	internal void UpdateShakeInfo(sc_15200 sc15200)
	{
		times = sc15200.times;
		DispatchEvent (new CustomEvent (UPDATE_SHAKE_INFO));
	}
	internal void UpdateShakeAward(sc_15201 sc15201)
	{
		blows = sc15201.times;
		DispatchEvent (new CustomEvent (UPDATE_SHAKE_AWARD));
	}
}
