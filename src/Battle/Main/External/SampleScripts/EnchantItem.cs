/*
 * Shows one enchant item slot: an icon with a quality frame, a row of stars for the enchant level,
 * an optional count label, and highlight, gray and state overlays. Awake looks up every child
 * widget by name, so Awake must run before Show, UpdateCount or SetStarLevel touch them. The
 * caller assigns equipInfo before calling Show, because the lit star count comes from its
 * enchantLevel. A null template turns the slot into an empty placeholder.
 */
using Battle;
using System.Collections.Generic;
using UnityEngine;


public class EnchantItem : UIContainer
{
	public enum EquipState
	{
		none = 0, //灭有
		enable = 1,	//空格，可装备
		yield = 2, //屯
		equiped = 3, //已装备
		compose = 4, //孓撮
	}
	
	private const string STAR_ACTIVE_NAME = "icon-xingxing1-a";
	private const string STAR_UNACTIVE_NAME = "icon-xingxing1-b";
	
	public UISprite icon;		//物品图标
	public UISprite iconQuality;  //品质框
	public UISprite iconLight; //light图标，用于装备选中
	public UISprite iconGray; //灰色图标
	public UISprite iconState; //左上角状态图标，空格，已装备等
	
	private UIGrid starGrid;
	
	private UILabel countTxt;
	private UISprite countBg;

	public ItemTemplate itemTemplate;
	
	public HeroEquipInfo equipInfo;

	public int costCount;

	public int totalCount;

	public bool itemActive;

	private List<UISprite> starList = new List<UISprite>();
	
	public EnchantItem()
	{
	}
	
	private void Awake()
	{
		icon = Find<UISprite>("icon");
		iconState = Find<UISprite>("icon_state");
		iconQuality = Find<UISprite>("icon_quality");
		iconLight = Find<UISprite>("icon_light");
		// Drawing the highlight one depth above the icon keeps it on top.
		iconLight.depth = icon.depth + 1;
		iconGray= Find<UISprite>("icon_gray");
		
		starList = Find<UISprite>(new string[] { "star4", "star3", "star2", "star1", "star0" });
		starGrid = Find<UIGrid>("star_grid");
		
		countTxt = Find<UILabel>("countTxt");
		countBg = Find<UISprite>("countBg");
	}
	

	
	/// <param name="active">true：显示彩图， false：显示灰色图</param>
	/// <param name="itemTemplate">物品详细信息</param>
	/// <param name="lighting">是否显示光圈</param>
	/// <param name="showStar">是否显示强化等级</param>
	/// <param name="showCount">是否显示住哪个战具碎片数量</param>
	/// <param name="maxStarNum">显示的最大数量</param>
	public void Show(bool active, ItemTemplate itemTemplate, bool lighting = false, bool showStar = true, bool showCount = false, int maxStarNum = 5)
	{
		itemActive = active;
		this.itemTemplate = itemTemplate;
		if (itemTemplate != null)
		{
			// An inactive item is tinted black instead of being hidden.
			icon.color = active ? Color.white : Color.black;
			
			//显示详细信息
			icon.gameObject.SetActive(true);
			iconLight.gameObject.SetActive(lighting);
			
			IconUtils.LoadItemIcon(icon, itemTemplate.template_id);
			
			// The frame sprite is looked up by quality. For example, quality 3 reads the "color_3"
			// entry.
			iconQuality.spriteName = ResConst.COMMON_NAME_DIC["color_" + itemTemplate.quality];
			starGrid.gameObject.SetActive(showStar);
			countTxt.gameObject.SetActive(showCount);
			countBg.gameObject.SetActive(showCount);
			// With no equipInfo assigned, every star is drawn unlit.
			int curLevel = equipInfo == null ? 0 : equipInfo.enchantLevel;
			SetStarLevel(curLevel, maxStarNum);
			// iconState is checked for null because Awake may not find an "icon_state" child.
			if (iconState != null)
			{
				iconState.gameObject.SetActive(!active);
			}
		}
		else
		{
			// An empty slot uses the "color_1" frame and hides everything except the state icon.
			iconQuality.spriteName = ResConst.COMMON_NAME_DIC["color_1"];
			countBg.gameObject.SetActive(false);
			countTxt.gameObject.SetActive(false);
			starGrid.gameObject.SetActive(false);
			iconLight.gameObject.SetActive(false);
			icon.gameObject.SetActive(false);
			if (iconState != null)
			{
				iconState.gameObject.SetActive(true);
			}
		}
	}

	public void UpdateCount(int costCount, int totalCount)
	{
		this.costCount = costCount;
		this.totalCount = totalCount;

		countTxt.gameObject.SetActive(true);
		countBg.gameObject.SetActive(true);
		// A cost of zero or less shows only the total, such as "12". Otherwise both are shown,
		// such as cost 3 and total 12 giving "3/12".
		string countTxtValue = costCount <= 0 ? totalCount.ToString() : (costCount + "/" + totalCount);
		countTxt.text = countTxtValue;
	}
	
	public void UpdateGrayState(bool state)
	{
		iconGray.gameObject.SetActive(state);
	}
	
	/// <summary>
	/// Stacks the stars 16 units apart along y and lights the first starNum of them. With starNum 2
	/// and maxStarNum 3, indices 0 and 1 are lit, index 2 is unlit, and indices 3 and 4 are hidden.
	/// </summary>
	private void SetStarLevel(int starNum, int maxStarNum)
	{
		
		for (int i = 0; i < starList.Count; i++)
		{
			UISprite sp = starList[i];

			sp.transform.localPosition = new Vector3(0, i * 16, 0);

			if (starNum - 1 >= i)
			{
				sp.spriteName = STAR_ACTIVE_NAME;
			}
			else
			{
				sp.spriteName = STAR_UNACTIVE_NAME;
			}

			sp.gameObject.SetActive(i < maxStarNum);
		}
	}
	
	/// <summary>
	/// A write-only switch for the highlight, usable without calling Show again.
	/// </summary>
	public bool lighting
	{
		set { this.iconLight.gameObject.SetActive(value); }
	}

}
