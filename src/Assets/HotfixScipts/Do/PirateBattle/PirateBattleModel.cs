/*
 * Keeps pirate battle state taken from server messages: the island list, battle elements on the
 * current island, box state, gold and hero battle info. The Required* methods wrap a pb request
 * message as an event payload for listeners to send. The Update* methods store a reply and
 * announce the change. Opening views goes through the shared viewInfo: the Open* methods set its
 * type and fire eventOpenView with no payload, so listeners must read viewInfo. The string-keyed
 * template dictionaries must be assigned before lookups or sorting.
 */
using System;
using System.Collections.Generic;
using Interface.Base;
using Battle;

public class PirateBattleModel : EventDispatcher,IModel {
	
	public static int openLevel = 20;  
	
	public static string REQUIRED_LAND_INFO = "REQUIRED_LAND_INFO";
	public static string REQUIRED_ELEMENT_INFO = "REQUIRED_ELEMENT_INFO";
	public static string REQUIRED_HERO_INFO = "REQUIRED_HERO_INFO";
	public static string REQUIRED_OPEN_BOX = "REQUIRED_OPEN_BOX";
	public static string REQUIRED_REFRESH = "REQUIRED_REFRESH";
	public static string UPDATE_LAND_INFO = "UPDATE_LAND_INFO";
	public static string UPDATE_ELEMENT_INFO = "UPDATE_ELEMENT_INFO";
	public static string UPDATE_BATTLE_INFO = "UPDATE_BATTLE_INFO";
	public static string UPDATE_CAN_BATTLE_STATE = "UPDATE_CAN_BATTLE_STATE";
	public static string OPEN_VIEW = "eventOpenView";
	
	public ViewInfo viewInfo = new ViewInfo ();
	public Dictionary<string,object> boatTreasureTemplateDic;
	public Dictionary<string,object> vipTemplateDic;
	public Dictionary<string,object> boatTalkTemplateDic;
	public Dictionary<string,object> heroTemplateDic;
	public bool isOver;
	public int tagLandId;
	public List<pb.island_info> landInfos;
	public int refreshTimes;
	public int currLandId;
	public List<pb.battle_element> battleElements;
	public List<pb.battle_element> battleElementsShow;
	public int boxOpen;
	public long goldcoin;
	public List<pb.our_hero> battleHeroInfo;
	public bool isEnterScene;
	public bool isHeroTalk;
	public bool isCanBattle;

	public int Id {
		get{ return (int)EnumModel.Id.pirateBattle;}
	}
	
	/// <summary>
	/// Keys are the id in decimal text. A missing key, or a value of another type, gives null.
	/// </summary>
	public BoatTreasureTemplate GetBoatTreasureTemplate (int id)
	{
		if(boatTreasureTemplateDic.ContainsKey(id+string.Empty)){
			return boatTreasureTemplateDic[id+string.Empty] as BoatTreasureTemplate;
		}
		return null;
	}
	
	public VipTemplate GetVipTemplate (int id)
	{
		if (vipTemplateDic.ContainsKey (id + string.Empty)) {
			return vipTemplateDic[id+string.Empty] as VipTemplate;
		}
		return null;
	}

	public BoatTalkTemplate GetBoatTalkTemplate (int id)
	{
		if (boatTalkTemplateDic.ContainsKey (id + string.Empty)) {
			return boatTalkTemplateDic [id + string.Empty] as BoatTalkTemplate;
		} 
		return null;
	}
	
	/// <summary>
	/// The key is the template id and star level joined by an underscore, so 1001 and 3 give
	/// "1001_3". Unlike the other lookups this indexes directly, so a missing key throws
	/// KeyNotFoundException.
	/// </summary>
	public HeroTemplate GetHeroTemplate (int templateId, int starLv)
	{
		return heroTemplateDic [templateId + "_" + starLv] as HeroTemplate;
	}
	
	public void OpenMainPanel(bool isShow){
		viewInfo.isShow = isShow;
		viewInfo.viewType = "mainPanel";
		DispatchEvent (new CustomEvent("eventOpenView"));
	}
	
	/// <summary>
	/// Leaves viewInfo.isShow as the last OpenMainPanel call set it.
	/// </summary>
	public void OpenCurrLand(){
		viewInfo.viewType = "tagLand";
		DispatchEvent (new CustomEvent("eventOpenView"));
	}
	
