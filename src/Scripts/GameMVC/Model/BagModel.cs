/*
 * Keeps the player's bag: every item by server item id in goodsDic, plus static item templates and
 * compound recipe templates, and turns UI and gameplay requests into events. Open* methods fill
 * the one shared viewInfo and dispatch eventOpenView. SellGoods, UseGoods, HCGoods, ClothEquip and
 * AddGoods wrap a pb request in an event for listeners to handle. UpdateGoods merges server item
 * records into goodsDic, then dispatches only the records in that update. Stock queries scan
 * goodsDic, IsCanCompose recurses through recipes using needComposeDic as a shared budget, and
 * GetItemDescribe formats template attributes into coloured text.
 */
using Interface.Base;
using System.Collections.Generic;
using pb;

public class BagModel : EventDispatcher, Interface.Base.IModel
{
	/// <summary>
	/// Single view descriptor reused by every Open* method. Each call overwrites only the fields it
	/// sets, so data or isShow from an earlier call stays in place; OpenUsePanel, for example,
	/// leaves the previous data.
	/// </summary>
	public ViewInfo viewInfo = new ViewInfo();
	public static string CLOTH_EQUIP = "CLOTH_EQUIP";
	public const string SELL_GOODS = "sellGoods";
	public const string USE_GOODS = "useGoods";
	public const string HC_GOODS = "hcGoods";
	public const string ADD_GOODS = "addGoods";
	public const string BAG_GOODS_UPDATE_LIST = "bagGoodsUpdateList";

	/// <summary>
	/// Item templates keyed by template id as a string. The field is static, shared by all
	/// instances, and must be filled before any lookup.
	/// </summary>
	public static Dictionary<string, object> itemTemplateDic = null;
	public Dictionary<string, object> itemCompoundTemplateDic = null;
	/// <summary>
	/// Every bag item seen so far, keyed by its server item id. UpdateGoods adds and refreshes
	/// entries; nothing in this class removes them.
	/// </summary>
	public Dictionary<long, GoodsInfo> goodsDic = new Dictionary<long, GoodsInfo>();
	/// <summary>
	/// Scratch stock budget for IsCanCompose, mapping template id to the count still unclaimed. It
	/// is shared across the method's recursive calls.
	/// </summary>
	private Dictionary<int, int> needComposeDic = new Dictionary<int, int>();
	public int heroUseExpIndex;
	public long heroIdUseExp;
    
    public int openItemType;
    public long usePanelItemId;
	public HeroInfo equipHeroInfo;
	public int equipPlace = 0;
	public int sellGoodsTempId;
	public int sellGoodsNum;
	public int useGoodsTempId;
	public int useGoodsTempNum;
	public List<GoodsInfo> surpassGoods;

	public int Id
	{
		get{ return (int)EnumModel.Id.bag; }
	}

	public static ItemTemplate GetItemTemplate(int id)
	{
		// The id is turned into its string key. An id with no entry makes the dictionary indexer
		// throw.
		return (ItemTemplate)itemTemplateDic[id + ""];
	}

	public ItemCompoundTemplate GetItemCompoundTemplate(string id)
	{
		if(itemCompoundTemplateDic.ContainsKey(id))
			return (ItemCompoundTemplate)itemCompoundTemplateDic[id];
		return null;
	}

	public void OpenMainPanel(int openItemType = 0)
	{		
        this.openItemType = openItemType;
		viewInfo.viewType = "mainPanel";
		DispatchEvent(new CustomEvent("eventOpenView"));
	}

	public void OpenInfoPanel(bool isShow, GoodsInfo goodsInfo=null)
	{
		viewInfo.isShow = isShow;
		viewInfo.viewType = "infoPanel";
		viewInfo.data = goodsInfo;
		DispatchEvent(new CustomEvent("eventOpenView"));
	}

	public void OpenSellPanel(GoodsInfo goodsInfo)
	{		
		viewInfo.viewType = "sellPanel";
		viewInfo.data = goodsInfo;
		DispatchEvent(new CustomEvent("eventOpenView"));
	}

	public void OpenUsePanel()
	{
		viewInfo.viewType = "usePanel";
		DispatchEvent(new CustomEvent("eventOpenView"));
	}

	public void OpenEquipPanel(GoodsInfo goodsInfo)
	{
        viewInfo.viewType = "equipPanel";
        viewInfo.data = goodsInfo;
        DispatchEvent(new CustomEvent("eventOpenView"));
	}

	public void OpenHcInfoPanel(bool isShow, int templateId=0, HeroInfo equipHeroInfo=null, int equipPlace=0)
	{
		// The hero and slot for the equip flow are kept on the model, while the panel receives
		// only the template id as data.
		this.equipHeroInfo = equipHeroInfo;
		this.equipPlace = equipPlace;

		viewInfo.isShow = isShow;
		viewInfo.viewType = "hcInfoPanel";
		viewInfo.data = templateId;
		DispatchEvent(new CustomEvent("eventOpenView"));
	}

