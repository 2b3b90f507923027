/*
 * Full-screen popup that lists the player's heroes as HeroTroopItem clones in a scroll grid and
 * opens the enchant screen for the hero that is clicked. The framework injects EnchantModel
 * through InjectModel, then the hero and guide models in the order given by OtherModelId.
 * Injecting those models builds the list. Hero-change events rebuild it immediately while the
 * panel is showing, and otherwise only set updateFlag. A red dot marks heroes that still have an
 * equip slot that can be enchanted. Guide hooks expose the first hero with an eligible item to the
 * tutorial.
 */
using Interface.Base;
using System.Collections.Generic;
using UnityEngine;
using Battle;

public class EnchantHeroPanel : PopContainer, IGuideView
{
	/// <summary>
	/// Used only to compute totalPageNum.
	/// </summary>
	private const int PAGE_SIZE = 18;
	/// <summary>
	/// Number of times each hero is added to the list. With 1, every hero appears once.
	/// </summary>
	private const int TEST_PAGE_NUM = 1;
	
	private UIButton btnClose;
	
	private UIScrollView scrollView;
	private UIGrid gridAll;
	
	private List<HeroInfo> heroList;
	private EnchantModel model;
	private HeroModel heroModel;
	private GuideModel guideModel;
	
	private GameObject heroTroopItemGo;

	private int _currPage;
	public bool updateFlag;
	
	public EnchantHeroPanel()
	{
	}
	
	private void Awake()
	{
		btnClose = Find<UIButton>("btnClose");
		
		scrollView = Find<UIScrollView>("scrollViewAll");
		gridAll = Find<UIGrid>("grid_all");
		
		heroTroopItemGo = Find("HeroTroopItem");

		InitEventListener();
		RegisterGuidePanel();
	}

	private void InitEventListener()
	{
		UIEventListener.Get(btnClose.gameObject).onClick = OnClose;
	}
	
	public override void Start()
	{
		base.Start();
	}
	
	protected override void ToShow()
	{
		// The cover panel is set up before base.ToShow so that the base class can use these
		// values.
		isShowCoverPanel = true;
		coverPanel.alpha = 1;
		
		base.ToShow();
			
		// Refreshes only after InjectModel has supplied the enchant model.
		if(isShowing && model != null)
		{
			UpdateData();
		}
	}
	
	protected override void OnCoverPanel(GameObject go)
	{
		// Clicking the dimmed cover closes the panel.
		this.Show(false);
	}
	
	public override int ModelId
	{
		get
		{
			return (int)EnumModel.Id.enchant;
		}
	}
	
	public override void InjectModel(Interface.Base.IModel modelI)
	{
		model = modelI as EnchantModel;
	}
	
	public override int[] OtherModelId
	{
		get
		{
			return new int[]
			{
				(int)EnumModel.Id.hero,
				(int)EnumModel.Id.guide
			};
		}
	}
	
	public override void InjectOtherModels(List<Interface.Base.IModel> modelsI)
	{
		// Indices follow OtherModelId, so index 0 is the hero model and index 1 is the guide
		// model.
		heroModel = modelsI[0] as HeroModel;
		guideModel = modelsI[1] as GuideModel;
		
		heroModel.AddEventListener("evnetAddHeroInfo", OnUpdateHeroInfo);

		// Awake must already have run, because this builds grid children straight away.
		UpdateData();	
	}
	
	void OnUpdateHeroInfo(Interface.Base.IEvent e)
	{
		if(isShowing)
		{
			UpdateData();
		}
		else
		{
			updateFlag = true;
		}
	}
	
	void OnUICenter()
	{
	}
	
	//总共所需要的页面
	private int totalPageNum
	{
		get
		{
			int count = heroList.Count;
			
			
			// Rounds up. For example, 37 heroes give ceil(37 / 18) = 3 pages, and 0 heroes give 0.
			return Mathf.CeilToInt((float)count / PAGE_SIZE);
		}
	}
	
	private void InitHeroList()
	{
		heroList = new List<HeroInfo>();
		
		for(int i = 0; i < TEST_PAGE_NUM; i ++)
		{
			foreach(var kv in heroModel.heroInfoMap)
			{
				HeroInfo info = kv.Value;
				heroList.Add(info);
			}
		}
	}
	
	private void UpdateData()
	{
		// The flag is cleared because the rebuild below covers any pending hero update.
		updateFlag = false;
		
		InitHeroList();
		
		CreatePage();
		
		CheckGuideState();
	}
	
	private void CreatePage()
	{
		// Old clones are destroyed before rebuilding so that heroes do not appear twice.
		GameUITools.ClearChild(gridAll.gameObject);
		
		foreach(HeroInfo heroInfo in heroList)
		{
			HeroTroopItem head = GameUITools.AddNewChild<HeroTroopItem>(gridAll.gameObject, heroTroopItemGo);
			head.heroInfo = heroInfo;
			
			UIEventListener.Get(head.gameObject).onClick = OnHeroHead;
			
			CheckRedPoint(head);
		}
		
		gridAll.Reposition();
		scrollView.ResetPosition();
	}

	/// <summary>
	/// 如果武将有一个装备能够附魔，则标记为红点
	/// </summary>
	/// <param name="head"></param>
	private void CheckRedPoint(HeroTroopItem head)
	{
		bool red = CanEnchant(head.heroInfo);

		GameObject redGo = head.Find("redGo");
		if (redGo != null)
		{
			redGo.SetActive(red);
		}
	}
	
