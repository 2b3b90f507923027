/*
 * Holds the sign-in state: the signed count, today's flag, month data, and the hero template
 * exposed as MontHeroTemplate with its star and quality levels. It also holds the sign item
 * template table and the view info used by the sign panels. View methods set viewInfo and fire
 * either eventOpenView or EVENT_OPEN_SIGN_MAIN, request methods wrap protobuf messages in REQUIRE_
 * events, and updateInfo stores the server's counts without firing anything. The template manager
 * must be assigned before getHeroTemplateList or getHeroStarUpDic is called.
 */
using System.Collections.Generic;
using Interface.Base;
using pb;

public class SignModel : EventDispatcher, IModel
{
	public const string EVENT_OPEN_SIGN_VIEW                                    =   "eventOpenSignView";               //OPEN班港萌萌哒
	public const string EVENT_OPEN_SIGN_HELP                                    =   "eventOpenSignHelp";               //OPEN帮助萌萌哒
	public const string EVENT_OPEN_SIGN_REWARD                                  =   "eventOpenSignReward";             //OPEN领奖页萌萌哒
	public const string EVENT_CLOSE_SIGN_VIEW                                   =   "eventCloseSignView";              //关闭萌萌哒

	public const string EVENT_OPEN_SIGN_MAIN                                    =   "eventOpenSignMain";               //主页
	public const string ADD_GOODS                                               =   "addGoods";                        //每日领取物品添加
	public const string REQUIRE_SIGN_INFO                                       =   "requireSignInfo";                 //请求班港萌萌哒状态
	public const string REQUIRE_ADD_GOODS                                       =   "requireAddGoods";                 //请求领取奖励萌萌哒
	public const string REQUIER_ADD_HERO                                        =   "requierAddHero";                  //请求领取装备萌萌哒
	public const string UPDATE_MAIN_PANEL                                       =   "updateMainPanel";                 //刷新面板萌萌哒
	public const string  EVENT_OPEN_GOODS_INFO                                  =   "openGoodsInfo";                   //OPEN物品详情面板萌萌哒
	public const string  EVENT_Close_GOODS_INFO                                 =   "closeGoodsInfo";                  //关闭物品详情面板萌萌哒
	public const string EVENT_GET_HERO                                          =   "getHero";                      //拿到装备萌萌哒
	public const string EVENT_OPEN_HERO_INFO                                    =   "openHeroInfo";                    //装备详情面板萌萌哒
	public const string EVENT_CLOSE_INFOPANEL                                   =   "closeInfoPanel";                  //班港萌萌哒详情面板
	public const string EVENT_UPDATE_ITEM_COUNT                                 =   "eventUpdateItemCount";            //更新全部领取物品的数量萌萌哒

	public const string EVENT_SECOND_SIGN                                       =   "eventSecondSign";                 //OPEN双倍菠萝萌萌哒
	public const string EVENT_CLOSE_MAIN_PANEL                                  =   "eventCloseMainPanel";             //关闭面板萌萌哒
	public const string EVENT_UPDATE_WEEKHERO                                   =   "eventUpdateWeekHero";             //刷新萌萌哒
	public const string EVENT_CLOSE_RING                                        =   "eventCloseRing";                  //面包萌萌哒面板
	/// <summary>
	/// Written only by updateInfo and read through SignedTime.
	/// </summary>
	private int signed_times;//天
	/// <summary>
	/// An int flag rather than a bool; written only by updateInfo and read through Is_sign_today.
	/// </summary>
	private int is_sign_today;
	private int month;
	private int daysInMonth;//天

	private int monthHeroSignTime;
	/// <summary>
	/// Written only by OpenSignTip, which is the only way doubleLv changes.
	/// </summary>
	private int double_lv;//VIPlv
	private HeroTemplate monthHeroTemplate;
	private hero_info heroInfo;
	private int hero_qualityLv;
	private int starLv;
	public int item_count;
	public bool item_double;
	public bool item_vip_get;
	private TemplateManager _templateManager;
	public Dictionary<string, object> signItemTemplateDic;
	public bool awardIsHero;
	public ViewInfo viewInfo = new ViewInfo();

	public static string UPDATE_SIGN_GOODS_ICON = "UPDATE_SIGN_GOODS_ICON";

