/*
 * Holds one hero's data: level, experience, quality, star level, equipment by slot and skills by
 * type, with name, model, icon and sex read from its template. Four attribute parts (base,
 * equipment, skill, rune) are summed into one combined battle attribute whenever any of them is
 * set. The hero listens for "attributeChange" on that combined attribute, and on it works out a
 * power score. Property changes are announced through the events named by the string constants,
 * and only when the value actually changes.
 */
using System.Collections.Generic;
using UnityEngine;
using Interface.Base;
using pb;

public class HeroInfo : BaseHeroInfo {
	
	
	public const string STARLV_UPDATE = "starLvUpdate";
	public const string QUALITYLV_UPDATE = "qualityLvUpdate";
	public const string LEVEL_UPDATE = "levelUpdate";
	public const string EXP_UPDATE = "expUpdate";
	public const string EQUIP_ADDED = "equipAdded";
	public const string EQUIP_UPDATE = "equipUpdate";
	public const string EQUIP_REMOVE_ALL = "equipRemoveAll";
	public const string SKILL_ADDED = "skillAdded";
	public const string POWER_CHANGE = "powerChange";
	
	private IDictionary<int,HeroSkillInfo> _skillMap;
	private IDictionary<int,HeroEquipInfo> _equipMap;
	private HeroTemplate _heroTemplate;
	private BattleAttribute _baseAttribute;
	private BattleAttribute _equipAttribute;
	private BattleAttribute _skillAttribute;
	private BattleAttribute _runeAttribute;
	public bool isMine;
	private long _userId;
	private long _exp;
	private int _qualityLv;
	private int _starLv;
	private int _power;
	
	/// <summary>
	/// Each attribute object is built with the template's category, so all five share one kind. The
	/// listener added last ties the combined attribute to power recalculation.
	/// </summary>
	public HeroInfo(long id, HeroTemplate template, long userId = 0) {
		this.id = id;
		this.tId = template.template_id;
		this._userId = userId;
		_heroTemplate = template;
		_equipMap = new Dictionary<int, HeroEquipInfo>();
		_skillMap = new Dictionary<int, HeroSkillInfo>();
		_baseAttribute = new BattleAttribute(template.category);
		_equipAttribute = new BattleAttribute(template.category);
		_skillAttribute = new BattleAttribute(template.category);
		_battleAttribute = new BattleAttribute(template.category);
		_runeAttribute = new BattleAttribute(template.category);
		_battleAttribute.AddEventListener("attributeChange", OnAttributeChange);
	}

	public long userId {
		get {
			return _userId;
		}
	}
	
	public override int level {
		get { 
			return _level;
		}
		// Setting the same level again raises no event; exp, qualityLv and starLv follow the same
		// rule.
		set {
			if (_level != value) {
				_level = value;
				DispatchEvent(new CustomEvent(LEVEL_UPDATE));
			}
		}
	}
	
	public long exp{
		get{ 
			return _exp;
		}
		set{
			if(_exp != value){
				_exp = value;
				DispatchEvent(new CustomEvent(EXP_UPDATE));
			}
		}
	}
	
	public override int qualityLv {
		get { 
			return _qualityLv; 
		}
		set {
			if (_qualityLv != value) {
				_qualityLv = value;
				DispatchEvent(new CustomEvent(QUALITYLV_UPDATE));
			}
		}
	}
	
	public override int starLv {
		get { 
			return _starLv;
		}
		set {
			if(_starLv != value){
				_starLv = value;
				DispatchEvent(new CustomEvent(STARLV_UPDATE));
			}
		}
	}

	public override string name {
		get { 
			return _heroTemplate.name;
		}
	}
	public override int category {
		get { 
			return _heroTemplate .category;
		}
	}

	public override int modelId {
		get { 
			return _heroTemplate.model;
		}
	}

	public override int icon {
		get { 
			return _heroTemplate.icon;
		}
	}

	public int sex {
		get { 
			return _heroTemplate.sex;
		}
	}

	private void OnAttributeChange(IEvent e) {
		CalcPower ();
	}

	/// <summary>
	/// Only skills whose type is not 0 and that are open add their level to skillLv. Example: hp
	/// 1000 gives 40, physical_attack 100 gives 60, heal 50 gives 3 × 0.5 = 1.5, and skillLv 10
	/// gives 40. The total is 141.5, which becomes power 141 once the fraction is cut off.
	/// </summary>
	private void CalcPower() {
		int skillLv = 0;
		foreach(KeyValuePair<int, HeroSkillInfo> kv in _skillMap) {
			HeroSkillInfo info = kv.Value;
			if(info.type == 0) {
				continue;
			}
			if(info.isOpen) {
				skillLv += info.level;
			}
		}
		float power = 
			0.04f * _battleAttribute.hp 
			+ 0.6f  * _battleAttribute.physical_attack 
			+ 0.3f  * _battleAttribute.magical_attack 
			+ 2f * _battleAttribute.physical_def 
			+ 2f * _battleAttribute.magical_def 
			+ 1.25f * _battleAttribute.physical_critical 
			+ 1.2f * _battleAttribute.magical_critical 
			+ 0.06f * _battleAttribute.hp_recovery 
			+ 0.15f * _battleAttribute.fury_recovery
			+ 1f  * _battleAttribute.dodge
			+ 4f * _battleAttribute.physical_piercing
			+ 4f * _battleAttribute.magical_piercing
			+ 0.6f * _battleAttribute.lifesteal
			+ 3f * (_battleAttribute.heal / 100f)
			+ 1.25f * (_battleAttribute.fury_save / 100f)
			+ 4f * skillLv;
		this.power = (int)power;
	}

