/*
 * Keeps the player's owned heroes and answers lookups into the static hero, equip, quality, skill
 * and item tables. Owned heroes sit in both an id map and an ordered list, which AddHeroInfo fills
 * together. The TemplateManager must be set before any lookup runs. CreateHeroInfo turns a server
 * hero record into a HeroInfo, attaching equips and skills before building its base, equip and
 * skill attribute sets. The panel-opening methods record which HeroView panel to show, plus its
 * data, and then dispatch EVENT_OPEN_VIEW. Team selection is cached per troopType, loaded lazily
 * from PlayerPrefs under a per-account key and saved again on every change.
 */
using System;
using System.Collections.Generic;
using Interface.Base;
using Battle;
using UnityEngine;

public class HeroModel : EventDispatcher, IModel {
	/// <summary>
	/// Only EVENT_OPEN_VIEW, EVENT_CLOSE_VIEW, EVENT_HERO_INFO_ADDED, EVENT_REQUEST_LOOK_OTHER_INFO
	/// and EVENT_SHOW_FIRST_HERO are dispatched inside this class; the other names are declared
	/// here but not raised here.
	/// </summary>
	public const string EVENT_OPEN_VIEW = "eventOpenView";
	public const string EVENT_HERO_INFO_ADDED = "evnetAddHeroInfo";
	public const string EVENT_REQUEST_ADD_HERO = "eventRequestAddHero";
	public const string EVENT_REQUEST_EVOLVE_HERO = "eventRequestEvolveHero";
	public const string EVENT_REQUEST_ADVANCE_HERO = "eventRequestAdvanceHero";
	public const string EVENT_REQUEST_DRESS_EQUIP = "eventRequestDressEquip";
	public const string EVENT_REQUEST_UPGRADE_SKILL = "eventRequestUpgradeSkill";
	public const string EVENT_OPEN_SKILLINFO = "  eventOpenSkillInfo";	
	public const string EVENT_SKILL_READY = "eventSkillReady";
	public const string EVENT_DEMO_SKILL_READY = "eventDemoSkillReady";
	public const string EVENT_EXP_UP = "eventExpUp";
	public const string EVENT_REQUEST_LOOK_OTHER_INFO = "eventRequestLookOtherInfo";
	public const string EVENT_REQUEST_BUY_SKILL_POINT = "eventRequestBuySkillPoint";
	public const string EVENT_CLOSE_VIEW = "eventCloseView";
	public const string EVENT_SHOW_FIRST_HERO = "EventShowFirstHero";

	/// <summary>
	/// Write-only; every template lookup below dereferences it, so it must be assigned before any
	/// Get or Build method is called.
	/// </summary>
	private TemplateManager _templateManager;
	public TemplateManager templateManager {
		set {
			_templateManager = value;
		}
	}

	public int Id {
		get { return 10; }
	}

	/// <summary>
	/// Selects which saved team the selection methods read and write, which default team is built,
	/// and whether the arena level rule in IsHeroIdValid applies.
	/// </summary>
	public int troopType;

	/// <summary>
	/// Both caches are built on first request and then reused as they are, so templates added to
	/// the manager afterwards are not picked up.
	/// </summary>
	private List<HeroTemplate> mMinStarHtList;
	private List<int> _allTIds;

	/// <summary>
	/// Holds the same HeroInfo objects as mHeroInfoList: the map serves id lookups and the list
	/// keeps display order; AddHeroInfo writes both.
	/// </summary>
	private Dictionary<long, HeroInfo> _heroInfoMap = new Dictionary<long, HeroInfo>();

	private List<HeroInfo> mHeroInfoList = new List<HeroInfo>();

	public AdvanceInfo advanceInfo = new AdvanceInfo();
	public EvolveInfo evolveInfo = new EvolveInfo();

	/// <summary>
	/// Template ids of owned heroes, each stored once; GetNoHeroTemplateList uses it to hide heroes
	/// the player already has.
	/// </summary>
	private List<int> mCalledTIds = new List<int>();

	public Dictionary<long, HeroInfo> heroInfoMap {
		get { return _heroInfoMap; }
	}

	// 获得从模板中被所有的英雄（英雄，不是英雄技能之类的）
	public Dictionary<string, System.Object> GetHeroTemplateMap() {
		return _templateManager.GetTemplateMap<HeroTemplate> ();
	}