	//装备模型信息感觉整个人萌萌哒！
	public HeroTemplate MontHeroTemplate
	{
		get{ return monthHeroTemplate; }
		set{monthHeroTemplate = value;}
	}
	//VIP等级感觉整个人萌萌哒！
	public int doubleLv
	{
		get {return double_lv  ;}

	}
	//萌萌哒感觉整个人萌萌哒！
	public int Month
	{
		get{ return month;}
		set{ month = value;}

	}
	//当前月萌萌哒感觉整个人萌萌哒！
	public int DaysInMonth
	{
		get{ return daysInMonth;}
		set{ daysInMonth = value;}
	}
	//签到萌萌哒OPENABLE感觉整个人萌萌哒！
	public int MonthHeroSignTime
	{
		get{ return monthHeroSignTime;}
		set{ monthHeroSignTime = value;}
	}

	//签到天数感觉整个人萌萌哒！
	public int SignedTime
	{
		get{ return signed_times;}
	}
	//是否签到浓郁的感觉整个人萌萌哒！
	public int Is_sign_today
	{
		get{ return is_sign_today;}
	}
	//装备星级感觉整个人萌萌哒！
	public int StarLv
	{
		set{starLv = value;}
		get{return starLv;}
		
	}
	//装备品质感觉整个人萌萌哒！
	public int HeroQualityLv
	{
		set{hero_qualityLv = value;}
		get{return hero_qualityLv;}
	}
	public TemplateManager templateManager
	{
		set
		{
			_templateManager = value;
		}
	}
	public int Id
	{
		get { return (int)EnumModel.Id.sign; }     	
	}

	/// <summary>
	/// Keys are ids as text. A missing id returns null instead of throwing.
	/// </summary>
	public SignItemTemplate GetItemTemplate(int id)
	{
		if( signItemTemplateDic.ContainsKey(id +""))
		{
		return (SignItemTemplate)(signItemTemplateDic[id +""]);
		}
		return null;
	}

	public List<HeroTemplate> getHeroTemplateList()
	{
		List<HeroTemplate> result = _templateManager.GetTemplateList<HeroTemplate>();
		return result;
	}

	public Dictionary<string,object> getHeroStarUpDic()
	{
		Dictionary<string,object> result = _templateManager.GetTemplateMap<HeroStarUpTemplate>();
		return result;
	}

	/// <summary>
	/// Unlike the other open methods, this fires EVENT_OPEN_SIGN_MAIN instead of eventOpenView, and
	/// it forces isShow to true.
	/// </summary>
	public void OpenMainPanel()
	{
		viewInfo.isShow = true;
		viewInfo.viewType = "SignMain";
		DispatchEvent(new CustomEvent (EVENT_OPEN_SIGN_MAIN));
	}  

	/// <summary>
	/// Fires EVENT_UPDATE_ITEM_COUNT first and then the reward panel's eventOpenView, both carrying
	/// goodsId, in that order.
	/// </summary>
	public void OpenRewardPanel(int goodsId)
	{
		DispatchEvent (new CustomEvent (EVENT_UPDATE_ITEM_COUNT, goodsId));
		ShowRewardPanel (goodsId);
	}

	public void OpenHelpPanel()
	{
		viewInfo.viewType = "SignHelpPanel";
		DispatchEvent(new CustomEvent("eventOpenView"));
	}
	//更新萌萌哒
	public void updateInfo(int signed_times, int is_today_sign)
	{
		// Stores the server's values only. No event fires, so listeners learn of the change only
		// through some other event.
		this.signed_times = signed_times;
		this.is_sign_today = is_today_sign;
	}
	//请求班港萌萌哒感觉整个人萌萌哒！
	public void RequiredSignInfo()
	{
		cs_12101 cs_sw = new cs_12101();
		DispatchEvent (new CustomEvent (REQUIRE_SIGN_INFO, cs_sw));
	}
	//请求物品领取
	public void RequireGoodsAdd()
	{
		cs_12102 cs_sw = new cs_12102();
		DispatchEvent (new CustomEvent (REQUIRE_ADD_GOODS, cs_sw));
	}
	//请求萌萌哒感觉整个人萌萌哒！
	public void RequireHeroAdd(HeroInfo heroInfo)
	{
		// Sends the HeroInfo itself as the payload rather than a protobuf message like the other
		// requests.
		DispatchEvent (new CustomEvent (REQUIER_ADD_HERO, heroInfo));
	}

	/// <summary>
	/// Stores the given level before opening the tip view, so the view can read it from doubleLv.
	/// </summary>
	public void OpenSignTip(int doublelv)
	{
		double_lv = doublelv;
		viewInfo.viewType = "SignTips";
		DispatchEvent (new CustomEvent ("eventOpenView"));  
	}

	/// <summary>
	/// Only reached through OpenRewardPanel; the goods id goes along as the eventOpenView payload.
	/// </summary>
	private void ShowRewardPanel(int goodsId)
	{
		viewInfo.viewType = "SignRewardPanel";
		DispatchEvent (new CustomEvent ("eventOpenView",goodsId)); 
	}


}