	public void OpenHcPanel(int templateId)
	{		
		viewInfo.viewType = "hcPanel";
		viewInfo.data = templateId;
		DispatchEvent(new CustomEvent("eventOpenView"));
	}

    // 出售物品
	public void SellGoods(long itemId, int num)
	{
		// Only the amount is kept on the model; the request object goes to listeners as the event
		// data.
		sellGoodsNum = num;
		cs_12002 req = new cs_12002();
		req.item_id = itemId;
		req.amount = num;
		DispatchEvent(new CustomEvent(BagModel.SELL_GOODS, req));
	}

    // 使用物品
	public void UseGoods(long heroId, long useItemId, int useItemNum)
	{
		// The item must already be in goodsDic, because the lookup result is dereferenced. Its
		// template id and the count are stored before the request is dispatched.
		useGoodsTempId = GetGoodsInfoByItemId(useItemId).templateId;
		useGoodsTempNum = useItemNum;
		cs_12003 req = new cs_12003();
		req.item_id = useItemId;
		req.hero_id = heroId;
		req.user_num = useItemNum;
		DispatchEvent(new CustomEvent(BagModel.USE_GOODS, req));
	}

    // 合成物品
	public void HCGoods(int templateId)
	{
		cs_12004 req = new cs_12004();
		req.template_id = templateId;
		DispatchEvent(new CustomEvent(BagModel.HC_GOODS, req));
	}

    // 穿戴装备
	public void ClothEquip(int heroTemplateId, int equipPlace)
	{
		cs_13003 req = new cs_13003();
		req.template_id = heroTemplateId;
		req.equip_place = equipPlace;
		DispatchEvent(new CustomEvent(CLOTH_EQUIP, req));
	}

	public void AddGoods(int templateId, int num)
	{
		cs_12099 req = new cs_12099();
		req.template_id = templateId;
		req.amount = num;
		DispatchEvent(new CustomEvent(BagModel.ADD_GOODS, req));
	}

    // 更新物品
	public void UpdateGoods(List<item_info> itemList)
	{
		// Only the items in this update are sent to listeners, while goodsDic keeps every item
		// seen so far.
		Dictionary<long, GoodsInfo> tempDic = new Dictionary<long, GoodsInfo>();
		surpassGoods = null;
		foreach(item_info itemInfo in itemList)
		{
			GoodsInfo goodsInfo;
			if(!goodsDic.ContainsKey(itemInfo.item_id))
			{
				goodsInfo = new GoodsInfo();
				goodsInfo.itemTemplate = GetItemTemplate(itemInfo.template_id);
				goodsDic[itemInfo.item_id] = goodsInfo;
			}
			else
			{
				goodsInfo = goodsDic[itemInfo.item_id];
				if(itemInfo.amount > 999 && itemInfo.amount-goodsInfo.itemInfo.amount > 0)
				{
					if(surpassGoods == null)
					{
						surpassGoods = new List<GoodsInfo>();
					}
					surpassGoods.Add(goodsInfo);
				}
					
			}
			// The template is set once, when the entry is created; later updates only replace the
			// server record.
			goodsInfo.itemInfo = itemInfo;
			tempDic[itemInfo.item_id] = goodsInfo;	
		}

		DispatchEvent(new CustomEvent(BAG_GOODS_UPDATE_LIST, tempDic));
	}

	public int GetGoodsNum(int templateId)
	{
		// Sums amounts over every stack with that template, so stacks of 3 and 5 give 8. Returns 0
		// when there is none.
		int num = 0;
		foreach(GoodsInfo goodsInfo in goodsDic.Values)
		{
			if(goodsInfo.itemInfo.template_id == templateId)
			{
				num += goodsInfo.itemInfo.amount;
			}
		}
		return num;
	}

	public GoodsInfo GetGoodsInfoByItemId(long itemId)
	{
		// Linear scan over the values. Returns null when no item has that id.
		foreach(GoodsInfo goodsInfo in goodsDic.Values)
		{
			if(goodsInfo.itemInfo.item_id == itemId)
			{
				return goodsInfo;
			}
		}
		return null;
	}

	public GoodsInfo GetGoodsInfo(int templateId)
	{
		// Returns the first matching stack in dictionary enumeration order, or null.
		foreach(GoodsInfo goodsInfo in goodsDic.Values)
		{
			if(goodsInfo.itemInfo.template_id == templateId)
			{
				return goodsInfo;
			}
		}
		return null;
	}