	public override int power {
		set {
			if(_power != value){
				_power = value;
				DispatchEvent(new CustomEvent(POWER_CHANGE));
			}
		}
		get{
			return _power;
		}
	}
	
	public BattleAttribute baseAttribute {
		get {
			return _baseAttribute;
		}
		// The value is copied into the existing object instead of replacing the reference, so the
		// part keeps its identity. The combined attribute is then rebuilt.
		set {
			_baseAttribute.Set(value);
			CaculateBattleAttrite();
		}
	}
	
	public BattleAttribute equipAttribute {
		get {
			return _equipAttribute;
		}
		set {
			_equipAttribute.Set(value);
			CaculateBattleAttrite();
		}
	}

	public BattleAttribute skillAttribute {
		get {
			return _skillAttribute;
		}
		set {
			_skillAttribute.Set(value);
			CaculateBattleAttrite();
		}
	}

	public BattleAttribute runeAttribute {
		get {
			return _runeAttribute;
		}
		set {
			_runeAttribute.Set(value);
			CaculateBattleAttrite();
		}
	}

	/// <summary>
	/// Writes the sum into the same _battleAttribute instance, because that instance holds the
	/// listener added in the constructor.
	/// </summary>
	private void CaculateBattleAttrite() {
		_battleAttribute.Set( _baseAttribute + _equipAttribute + _skillAttribute + _runeAttribute );
	}

	public IDictionary<int,HeroEquipInfo> equipMap {
		get { 
			return _equipMap;
		}
	}
	
	public IDictionary<int,HeroSkillInfo> skillMap {
		get { 
			return _skillMap;
		}
	}
	
	public HeroTemplate heroTemplate{
		get{
			return _heroTemplate;
		}
		set{
			_heroTemplate = value;
		}
	}
	
	/// <summary>
	/// Returns null when nothing is equipped at that place; GetSkillInfo does the same for a
	/// missing skill type.
	/// </summary>
	public HeroEquipInfo GetEquipInfo (int place){
		if (_equipMap.ContainsKey(place)){
			return _equipMap[place];
		}
		return null;
	}
	
	public HeroSkillInfo GetSkillInfo (int type){
		if (_skillMap.ContainsKey(type)){
			return _skillMap[type];
		}
		return null;
	}
	
	/// <summary>
	/// Skills are keyed by type, so each type holds one skill. If the stored entry has a different
	/// skill id, a new entry replaces it.
	/// </summary>
	public void AddSkillInfo(SkillDescript skillDescript, SkillData skillData, SkillTemplate skillTemplate) {
		if (skillDescript == null) {
			DebugUtil.LogError("skill_descript表中找不到技能" + skillData.skill_id);
			return;
		}

		HeroSkillInfo skillInfo = GetSkillInfo(skillDescript.skill_type);
		if(skillInfo != null && skillInfo.skillId != skillDescript.skill_id){
			skillInfo = null;
		}
		if(skillInfo == null){
			skillInfo = new HeroSkillInfo(skillDescript,skillTemplate);
			_skillMap[skillInfo.type] = skillInfo;
		}
		// With null skillData the entry keeps its current level. Power is recalculated only when
		// the resulting level is above zero.
		if (skillData != null) {
			skillInfo.UpdateLevelInfo(skillData);
		}
		if (skillInfo.level > 0) {
			CalcPower();
		}
	}
	
	/// <summary>
	/// Each equip place holds one item. An existing entry is updated in place, and only a new entry
	/// raises EQUIP_ADDED, which carries that entry. EQUIP_ADDED is raised before EQUIP_UPDATE.
	/// </summary>
	public void AddEquipInfo (equip_info info,ItemTemplate template, int enchantLevelLimit) {
		bool isAdded = false; // 是否在添加 , 在没有添加之前会派发相应的消息
		HeroEquipInfo equipInfo = GetEquipInfo(info.equip_place);
		if(equipInfo == null){
			equipInfo = new HeroEquipInfo(info.hero_id,info.equip_id,info.equip_place);
			this._equipMap[info.equip_place] = equipInfo;
			isAdded = true;
		}
		
		equipInfo.itemTemplate = template;
		equipInfo.enchantExp = info.enchant_exp;
		equipInfo.enchantLevel = info.enchant_level;
		equipInfo.enchantLevelLimit = enchantLevelLimit;

		if(isAdded){
			DispatchEvent(new CustomEvent(EQUIP_ADDED,equipInfo));
		}
		DispatchEvent(new CustomEvent(EQUIP_UPDATE));
	}

	public int equipedAmount {
		get { 
			return _equipMap.Count;
		}
	}
	
	/// <summary>
	/// Raises only EQUIP_REMOVE_ALL, not EQUIP_UPDATE.
	/// </summary>
	public void ClearEquip() {
		_equipMap.Clear();
		DispatchEvent(new CustomEvent(EQUIP_REMOVE_ALL));
	}
	
	/// <summary>
	/// MemberwiseClone makes a shallow copy, so the clone shares the same skill and equip
	/// dictionaries, template and attribute objects with this hero.
	/// </summary>
	public HeroInfo Clone() {
		return this.MemberwiseClone() as HeroInfo;
	}
}