    /// <summary>
    /// Returns a new list in the current mHeroInfoList order, so call SortHero first for a sorted
    /// result; abilityCategory 0 means no filter.
    /// </summary>
    public List<HeroInfo> GetHeroInfoList(int abilityCategory = 0)
    {
        List<HeroInfo> list = new List<HeroInfo>();
        foreach (HeroInfo info in mHeroInfoList)
        {
            if ((abilityCategory == 0) || (abilityCategory == info.heroTemplate.ability_category))
            {
                list.Add(info);
            }
        }
        return list;
    }

    public void SortHero()
    {
        mHeroInfoList.Sort(new Comparison<HeroInfo>(SortFun));
    }

    /// <summary>
    /// Sorts descending by level, then star level, then quality level; remaining ties put category
    /// 2 first, then higher categories. Example: both level 30, stars 3 and 4, returns 1, so the
    /// 4-star info2 comes first.
    /// </summary>
    private int SortFun(HeroInfo info1, HeroInfo info2)
    {
        if (info1.level < info2.level)
        {
            return 1;
        }
        if (info1.level > info2.level)
        {
            return -1;
        }
        if (info1.starLv < info2.starLv)
        {
            return 1;
        }
        if (info1.starLv > info2.starLv)
        {
            return -1;
        }
        if (info1.qualityLv < info2.qualityLv)
        {
            return 1;
        }
        if (info1.qualityLv > info2.qualityLv)
        {
            return -1;
        }
        if ((info1.heroTemplate.category != 2) && (info2.heroTemplate.category == 2))
        {
            return 1;
        }
        if ((info1.heroTemplate.category == 2) && (info2.heroTemplate.category != 2))
        {
            return -1;
        }
        if (info1.heroTemplate.category < info2.heroTemplate.category)
        {
            return 1;
        }
        if (info1.heroTemplate.category > info2.heroTemplate.category)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Gives, for each hero not yet owned, its lowest-star template, filtered by ability_category
    /// where 0 keeps all.
    /// </summary>
    public List<HeroTemplate> GetNoHeroTemplateList(int abilityCategory)
    {
        List<HeroTemplate> list = new List<HeroTemplate>();
        List<HeroTemplate> minStarLvHeroTemplateList = this.GetMinStarLvHeroTemplateList();
        foreach (HeroTemplate template in minStarLvHeroTemplateList)
        {
            if ((abilityCategory == 0) || (abilityCategory == template.ability_category))
            {
                if (!this.IsCalled(template.template_id))
                {
                    list.Add(template);
                }
            }
        }
        return list;
    }

    private bool IsCalled(int tId)
    {
        return this.mCalledTIds.Contains(tId);
    }

    /// <summary>
    /// For each distinct template id, probes star levels 1 to 5 and keeps the first template found;
    /// for example, if a hero has rows only for stars 3 and 4, its "id_3" template is kept.
    /// </summary>
    public List<HeroTemplate> GetMinStarLvHeroTemplateList()
    {
        if (this.mMinStarHtList == null)
        {
            this.mMinStarHtList = new List<HeroTemplate>();
            List<int> allHeroTIds = this.GetAllHeroTIds();
            for (int i = 0; i < allHeroTIds.Count; i++)
            {
                HeroTemplate item;
                for (int j = 1; j <= 5; j++)
                {
                    item = this.GetHeroTemplate(allHeroTIds[i], j);
                    if (item != null)
                    {
                        this.mMinStarHtList.Add(item);
                        break;
                    }
                }
            }
        }
        return this.mMinStarHtList;
    }

    /// <summary>
    /// The same template_id can appear under several keys, one per star level, so Contains keeps
    /// each id once, in map enumeration order.
    /// </summary>
    public List<int> GetAllHeroTIds()
    {
        if (this._allTIds == null)
        {
            this._allTIds = new List<int>();
            Dictionary<string, object> heroTemplateMap = this.GetHeroTemplateMap();
            foreach (HeroTemplate template in heroTemplateMap.Values)
            {
                if (!this._allTIds.Contains(template.template_id))
                {
                    this._allTIds.Add(template.template_id);
                }
            }
        }
        return this._allTIds;
    }

	// 获得特定英雄的基础信息，即名字，头像，技能等等
	public HeroTemplate GetHeroTemplate(int templateId) {
        HeroTemplate template = null;
        for (int i = 1; i <= 5; i++)
        {
            template = this.GetHeroTemplate(templateId, i);
            if (template != null)
            {
                return template;
            }
        }
        return template;
	}
	
	public HeroTemplate GetHeroTemplate(int templateId, int starLv) {
		// Key format is "templateId_starLv", e.g. 101 and 3 give "101_3"; the star-up, equip and
		// skill-up lookups below build keys the same way.
		return _templateManager.GetTemplate<HeroTemplate>(templateId + "_" + starLv);
	}
	
	// 获得特种英雄的装备
	public HeroEquipTemplate GetHeroEquipTemplate(int heroTemplateId, int quality) {
		return _templateManager.GetTemplate<HeroEquipTemplate>(heroTemplateId + "_" + quality);
	}
	
	//hero.equip
	public Dictionary<string, System.Object> GetHeroEquipTemplateMap() {
		return _templateManager.GetTemplateMap<HeroEquipTemplate> ();
	}

	//quality.csv
	public QualityTemplate GetQualityTemplate(int quality) {
		return _templateManager.GetTemplate<QualityTemplate>(quality + "");
	}
	
	public SkillUpTemplate GetSkillUpTemplate(int skillType, int skillLv) {
		return _templateManager.GetTemplate<SkillUpTemplate>(skillType + "_" + skillLv);
	}
	
	// exp.csv
	public HeroExpTemplate GetHeroExpTemplate(int heroLv) {
		return _templateManager.GetTemplate<HeroExpTemplate>(heroLv + "");
	}

	// star.csv
	public HeroStarUpTemplate GetHeroStarUpTemplate(int heroTemplateId, int starLv) { 
		return _templateManager.GetTemplate<HeroStarUpTemplate>(heroTemplateId + "_" + starLv);
	}
	
	//返回需要升级星级需要的英雄石数量
	public int GetHeroStarUpStoneAmount(int heroTemplateId, int starLv) { 
		return GetHeroStarUpTemplate(heroTemplateId, starLv).stone_amount;
	}

	// trans.csv
	public HeroTranslateTemplate GetHeroTranslateTemplate(int templateId){
		return _templateManager.GetTemplate<HeroTranslateTemplate>(templateId + "");
	}
	
	// 获得转化英雄的排列
	public Dictionary<string, System.Object> GetHeroTranslateTemplateMap() {
		return _templateManager.GetTemplateMap<HeroTranslateTemplate> ();
	}

	//技能相关
	//hero_skill_id
	public int GetHeroSkillId(int heroTemplateId, int type) {
		HeroTemplate heroTemplate = GetHeroTemplate(heroTemplateId);
		string[,] arrawStr = TemplateUtil.ParseFieldTo2DArray(heroTemplate.skill_list);
		for(int i = 0; i < arrawStr.GetLength(0); i++) {
			if(arrawStr[i, 0] == type + "") {
				return int.Parse(arrawStr[i, 1]);
			}
		}
		return 0;
	}

	// skill.csv
	public SkillData GetSkillDataTemplate(int skillId, int skillLv) {
		return _templateManager.GetTemplate<SkillData> (skillId + "_" + skillLv);
	}
	
	//装备相关
	//hero_equip.csv
	public int GetHeroEquipId(int heroTemplateId, int qualityLv, int place) {
		HeroEquipTemplate template = GetHeroEquipTemplate(heroTemplateId, qualityLv);
		string[,] arrayStr = TemplateUtil.ParseFieldTo2DArray(template.equip_list);
		for(int i = 0, n = arrayStr.GetLength(0); i < n; i++) {
			if(int.Parse(arrayStr[i, 0]) == place) {
				return int.Parse(arrayStr[i, 1]);
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Returns 0 when the place has no positive equip id or the item template is missing.
	/// </summary>
	public int GetHeroEquipIcon(int heroTemplateId, int qualityLv, int place) {
		int equipId = GetHeroEquipId(heroTemplateId, qualityLv, place);
		if(equipId > 0) {
			ItemTemplate item = _templateManager.GetTemplate<ItemTemplate>(equipId + "");
			if(item != null) {
				return item.icon;
			}
		}
		return 0;
	}
	
	//quality
	public int GetEquipEnchantLimitLv(int quality) {
		EnchantTemplate enchant = _templateManager.GetTemplate<EnchantTemplate>(quality + "");
		if(enchant == null) {
			return 0;
		}
		return enchant.limit_level;
	}
	
	/// <summary>
	/// Returns 0 when the exp table has no row for that level.
	/// </summary>
	public int GetHeroExpLimit(int level) {
		HeroExpTemplate exp = _templateManager.GetTemplate<HeroExpTemplate>(level + "");
		if(exp == null) {
			return 0;
		}
		return exp.exp;
	}
	
	//打开界面相关----------------------------
	private HeroView.Panel _openPanel;
	public HeroView.Panel openPanel {get { return _openPanel; }}
	
	//打开主面板
	public bool isShowMine = false;
	public void OpenMainPanel() {
		isShowMine = true;
		_openPanel = HeroView.Panel.mainPanel;
		DispatchEvent(new CustomEvent(EVENT_OPEN_VIEW, null));
	}
	
	//打开详细界面（带有数据）
	private HeroInfo _heroInfo;
	public HeroInfo heroInfo { get { return _heroInfo; } }
	
	public void OpenInfoPanel(HeroInfo info) {
		_heroInfo = info;
		_openPanel = HeroView.Panel.infoPanel;
		DispatchEvent(new CustomEvent(EVENT_OPEN_VIEW, null));
	}
	
	//打开新手获取英雄界面（带有数据）
	public int gainId = 0;

	private int[] _newData= new int[2];

	public int[] newData {get { return _newData; }}

	/// <summary>
	/// OpenNewPanel enqueues one entry per call before opening the panel; this class never
	/// dequeues.
	/// </summary>
	public Queue<HeroNewItem> heroNewItems = new Queue<HeroNewItem>();
	// 新获得英雄后灵魂换英雄
	public void OpenNewPanel(int tId, int stone,System.Action onClose = null) {
		HeroNewItem item = new HeroNewItem();
		item.templateid = tId;
		item.soul_amount = stone;
		this.heroNewItems.Enqueue(item);
        openNewPanel1(onClose);
	}

    /// <summary>
    /// Opens the new-hero panel without enqueuing anything, passing onClose as the event data.
    /// </summary>
    public void openNewPanel1(System.Action onClose = null)
    {
        _openPanel = HeroView.Panel.newPanel;
        DispatchEvent(new CustomEvent(EVENT_OPEN_VIEW, onClose));
    }

	public void OpenGainPanel(int tId) {
		_openPanel = HeroView.Panel.gainPanel;
		gainId = tId;
		DispatchEvent(new CustomEvent(EVENT_OPEN_VIEW, null));
	}
	
	public void CloseView() {
		DispatchEvent(new CustomEvent(EVENT_CLOSE_VIEW, null));
	}
	
	//------------------------------------------
	public void AddHeroInfo(HeroInfo heroInfo) {
		_heroInfoMap.Add(heroInfo.id, heroInfo);
		mHeroInfoList.Add(heroInfo);
		if (!this.mCalledTIds.Contains(heroInfo.tId))
        {
            this.mCalledTIds.Add(heroInfo.tId);
        }
		DispatchEvent(new CustomEvent(EVENT_HERO_INFO_ADDED, heroInfo));
	}
	
	public HeroInfo GetHeroInfo(long id) {
		if(!_heroInfoMap.ContainsKey(id)) {
			return null;
		}
		return _heroInfoMap[id];
	}

	/// <summary>
	/// Linear scan comparing the hero template's template_id; returns the first match in map
	/// enumeration order, or null.
	/// </summary>
	public HeroInfo GetHeroInfoByTemplateId(long templateId) {
		foreach(long key in _heroInfoMap.Keys) {
			HeroInfo info = _heroInfoMap[key];
			if(info.heroTemplate.template_id == templateId) {
				return info;
			}
		}
		return null;
	}

	/// <summary>
	/// Starts from selectedHeroIds, so only live heroes of the current troopType are returned, in
	/// team order.
	/// </summary>
	public List<HeroInfo> GetBattleHeroInfoList() {
		List<HeroInfo> infoList = new List<HeroInfo>();
		List<long> idList = this.selectedHeroIds;
		foreach(long id in idList) {
			if(_heroInfoMap.ContainsKey(id)) {
				infoList.Add(_heroInfoMap[id]);
			}
		}
		return infoList;
	}
	
	//-----
	public HeroInfo CreateHeroInfo(pb.map_hero_detail info) {

		HeroTemplate template = GetHeroTemplate(info.template_id, info.star_lv);
		HeroInfo heroInfo = new HeroInfo(info.hero_id, template, info.user_id);
		heroInfo.level = info.level;
		heroInfo.starLv = info.star_lv;
		heroInfo.qualityLv = info.quality_lv;
		heroInfo.exp = info.exp;
		//英雄装备(没有取英雄模板属性)
		foreach(pb.equip_info equipInfo in info.equip_list) {
			ItemTemplate eTemplate =_templateManager.GetTemplate<ItemTemplate>(equipInfo.template_id + "");
			heroInfo.AddEquipInfo(equipInfo, eTemplate, GetEquipEnchantLimitLv(eTemplate.quality));
		}
	
		//英雄技能
		foreach(int type in HeroConst.SKILL_TYPE) {
			int skillId = GetHeroSkillId(info.template_id, type);
			SkillDescript skillDescript = _templateManager.GetTemplate<SkillDescript>(skillId+"");
			SkillTemplate skillTemplate = _templateManager.GetTemplate<SkillTemplate>(skillId+"");
			SkillData skillData = null;
			pb.skill_info infoSkill = info.skill_list.Find(delegate(pb.skill_info x) { return x.skill_type == type; });
			if(infoSkill != null){
				 skillData = _templateManager.GetTemplate<SkillData>(skillId + "_" + infoSkill.skill_lv);
			}
			heroInfo.AddSkillInfo(skillDescript, skillData, skillTemplate);
		}
		//----
		BuildBaseAttribute(heroInfo);
		BuildEquipAttribute(heroInfo);
		BuildSkillAttribute(heroInfo);
		return heroInfo;
	}
	
	
	//已经拥有了所以此处bool值为true
	public void BuildBaseAttribute(HeroInfo heroInfo) {
		BattleAttribute attribute = new BattleAttribute(heroInfo.category);
		attribute.AddRawAttribute(heroInfo.heroTemplate.attribute, true);
		attribute.AddGrowAttribute(heroInfo.heroTemplate.attribute_grow, heroInfo.level);
		//装备进阶
		BuildEquipAdvancedAttribute(heroInfo.heroTemplate.template_id, heroInfo.qualityLv, attribute);
		//品阶补偿属性
		BuildCompensationAdvancedAttribute(heroInfo.qualityLv, attribute);
		heroInfo.baseAttribute = attribute;
	}
	
	//获得装备进阶属性
	private void BuildEquipAdvancedAttribute(int heroTemplateId, int qualityLv, BattleAttribute battleAttribute) {
		if(qualityLv<2) {
			return;
		}
		qualityLv--;
		HeroEquipTemplate heroEquipTemplate = GetHeroEquipTemplate(heroTemplateId, qualityLv);
		if (heroEquipTemplate == null ) {
			BuildEquipAdvancedAttribute(heroTemplateId, qualityLv, battleAttribute);
			return;
		}
		string[,] equipList = TemplateUtil.ParseFieldTo2DArray(heroEquipTemplate.equip_list);
		for(int i = 0; i < equipList.GetLength(0); i++) {
			// Column 1 holds the item id and is used directly as the template key.
			ItemTemplate equipTemp = _templateManager.GetTemplate<ItemTemplate>(equipList[i, 1]);
			battleAttribute.AddRawAttribute(equipTemp.attribute, true);
		}
		
		BuildEquipAdvancedAttribute(heroTemplateId, qualityLv, battleAttribute);
	}
	
	//品阶补偿属性
	private void BuildCompensationAdvancedAttribute(int qualityLv, BattleAttribute battleAttribute) {
		QualityTemplate template = GetQualityTemplate(qualityLv);
		if(template != null && !string.IsNullOrEmpty(template.attribute)) {
			battleAttribute.AddRawAttribute(template.attribute, true);
		}
	}
	
	/// <summary>
	/// Adds each worn equip's base attribute, plus its enchant_attribute once per enchant level;
	/// for example, enchantLevel 3 adds it three times.
	/// </summary>
	public void BuildEquipAttribute(HeroInfo heroInfo) {
		BattleAttribute attribute = new BattleAttribute(heroInfo.category);
		foreach(KeyValuePair<int, HeroEquipInfo> pair in heroInfo.equipMap) {
			attribute.AddRawAttribute(pair.Value.itemTemplate.attribute, true);
			for(int i=0; i<pair.Value.enchantLevel; i++) {
				attribute.AddRawAttribute(pair.Value.itemTemplate.enchant_attribute, true);
			}
		}
		heroInfo.equipAttribute = attribute;
	}
	//符文属性
	public void BuildRuneAttribute(List<int> runeIds) {
		foreach(HeroInfo info in mHeroInfoList) {
			BattleAttribute attribute = new BattleAttribute(info.category);
			foreach(int id in runeIds) {
				RuneTemplate rune = _templateManager.GetTemplate<RuneTemplate>(id + "");
				attribute.AddRawAttribute(rune.attribute, true);
			}
			info.runeAttribute = attribute;
		}
	}
	
	/// <summary>
	/// Only opened skills of NEGATIVE action type count; their self effects matched by
	/// FindSelfEffect with {7} are treated as SkillChangeAttributeEffect and their raw attributes
	/// are summed.
	/// </summary>
	public void BuildSkillAttribute(HeroInfo heroInfo) {
		BattleAttribute attribute = new BattleAttribute(heroInfo.category);
		foreach(HeroSkillInfo info in heroInfo.skillMap.Values) {
			if(info != null) {
				if(info.isOpen && info.skillInfo.actionType == SkillActionType.NEGATIVE) {
					List<SkillEffect> list = info.skillInfo.FindSelfEffect(new int[]{7});
					list.ForEach(delegate(SkillEffect each) {
							attribute.AddRawAttribute((each as SkillChangeAttributeEffect).attributeRaw, true);
						});
				}
			}
		}
		heroInfo.skillAttribute = attribute;
	}
	//升级品阶,获得补充的属性

	public BattleAttribute GetCompensationAttr(int category, int qualityLv, int prevQualityLv) {
		BattleAttribute currentAttr = new BattleAttribute(category);
		QualityTemplate temp = GetQualityTemplate(qualityLv);
		currentAttr.AddRawAttribute(temp.attribute, true);
		BattleAttribute prevAttr = new BattleAttribute(category);
		temp = GetQualityTemplate(prevQualityLv);
		prevAttr.AddRawAttribute(temp.attribute, true);
		return currentAttr - prevAttr;
	}

	public void SetAllHeroAlive() {
		foreach(KeyValuePair<long, HeroInfo> pair in heroInfoMap) {
			pair.Value.SetupDynamicAttribute();
		}
	}
	
	/// <summary>
	/// Does nothing for a null or empty list; otherwise the caller's list is stored and sorted in
	/// place with SortFun.
	/// </summary>
	public void OpenOtherHeroMainPanel(List<HeroInfo> infoList, string userName) {
		if(infoList!=null && infoList.Count>0) {
			isShowMine = false;
			_openPanel = HeroView.Panel.mainPanel;
			otherHeroInfos = infoList;
			otherHeroInfos.Sort(new Comparison<HeroInfo>(this.SortFun));
			otherUserName = userName;
			DispatchEvent(new CustomEvent(EVENT_OPEN_VIEW, null));
		}
	}

    private List<HeroInfo> otherHeroInfos;
    public string otherUserName;

    /// <summary>
    /// With 0 it returns the stored list itself, not a copy; other values return a new filtered
    /// list.
    /// </summary>
    public List<HeroInfo> GetOtherHeroInfos(int abilityCategory = 0)
    {
        if (abilityCategory == 0)
        {
            return this.otherHeroInfos;
        }
        List<HeroInfo> list = new List<HeroInfo>();
        foreach (HeroInfo info in this.otherHeroInfos)
        {
            if (info.heroTemplate.ability_category == abilityCategory)
            {
                list.Add(info);
            }
        }
        return list;
    }
	
	/// <summary>
	/// Only raises the request with userId as data; OpenOtherHeroMainPanel performs the display
	/// step.
	/// </summary>
	public void OpenOtherHeroView(long userId) {
		DispatchEvent(new CustomEvent(EVENT_REQUEST_LOOK_OTHER_INFO, userId));
	}
	//-----------------------------------
	// 被选中的英雄数据
	private Dictionary<int, List<long>> selectedHeroMap = new Dictionary<int, List<long>>();
	
	// 根据troopType获得被选中的英雄列表
	private List<long> GetSelectedHeroIdsByType(int troopType) {
		if(!selectedHeroMap.ContainsKey(troopType)) {
			List<long> idList = ReadSelectedHeroIds();
			selectedHeroMap[troopType] = idList;
		}
		return selectedHeroMap[troopType];
	}
	
	/// <summary>
	/// Builds a new list of live heroes only; each stored id is read straight from heroInfoMap, so
	/// it must still be present there.
	/// </summary>
	public List<long> selectedHeroIds {
		get {
			List<long> ret = new List<long>();
			List<long> ids = this.selectedHeroIdsDeadOrAlive;
			foreach(long id in ids) {
				HeroInfo info = heroInfoMap[id];
				if(info != null && info.live == true) {
					ret.Add(id);
				}
			}
			return ret;
		}
	}

	public List<long> selectedHeroIdsDeadOrAlive {
		get { return GetSelectedHeroIdsByType(this.troopType); }
	}

	/// <summary>
	/// Parses the comma-separated saved ids and skips empty pieces, such as the one after the
	/// trailing comma. It then drops ids that are invalid or dead for the current troopType. With
	/// no saved key, it builds a default team instead.
	/// </summary>
	private List<long> ReadSelectedHeroIds() {
		List<long> list = new List<long>();
		if(PlayerPrefs.HasKey(selectedHeroKey)) {
			string str = PlayerPrefs.GetString(selectedHeroKey);
			if(str != null && str.Length > 0) {
				string[] strIds = str.Split(new char[]{','});
				foreach(string strId in strIds) {
					if(strId != null && strId.Length > 0) {
						long id = long.Parse(strId);
						list.Add(id);
					}
				}
			}
			RemoveInvalidHeroIds(list);
		} else { //如果没有保存过，那么需要创建一个默认的
			list = CreateDefaultTeam();
		}
		return list;
	}

	//创建默认队伍 根据类型创建不同的队伍
	private List<long> CreateDefaultTeam() {
		List<long> list = new List<long>();
		switch (this.troopType) {
			case 0://普通战斗
			case 1: //竞技场战斗
				break;
			default:
				foreach(KeyValuePair<long, HeroInfo> pair in heroInfoMap) {
				if(list.Count < 5) {
						list.Add(pair.Key);
					}
				}
				break;
		}

		list.Sort(new Comparison<long>(SelectedHeroCompareFunc));
		return list;
	}
	
	//玩家保存的键
	private string selectedHeroKey {
		get {
			string key = "PLAYER_PREFS_SELECTED_HERO_IDS_" + this.troopType;
			//此步骤是取得一个键值，保证不同的账号不会阵容混乱
			foreach(KeyValuePair<long, HeroInfo> pair in heroInfoMap) {
				key = pair.Value.userId + key;
				return key;
			}
			return key;
		}
	}
	/// <summary>
	/// Writes each id followed by a comma, e.g. [5, 9] gives "5,9,". An empty team saves an empty
	/// string; because the key then exists, it later reads back as an empty team rather than the
	/// default.
	/// </summary>
	private void WriteSelectedHeroIds(List<long> selectedHeroIds) {
		string str = string.Empty;
		if(selectedHeroIds.Count > 0) {
			for(int i=0; i<selectedHeroIds.Count; i++) {
				str += selectedHeroIds[i] + ",";
			}
		}
		PlayerPrefs.SetString(selectedHeroKey, str);
	}
	/// <summary>
	/// Ignores an id already in the team; otherwise it sorts by position, prunes invalid or dead
	/// ids, saves, and stores the list back in the cache.
	/// </summary>
	public void AddSelectedHero(long id) {
		List<long> list = GetSelectedHeroIdsByType(this.troopType);
		if(list.IndexOf(id) < 0) {
			list.Add(id);
			list.Sort(new Comparison<long>(SelectedHeroCompareFunc));
			RemoveInvalidHeroIds(list);
			WriteSelectedHeroIds(list);
			selectedHeroMap[this.troopType] = list;
		}
	}

	/// <summary>
	/// Walks backwards so that RemoveAt does not shift indexes not yet visited.
	/// </summary>
	public void RemoveInvalidHeroIds(List<long> idList) {
		int n = idList.Count;
		if(n > 0) {
			for(int i=n-1; i>=0; i--) {
				long id = idList[i];
				if(!IsHeroIdValid(id) || heroInfoMap[id].live == false) {
					idList.RemoveAt(i);
				}
			}
		}
	}

	/// <summary>
	/// For troopType 1, heroes below level 20 are rejected; other troop types only require the hero
	/// to exist in the map.
	/// </summary>
	public bool IsHeroIdValid(long heroId) {
		if(!heroInfoMap.ContainsKey(heroId)) {
			return false;
		}
		HeroInfo info = heroInfoMap[heroId];
		if(info == null) {
			return false;
		}
		switch (this.troopType) {
			case 1: //竞技场
				if(info.level < 20) {
					return false;
				}
				break;
			default:
				break;
		}
		return true;
	}

	/// <summary>
	/// Does nothing when the id is not in the team; otherwise it removes it, prunes, saves and
	/// caches the list.
	/// </summary>
	public void RemoveSelectedHero(long id) {
		List<long> list = GetSelectedHeroIdsByType(this.troopType);
		if(list.IndexOf(id) >= 0) {
			list.Remove(id);
			RemoveInvalidHeroIds(list);
			WriteSelectedHeroIds(list);
			selectedHeroMap[this.troopType] = list;
		}
	}

	//选定的英雄比较方法
	private int SelectedHeroCompareFunc(long id1, long id2) {
		HeroInfo info1 = GetHeroInfo(id1);
		HeroInfo info2 = GetHeroInfo(id2);
		if(info1 !=null && info2 != null) {
			if(info1.heroTemplate.position > info2.heroTemplate.position) {
				return 1;
			}
			if(info1.heroTemplate.position < info2.heroTemplate.position) {
				return -1;
			}
		}
		return 0;
	}

    //获得技能信息
    public Battle.SkillInfo GetSkillInfoBySkillId(int templateId)
    {
        SkillDescript descript = _templateManager.GetTemplate<SkillDescript>(templateId + "");
        Battle.SkillInfo skillInfo = new Battle.SkillInfo(descript);
        return skillInfo;
    }

    /// <summary>
    /// Keyed by the plain id, unlike GetSkillDataTemplate, which uses "skillId_skillLv".
    /// </summary>
    public SkillData GetSkillDate(int templateId)
    {
        return _templateManager.GetTemplate<SkillData>(templateId + "");
    }

    //获得BUFF信息
    public BuffTemplate GetBuffTemplate(int templateId)
    {
        return _templateManager.GetTemplate<BuffTemplate>(templateId + "");
    }

    public ItemTemplate GetItemTemplate(int templateId)
    {
        return _templateManager.GetTemplate<ItemTemplate>(templateId + "");
    }

    public SkillDescript GetSkillDescript(int templateId)
    {
        return _templateManager.GetTemplate<SkillDescript>(templateId + "");
    }

    public SkillTemplate GetSkillTemplate(int templateId)
    {
        return _templateManager.GetTemplate<SkillTemplate>(templateId + "");
    }

	public void ShowFirstHero(){
		DispatchEvent (new CustomEvent (EVENT_SHOW_FIRST_HERO, null));
	}
}

/// <summary>
/// One queued entry for the new-hero panel; soul_amount holds the stone value passed to
/// OpenNewPanel.
/// </summary>
public class HeroNewItem
{
	public int templateid;
	public int soul_amount;
}
/// <summary>
/// Wraps an ISkillInfo chosen by action type and tracks whether the skill is open; it starts
/// closed.
/// </summary>
public class HeroSkillInfo : EventDispatcher {

	public const string LEVEL_UPDATE = "levelUpdate"; //升级
	public const string SKILL_OPEN = "skillOpen"; //开启技能
	
	private bool _isOpen = false;//是否开启

	private ISkillInfo _skillInfo;
	
	/// <summary>
	/// NEGATIVE skills get a NegativeSkillInfo, and skillTemplate is ignored; all others get an
	/// ActiveSkillInfo with skillTemplate, which may be null.
	/// </summary>
	public HeroSkillInfo(SkillDescript skillDescript, SkillTemplate skillTemplate = null) {
		if(skillDescript.action_type == SkillActionType.NEGATIVE ) {
			_skillInfo = new NegativeSkillInfo(skillDescript);
		} else {
			_skillInfo = new ActiveSkillInfo(skillDescript, skillTemplate);
		}
	}

	public int skillId {
		get { return _skillInfo.templateId; }
	}
	
	public string name {
		get { return _skillInfo.name; }
	}

	public int icon {
		get { return _skillInfo.icon; }
	}

	public string description {
		get { return _skillInfo.description; }
	}

	public int type {
		get { return _skillInfo.type; }
	}

	public bool isOpen {
		get { return _isOpen; }
	}
	
	public int level {
		get { return _skillInfo.level; }
	} 

	public int actionType {
		get { return _skillInfo.actionType; }
	}

	//战斗相关属性应该与model相关属性分离，可以通过每次战斗前重新生成模拟变量，来生成战斗所需要的属性
	public ISkillInfo skillInfo {
		get { return _skillInfo; }
	}
	
	/// <summary>
	/// Ignores data for another skill id or for the same level. Otherwise it updates the level and
	/// dispatches LEVEL_UPDATE, then dispatches SKILL_OPEN the first time the level becomes
	/// positive. Nothing here closes the skill again.
	/// </summary>
	public void UpdateLevelInfo(SkillData skillData) {
		if(_skillInfo.templateId == skillData.skill_id) {
			if(_skillInfo.level!=skillData.skill_lv) {
			_skillInfo.UpdateData(skillData);
			DispatchEvent(new CustomEvent(LEVEL_UPDATE, null));
				if(_skillInfo.level > 0 && !_isOpen) {
				_isOpen = true;
				DispatchEvent(new CustomEvent(SKILL_OPEN, null));
				}	
			}
		}
	}	
}

public class SimpleHeroInfo {
	public long id;
	public int templateId;
	public int level;
	public int starLv;
	public int qualityLv;
}