	public bool IsCanCompose(int templateId, int num=1, bool isCurr=true)
	{
		// Checks whether num units of templateId can be built from current stock, composing
		// missing ingredients recursively. The top call (isCurr true) resets the budget. Recursive
		// calls pass false, so stock already claimed by earlier ingredients is not counted twice.
		// Returns false when the template has no recipe and true when its recipe lists nothing.
		if(isCurr)
			needComposeDic = new Dictionary<int, int>();
		ItemCompoundTemplate itemCompoundTemplate = GetItemCompoundTemplate(templateId + "");
		if(itemCompoundTemplate == null)
			return false;
		
		List<string[]> ingredientList = TemplateUtil.ParseFieldTo2DList(itemCompoundTemplate.required_items);

		bool result = true;
		foreach(string[] itemStr in ingredientList)
		{
			int tempId = int.Parse(itemStr[0]);
			// Each row is [template id, count per unit], and the count is multiplied by the number
			// of units wanted.
			int needNum = int.Parse(itemStr[1])*num;

			if(!needComposeDic.ContainsKey(tempId))
			{
				needComposeDic[tempId] = GetGoodsNum(tempId);
			}

			int haveNum = needComposeDic[tempId];
			// Claims what is available. Needing 2 with 5 on hand leaves 3; needing 4 with 1 on
			// hand leaves 0, and the missing 3 must be composed.
			needComposeDic[tempId] = needComposeDic[tempId] - (haveNum < needNum ? haveNum : needNum);

			// Recursion happens only on a shortfall. Any ingredient that cannot be built fails the
			// whole check.
			if(haveNum < needNum && !IsCanCompose(tempId, needNum-haveNum, false))
			{
				result = false;
				break;
			}
		}
		return result;
	}

	public int GetHcGoods(int templateId)
	{
		// Returns the template_id of the first recipe, in dictionary order, that lists templateId
		// as an ingredient. Returns 0 when no recipe uses it.
		foreach(ItemCompoundTemplate itemCompoundTemplate in itemCompoundTemplateDic.Values)	
		{
			List<string[]> ingredientList = TemplateUtil.ParseFieldTo2DList(itemCompoundTemplate.required_items);
			foreach(string[] itemStr in ingredientList)
			{
				int tempId = int.Parse(itemStr[0]);
				if(tempId == templateId)
				{
					return itemCompoundTemplate.template_id;
				}
			}
		}

		return 0;
	}
    /// <summary>
    /// 获取装备的属性描述
    /// </summary>
    /// <param name="templateId"></param>
    /// <param name="enchantLevel"></param>
    /// <returns></returns>
    public static string GetItemDescribe(int templateId, int enchantLevel = 0)
    {
        // Builds one line per base attribute: the name, then the value in white. When enchantLevel
        // is above 0 and the attribute has an enchant entry, a green bonus of enchant value times
        // level follows, so value 5 at level 3 gives +15. Colour tags are closed by [-].
        string str = string.Empty;
        ItemTemplate template = GetItemTemplate(templateId);

        // 没有属性
        if (template.attribute == string.Empty)
        {
            // An empty attribute field means no stats, so the plain tip text is returned instead.
            return template.tips;
        }

        // 基础属性
        Dictionary<string, string> attribute = new Dictionary<string, string>();
        List<string[]> list = TemplateUtil.ParseFieldTo2DList(template.attribute);
        foreach (string[] s in list)
        {
            // Rows are read as key in column 0 and value in column 2; the middle column is not
            // used here.
            attribute[s[0]] = s[2];
        }

        // 附魔属性
        Dictionary<string, string> enchantAttributeDic = new Dictionary<string, string>();
        // The literal "[]" marks no enchant stats. It leaves the dictionary empty, so no bonus is
        // shown.
        if (template.enchant_attribute != "[]")
        {
            List<string[]> list2 = TemplateUtil.ParseFieldTo2DList(template.enchant_attribute);
            foreach (string[] s in list2)
            {
                enchantAttributeDic[s[0]] = s[2];
            }
        }

        foreach (string key in attribute.Keys)
        {
            // Every attribute key must exist in ItemConst.ATTRIBUTE_NAME_DIC, or the indexer
            // throws.
            str += ItemConst.ATTRIBUTE_NAME_DIC[key];
            str += ":  " + "[ffffff]" + attribute[key] + "[-]";
            if (enchantLevel > 0 && enchantAttributeDic.ContainsKey(key))
            {
                str += "  " + "[00ff00]+" + int.Parse(enchantAttributeDic[key]) * enchantLevel + "[-]";
            }
            str += "\n";
        }
        return str;
    }
}

/// <summary>
/// Pairs one server item record with its item template. templateId reads from the template, so it
/// throws until itemTemplate is set.
/// </summary>
public class GoodsInfo
{

	private item_info _itemInfo;
	private ItemTemplate _itemTemplate;

	public GoodsInfo()
	{
	}

	public item_info itemInfo
	{
		get
		{
			return _itemInfo;
		}
		set
		{
			_itemInfo = value;
		}
	}

	public int templateId
	{	
		get
		{
			return itemTemplate.template_id;
		}
	}

	public ItemTemplate itemTemplate
	{
		get
		{
			return _itemTemplate;
		}
		set
		{
			_itemTemplate = value;
		}
	}
}

/// <summary>
/// View request read by listeners; isShow defaults to true.
/// </summary>
public class ViewInfo
{
	// view	viewType:mainPanel	infoPanel	sellPanel	usePanel
	public string viewType;
	public object data;
	public bool isShow = true;
}
