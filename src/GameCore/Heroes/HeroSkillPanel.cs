/*
 * Skill page of a hero: one SkillItem per skill type, plus, for the player's own heroes, a
 * skill-point counter with a recovery countdown and a buy button. Open builds the widgets once,
 * subscribes to skill and user-info events only for own heroes, and fills the items. Close removes
 * those same listeners, closes every item and hides the page. Update refreshes the counter about
 * once a second while an own hero is open.
 */
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;
/// <summary>
/// HeroSkillPanel
/// 武将技能界面
/// </summary>
public class HeroSkillPanel:BaseView
{
	private HeroInfo heroInfo;
	private HeroModel heroModel;

	private GameObject items;
	private GameObject btnAdd;
	private UILabel txtTime;
	private List<SkillItem> itemList;
	private bool isInit;
	
	public HeroSkillPanel()
	{
	}
	
	//Init
	private void Init()
	{
		// Guards against running setup twice; base.Start is called here because this class's own
		// Start override does nothing.
		if(isInit) return;
		isInit = true;
		base.Start();
		items = GameUITools.FindChild(gameObject, "items");
		itemList = new List<SkillItem>();
		//初始化练气，技能
		for(int i = 0, length = HeroConst.SKILL_TYPE.Length; i < length; i ++)
		{
			int type = HeroConst.SKILL_TYPE[i];
			// Type 0 in HeroConst.SKILL_TYPE gets no item; every other type needs a child named
			// skill_<type> under items.
			if(type == 0) continue;
			GameObject item = GameUITools.FindChild(items, "skill_" + type);
			SkillItem skillItem = item.AddComponent<SkillItem>();
			skillItem.type = type;
			itemList.Add(skillItem);
		}
		btnAdd = GameUITools.FindChild(gameObject, "btn_buy");
		txtTime = GameUITools.FindChild<UILabel>(gameObject, "txt_time");
		//添加事件
		UIEventListener.Get(btnAdd).onClick = OnBuySkillPoint;
	}
	
	public void Open(HeroInfo info)
	{
		gameObject.SetActive(true);
		Init();
		heroInfo = info;
		if(heroInfo.isMine)
		{
			heroInfo.AddEventListener("skillAdded", OnSkillAdded);
			userModel.myUserInfo.AddEventListener("eventUserInfoUpdate", ShowSkillPoint);
			ShowSkillPoint();
			txtTime.gameObject.SetActive(true);
		}
		else
		{
			btnAdd.SetActive(false);
			txtTime.gameObject.SetActive(false);
		}
		ShowSkill();
	}
	
	public void Close()
	{
		if(heroInfo != null)
		{
			if(heroInfo != null && heroInfo.isMine)
			{
				heroInfo.RemoveEventListener("skillAdded", OnSkillAdded);
				userModel.myUserInfo.RemoveEventListener("eventUserInfoUpdate", ShowSkillPoint);
			}
			heroInfo = null;
			for(int i = 0; i < itemList.Count; i ++)
			{
				SkillItem item = itemList[i];
				item.Close();
			}
		}
		if(gameObject != null)
			gameObject.SetActive(false);
	}
	
	//ShowSkillPoint
	private void ShowSkillPoint(IEvent e = null)
	{
		string str = "技能点数：[25fb06]" + userModel.myUserInfo.skillPoint + "[-]";
		if(userModel.myUserInfo.skillPoint < userModel.myUserInfo.skillPointLimit)
		{
			// The countdown is the time left in a 300-unit recovery period, capped at 300: with
			// lastRecoverTime 1000 and serverTime 1120 it shows 180.
			str += " (" + TimeUtils.Time2Str(Mathf.Min(userModel.lastRecoverTime + 300 - systemModel.serverTime, 300)) + ")";
		}
		else
		{
			str += "(技能点已满)";
		}
		txtTime.text = str;
		// The buy button appears only once the points reach zero or below.
		btnAdd.SetActive(userModel.myUserInfo.skillPoint <= 0);
	}
	
	private float nextCount;
	//Update
	private void Update()
	{
		if(heroInfo != null && heroInfo.isMine && RealTime.time > nextCount)
		{
			nextCount = RealTime.time + 1;
			ShowSkillPoint();
		}
	}
   
	public override void Start ()
	{
	}
	
	//OnSkillAdded
	private void OnSkillAdded(IEvent e)
	{
		ShowSkill();
	}
	
	//ShowSkill
	private void ShowSkill(IEvent e = null)
	{
		for(int i = 0; i < itemList.Count; i ++)
		{
			SkillItem item = itemList[i];
			item.Show(heroInfo.id, heroInfo.GetSkillInfo(item.type), heroInfo.isMine);
		}
	}
	
	//OnBuySkillPoint
	private void OnBuySkillPoint(GameObject go)
	{
		heroModel.DispatchEvent(new CustomEvent("eventRequestBuySkillPoint", null));
	}
	
	
	public override int ModelId {
		get {
			return (int)EnumModel.Id.hero;
		}
	}

	public override void InjectModel (Interface.Base.IModel modelI)
	{
		heroModel=modelI as HeroModel;
	}
	SystemModel systemModel;
	UserModel userModel;
	public override int[] OtherModelId {
		get {
			// The order here sets the order of the list passed to InjectOtherModels, which reads
			// system at index 0 and user at index 1.
			return new int[]{(int)EnumModel.Id.system,(int)EnumModel.Id.user};
		}
	}

	public override void InjectOtherModels (List<Interface.Base.IModel> modelsI)
	{
		systemModel=modelsI[0] as SystemModel;
		userModel=modelsI[1] as UserModel;
	}

}