	public void OpenLogPanel(){
		viewInfo.viewType = "logPanel";
		DispatchEvent (new CustomEvent("eventOpenView"));
	}

	internal void RequiredLandInfo ()
	{
		DispatchEvent (new CustomEvent (REQUIRED_LAND_INFO));
	}

	internal void RequiredElementInfo (int landId)
	{
		pb.cs_16102 info = new pb.cs_16102 ();
		info.islandno = landId;
		DispatchEvent (new CustomEvent (REQUIRED_ELEMENT_INFO, info));
	}

	internal void RequiredHeroInfo (List<long> heroIds)
	{
		pb.cs_11005 info = new pb.cs_11005 ();
		info.hero_list.AddRange (heroIds);
		DispatchEvent (new CustomEvent (REQUIRED_HERO_INFO, info));
	}

	internal void RequiredOpenBox (int landId)
	{
		pb.cs_16103 info = new pb.cs_16103 ();
		info.islandno = landId;
		DispatchEvent (new CustomEvent (REQUIRED_OPEN_BOX, info));
	}

	internal void RequiredRefresh ()
	{
		DispatchEvent (new CustomEvent (REQUIRED_REFRESH, null));
	}

    internal void UpdateLandInfo (pb.sc_16100 sc16100)
	{
		tagLandId = sc16100.islandno;
		isOver = false;
		if (tagLandId == 0) {
			tagLandId = 15;
			isOver = true;//已经走完所有岛屿
		}
		refreshTimes = sc16100.fresh_times;
		landInfos = sc16100.islands;
		// List.Sort reorders in place, and landInfos is the message's own list, so the message is
		// reordered too. The order is ascending by islandno.
		landInfos.Sort (SortLandInfo);
		DispatchEvent (new CustomEvent (UPDATE_LAND_INFO));
	}

	/// <summary>
	/// Ascending by islandno: returns 1 when x is larger and -1 when it is smaller.
	/// </summary>
	private int SortLandInfo (pb.island_info x, pb.island_info y)
	{
		if (y.islandno < x.islandno) {
			return 1;
		} else if (y.islandno > x.islandno) {
			return -1;
		} 
		return 0;
	}

	/// <summary>
	/// Linear search. landInfos stays null until UpdateLandInfo has run, and a foreach over null
	/// throws.
	/// </summary>
	public pb.island_info GetLandInfo (int landId)
	{
		foreach (pb.island_info info in landInfos) {
			if (info.islandno == landId) {
				return info;
			}
		}
		return null;
	}

    /// <summary>
    /// Both element lists are sorted in place by soul_position. heroTemplateDic must hold a
    /// template for every element's id and star level, or the sort fails.
    /// </summary>
    internal void UpdateElementInfo (pb.sc_16102 sc16102)
	{
		battleElements = sc16102.elements;
		battleElements.Sort (SortBattleElements);
		battleElementsShow = sc16102.show_elements;
		battleElementsShow.Sort (SortBattleElements);
		boxOpen = sc16102.open;
		currLandId = sc16102.islandno;
		goldcoin = sc16102.goldcoin;
		DispatchEvent (new CustomEvent (UPDATE_ELEMENT_INFO));
	}
	
	/// <summary>
	/// Orders ascending by the soul_position of each element's hero template, looked up by
	/// hero_tmplID and star_lv.
	/// </summary>
	private int SortBattleElements (pb.battle_element x, pb.battle_element y)
	{
		HeroTemplate xTemplate = GetHeroTemplate (x.hero_tmplID, x.star_lv);
		HeroTemplate yTemplate = GetHeroTemplate (y.hero_tmplID, y.star_lv);
		if (yTemplate.soul_position < xTemplate.soul_position) {
			return 1;
		} else if (yTemplate.soul_position > xTemplate.soul_position) {
			return -1;
		} 
		return 0;
	}

    internal void UpdateBattleInfo(List<pb.our_hero> battleHeroInfo)
	{
		this.battleHeroInfo = battleHeroInfo;
		DispatchEvent (new CustomEvent (UPDATE_BATTLE_INFO));
	}

	/// <summary>
	/// Linear search over battleElements, which is null until UpdateElementInfo has run.
	/// </summary>
	public pb.battle_element GetBattleElement(long heroId)
	{
		foreach (pb.battle_element element in battleElements) {
			if (element.hero_id == heroId){
				return element;
			}
		}
		return null;
	}
}