	/// <summary>
	/// Row i of the template's equip list matches slot HeroConst.EQUIP_PLACE[i]. Empty slots and
	/// items below quality 2 are skipped. A level of 0 counts as enchantable. Otherwise the level
	/// must be below the length of the exp list for that quality: with 5 entries, level 3 is true
	/// and level 5 is false.
	/// </summary>
	private bool CanEnchant(HeroInfo heroInfo)
	{
		HeroEquipTemplate heroEquipTemplate = heroModel.GetHeroEquipTemplate(heroInfo.heroTemplate.template_id, heroInfo.qualityLv);
		string[,] heroEquipList = TemplateUtil.ParseFieldTo2DArray(heroEquipTemplate.equip_list);
		for (int i = 0, count = HeroConst.EQUIP_PLACE.Length; i < count; i++)
		{
			int placeId = HeroConst.EQUIP_PLACE[i];
			int qualityReq = int.Parse(heroEquipList[i, 1]);
			HeroEquipInfo heroEquipInfo = heroInfo.GetEquipInfo(placeId);
			if (heroEquipInfo == null || heroEquipInfo.itemTemplate == null)
				continue;
			if (heroEquipInfo.itemTemplate.quality < 2)
				continue;
			int curLevel = heroEquipInfo.enchantLevel; // 当前已经附魔的等级
			if (curLevel == 0)
				return true;
			List<int> needExpList = GetExpListByQuality(heroEquipInfo.itemTemplate.quality);
			if (curLevel < needExpList.Count)
				return true;
		}

		return false;
	}

	private List<int> GetExpListByQuality(int quality)
	{
		string key = quality + string.Empty;
		// When no template exists for the quality, an empty list is returned, so any level above 0
		// counts as maxed.
		if (!model.enchantTemplateDict.ContainsKey(key))
		{
			return new List<int>();
		}

		EnchantTemplate template = (EnchantTemplate) model.enchantTemplateDict[key];
		List<int> expList = ConvertExpList(template.exp_list);
		return expList;
	}
	
	private List<int> ConvertExpList(string exp_list)
	{
		List<int> expList = new List<int>();
		string[] expArr = TemplateUtil.ParseFieldToArray(exp_list);
		foreach(string expString in expArr)
		{
			// Each piece is trimmed before parsing, and a non-numeric piece throws.
			expList.Add(int.Parse(expString.Trim()));
		}
		return expList;
	}
	
	private void OnHeroHead(GameObject go)
	{
		HeroTroopItem head = go.GetComponent<HeroTroopItem>();

		// The panel hides itself before the model opens the main enchant panel.
		this.Show(false);
		
		model.OpenEnchantMainPanel(head.heroInfo);
	}
	
	public GameObject GetElement(string key)
	{
		GameObject tempElement = null;
		
		// Returns the first grid child whose hero holds an item of quality 2 or higher, or null
		// when there is none. Any other key is looked up by child name.
		if (key == "FirstAvailableHero")
		{
			var list = gridAll.GetChildList();
			if (list != null && list.Count > 0)
			{
				foreach (Transform tran in list)
				{
					var script = tran.gameObject.GetComponent<HeroTroopItem>();
					var heroInfo = (null == script) ? null : script.heroInfo;
					if (heroInfo != null && HasEquipEnchantable(heroInfo))
					{
						return tran.gameObject;
					}
				}
			}
		}
		else
		{
			tempElement = Find(key);
		}
		return tempElement;
	}

	/// <summary>
	/// Unlike CanEnchant, this ignores the enchant level, so a fully enchanted item still counts.
	/// </summary>
	private bool HasEquipEnchantable(HeroInfo heroInfo)
	{
		HeroEquipTemplate heroEquipTemplate = heroModel.GetHeroEquipTemplate(heroInfo.heroTemplate.template_id, heroInfo.qualityLv);
		string[,] heroEquipList = TemplateUtil.ParseFieldTo2DArray(heroEquipTemplate.equip_list);
		for (int i = 0, count = HeroConst.EQUIP_PLACE.Length; i < count; i++)
		{
			int placeId = HeroConst.EQUIP_PLACE[i];
			HeroEquipInfo heroEquipInfo = heroInfo.GetEquipInfo(placeId);
			if (heroEquipInfo == null || heroEquipInfo.itemTemplate == null)
				continue;
			if (heroEquipInfo.itemTemplate.quality < 2)
				continue;
			return true;
		}
		return false;
	}
	
	public bool Showing()
	{
		return isShowing;
	}
	
	public void CheckGuideOnClose()
	{
		guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE, null));
	}
	
	public void CheckGuideState()
	{
		guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "EnchantHeroPanel"));
	}
	
	public void RegisterGuidePanel()
	{
		Singleton<GuideManager>.inst.SetGuidePanelByType("EnchantHeroPanel", this);
	}

	protected override bool fullScreen
	{
		get { return true; }
	}
	
	public override void Dispose()
	{
		if (gridAll != null)
		{
			// Clones are cleared before base disposal while gridAll is still valid.
			GameUITools.ClearChild(gridAll.gameObject);
		}
		base.Dispose();
	}
}
