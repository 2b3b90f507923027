/*
 * Holds shop templates, cached shop replies per shop id, and the flags that drive the shop views
 * and the trader tip. Setting shopType immediately requests that shop's info, so OpenMainPanel and
 * OpenView fire REQUIRED_SHOP_INFO before eventOpenView. Request methods wrap protobuf messages in
 * REQUIRED_ events. UpdateShopInfo and UpdateTraderShow store server results and fire UPDATE_
 * events.
 */
using Interface.Base;
using System.Collections.Generic;
using pb;
using UnityEngine;

public class ShopModel : EventDispatcher, IModel
{
	public static string REQUIRED_SHOP_STATE = "REQUIRED_SHOP_STATE";
	public static string REQUIRED_SHOP_INFO = "REQUIRED_SHOP_INFO";
	public static string REQUIRED_REFRESH = "REQUIRED_REFRESH";
	public static string REQUIRED_BUY = "REQUIRED_BUY";

	public static string UPDATE_SHOP_INFO = "UPDATE_SHOP_INFO";
	public static string REQUIRED_TRADER_SHOW = "REQUIRED_TRADER_SHOW";
	public static string UPDATE_TRADER_SHOW = "UPDATE_TRADER_SHOW";
	public static string UPDATE_TRADER_TIP_SHOW = "UPDATE_TRADER_TIP_SHOW";

	//商店类型: 1黑市 2地精商人 3公会商店 4海盗秘宝 5符文商店
	public const int TYPE_LEAGUE = 3;
	public const int TYPE_MYSTERY = 4;
	public const int TYPE_RUNE_SHOP = 5;

	public Dictionary<string, object> shopTemplateDic;
	public Dictionary<string, object> shopItemTemplateDic;
	public Dictionary<string, object> shopRefreshTemplateDic;
	public ViewInfo viewInfo = new ViewInfo();
	public Dictionary<int, sc_15001> shopInfoDic = new Dictionary<int, sc_15001>();

	private int _shopType;
	public int infoShopType;
	public int infoGoodsId;
	public bool isFindPanelShow;
	public bool traderShow;
	public bool isShowTraderPop;
	public int traderAwayTime;

	public bool isShowNpcTip;
	public int showNpcTipType;
	public bool isRefreshHs;
	public int refreshTimeHs;
	public int Id
	{
		get { return (int)EnumModel.Id.shop; }     	
	}

	public ShopTemplate GetShopTemplate(int id)
	{
		return (ShopTemplate)(shopTemplateDic[ id +""]);
	}

	/// <summary>
	/// Keys combine goods id and shop type, so goods 20 in shop type 3 reads "20_3". Unlike
	/// GetShopRefreshTemplate, a missing key throws instead of returning null.
	/// </summary>
	public ShopItemTemplate GetShopItemTemplate( int goodsId, int shopType)
	{
		return (ShopItemTemplate)(shopItemTemplateDic[ goodsId + "_" + shopType]);
	}

	public ShopRefreshTemplate GetShopRefreshTemplate(int id, int times)
	{
		if (!shopRefreshTemplateDic.ContainsKey (id + "_" + times)) {
			return null;
		}
		else{
			return (ShopRefreshTemplate)(shopRefreshTemplateDic[ id + "_" + times]);
		}
	}
	public int shopType
	{
		get{return _shopType;}
		// Every assignment sends a request, even when the type is unchanged. Type 0 is stored but
		// sends nothing, because RequiredShopInfo returns early.
		set{
			
			_shopType = value;
			RequiredShopInfo (_shopType);
		}
	}
	public void OpenView()
	{
		OpenMainPanel (1);
	}
	public void OpenMainPanel(int shopType)
	{
		this.shopType = shopType;
		viewInfo.viewType = "mainPanel";
		DispatchEvent(new CustomEvent("eventOpenView"));
	}  

	public void OpenInfoPanel( bool isShow)
	{
		viewInfo.isShow = isShow;
		viewInfo.viewType = "infoPanel";
		DispatchEvent(new CustomEvent("eventOpenView"));
	}

	public void OpenFindPanel(bool isShow)
	{
		isFindPanelShow = isShow;
		viewInfo.isShow = isShow;
		viewInfo.viewType = "findPanel";
		DispatchEvent(new CustomEvent("eventOpenView"));
	}

	public void RequiredHsTipState()
	{
		// Only shop type 1 has this state request; other types do nothing.
		if (shopType == 1) {
			cs_15005 cs_sw = new cs_15005 ();
			DispatchEvent (new CustomEvent (REQUIRED_SHOP_STATE, cs_sw));
		}
	}
	public void RequiredShopInfo(int shopId)
	{
		cs_15001 cs_sw = new cs_15001 ();
		cs_sw.shop_id = shopId;
		// Shop id 0 builds the message but returns before dispatching, so no request goes out.
		if (shopId == 0) {
			return;
		}
		DispatchEvent (new CustomEvent (REQUIRED_SHOP_INFO, cs_sw));
	}
	public void RequiredRefresh(int shopId)
	{
		cs_15002 cs_sw = new cs_15002 ();
		cs_sw.shop_id = shopId;
		DispatchEvent (new CustomEvent (REQUIRED_REFRESH, cs_sw));
	}
	public void RequiredBuy(int shopId, int goodsId)
	{
		cs_15003 cs_sw = new cs_15003 ();
		cs_sw.shop_id = shopId;
		cs_sw.goods_id = goodsId;
		DispatchEvent (new CustomEvent (REQUIRED_BUY, cs_sw));
	}
	public void RequiredTraderShow()
	{
		DispatchEvent (new CustomEvent (REQUIRED_TRADER_SHOW));
	}
	internal void UpdateShopInfo(sc_15001 sc15001)
	{
		// Replaces any earlier reply cached for the same shop id.
		shopInfoDic[sc15001.shop_id] = sc15001;
		DispatchEvent (new CustomEvent (UPDATE_SHOP_INFO));
		// The refresh flag and time for shop 1 are set after UPDATE_SHOP_INFO has fired, so
		// handlers of that event still see the previous values.
		if (sc15001.shop_id == 1) {
			isRefreshHs = true;
			refreshTimeHs = shopInfoDic [1].refresh_time;
		}
	}
	public void UpdateTraderShow(bool traderShow, int awayTime, bool isShowTraderPop)
	{
		this.traderShow = traderShow;
		traderAwayTime = awayTime;
		this.isShowTraderPop = isShowTraderPop;
		DispatchEvent (new CustomEvent (UPDATE_TRADER_SHOW));
		// The tip flag mirrors isShowTraderPop and is tagged as type 2. It is set after
		// UPDATE_TRADER_SHOW, so only UPDATE_TRADER_TIP_SHOW listeners see the new tip values.
		isShowNpcTip = isShowTraderPop;
		showNpcTipType = 2;
		DispatchEvent (new CustomEvent (UPDATE_TRADER_TIP_SHOW));
	}
	
}
