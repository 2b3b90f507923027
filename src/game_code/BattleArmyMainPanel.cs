/*
 * Team info panel that shows the team name, level, experience, account ID, the friend and
 * hero-level caps from the team template, and hero counts per ability category. It also opens the
 * rename, head change, settings, gift exchange and hero gallery panels. Awake looks up the
 * controls, Start wires their click handlers, and InjectOtherModels stores the models, fills the
 * display once and subscribes UpdateArmyInfo to three user-info events. Dispose removes those
 * subscriptions, so the panel stops refreshing after it.
 */
using Interface.Base;
using UnityEngine;

using System.Collections.Generic;
public class BattleArmyMainPanel : PopContainer {

	private BattleArmyModel model;

	private UserModel userModel;

	private HeroModel heroModel;

	private HeroGatherModel heroGatherModel;

	private GiftExchangeModel giftExchangeModel;
	private SetModel setModel;

	private MyUserInfo myUserInfo;

	#region Controls

	private UIButton close;

	private GameObject armyName;//修改战队名称

	private UIButton btnName;//修改名称

	private UIButton btnChangeAccound;//切换战队

	private UIButton btnQuit;//退出

	private UIButton btnSetting;//设置

	private UIButton btnGiftExchange;//礼包兑换码


	private UIButton btnLookPicture;//进入图鉴


	private UIButton btnQuitGongHui;//退出公会

	private UIButton btnEnterGongHui;//进入公会


	private UILabel labName;//等级名
	private UILabel roleLv;//角色等级
	private UILabel labExp;//经验值

	private UILabel labHeroLvMax;//伙伴等级上限

	private UILabel labFriendMax;//好友上限



	private UILabel labId;//账号ID

	private UILabel labGongHuiName;//工会名

	private UILabel labGongHuiID;//工会ID

	private UILabel labTanKeVal;

	private UILabel labShuChuVal;

	private UILabel labFuZhuVal;


	private UISlider sliTanKe;

	private UISlider sliShuChu;

	private UISlider sliFuZhu;


	//头像
	private UISprite icon_hero;
	private GameObject openHeroProfile;//修改头像
	#endregion

	public BattleArmyMainPanel()
	{
	}

	private void Awake()
	{
		close = this.Find<UIButton>("btnClose");
		btnName = Find<UIButton>("btnName");
		armyName = Find("armyName");

		btnChangeAccound = Find<UIButton>("btn_ChangeAccound");

		btnQuit = Find<UIButton>("btn_Quit");


		btnSetting = Find<UIButton>("btn_Setting");

		btnGiftExchange = Find<UIButton>("btn_giftExchange");


		btnLookPicture = Find<UIButton>("btn_LookPicture");




		btnQuitGongHui = Find<UIButton>("btn_QuitGongHui");

		btnEnterGongHui = Find<UIButton>("btn_EnterGongHui");

		roleLv = Find<UILabel>("txt_herolevel");
		labName = Find<UILabel>("txt_name");

		labExp = Find<UILabel>("txt_exp");

		labFriendMax = Find<UILabel>("txt_friendMax");

		labHeroLvMax = Find<UILabel>("txt_herolvMax");

		labId = Find<UILabel>("txt_accoundId");

		labGongHuiName = Find<UILabel>("txt_gonghuiName");

		labGongHuiID = Find<UILabel>("txt_gonghuiID");

		labTanKeVal = Find<UILabel>("txt_tankeval");

		labShuChuVal = Find<UILabel>("txt_shuchuval");

		labFuZhuVal = Find<UILabel>("txt_fuzhuval");

		sliTanKe = Find<UISlider>("slider_tanke");

		sliShuChu = Find<UISlider>("slider_shuchu");

		sliFuZhu = Find<UISlider>("slider_fuzhu");

		icon_hero = Find<UISprite>("heroprofile/icon_hero");//头像

		openHeroProfile = Find("heroprofile");//头像
	}
	public override void Start ()
	{
		base.Start();
		// These handlers need the controls Awake found; the name button and the armyName object
		// both open the rename panel.
		UIEventListener.Get(this.close.gameObject).onClick = this.OnClose;

		UIEventListener.Get(this.btnName.gameObject).onClick = this.OnBtnName;
        UIEventListener.Get(armyName).onClick = this.OnBtnName;
		UIEventListener.Get(this.btnChangeAccound.gameObject).onClick = this.OnBtnChangeAccount;
		UIEventListener.Get(this.btnQuit.gameObject).onClick = this.OnBtnQuit;
		UIEventListener.Get(this.btnSetting.gameObject).onClick = this.OnBtnSetting;

		UIEventListener.Get(this.btnGiftExchange.gameObject).onClick = this.OnBtnGiftExchange;
		UIEventListener.Get(this.btnLookPicture.gameObject).onClick = this.OnBtnLookPicture;
		UIEventListener.Get(this.btnQuitGongHui.gameObject).onClick = this.OnBtnQuitGongHui;
		UIEventListener.Get(this.btnEnterGongHui.gameObject).onClick = this.OnBtnEnterGongHui;

		// Both guild buttons are hidden here, and this class never re-enables them.
		btnQuitGongHui.gameObject.SetActive(false);

		btnEnterGongHui.gameObject.SetActive(false);

		UIEventListener.Get(openHeroProfile).onClick = OnBtnHead;
	}

	//打开礼包兑换界面
	private void OnBtnGiftExchange(GameObject go)
	{
		// Gift codes need team level 12 or more; at level 11 the message is shown and the exchange
		// panel stays closed.
		if(myUserInfo.teamLevel < 12)
		{
			GameUITools.ShowMsg("您的战队等级不足12级，无法兑换");
			return;
		}
		giftExchangeModel.OpenMainPanel();
	}

	/// <summary>
	/// The default null argument lets this method serve both as an event listener and as a direct
	/// call from InjectOtherModels.
	/// </summary>
	private void UpdateArmyInfo(IEvent obj = null)
	{
		labName.text = myUserInfo.teamName;
		// The experience cap is the exp field of the current level's template, shown as
		// current/cap, for example 350/1000.
		int MaxVal = model.GetTeamTemplate(userModel.myUserInfo.teamLevel + "").exp;
		labExp.text = "" + myUserInfo.teamExp + "/" + MaxVal;
		roleLv.text = myUserInfo.teamLevel + "";
		labId.text = myUserInfo.accountId.ToString();

		// Counts heroes in categories 1, 2 and 3 against a fixed 30; slider values are count /
		// 30f, so 12 heroes give 0.4.
		labTanKeVal.text = GetHeroNum(1) + "/30";
		labShuChuVal.text = GetHeroNum(2) + "/30";
		labFuZhuVal.text = GetHeroNum(3) + "/30";
		sliTanKe.value = GetHeroNum(1) / 30f;
		sliShuChu.value = GetHeroNum(2) / 30f;
		sliFuZhu.value = GetHeroNum(3) / 30f;



		TeamTemplate t = model.GetTeamTemplate(myUserInfo.teamLevel + "");
		// limit_friends and hero_level come from the same current-level template that supplies the
		// exp cap.
		labFriendMax.text = "" + t.limit_friends;
		labHeroLvMax.text = "" + t.hero_level;

		//修改头像
		if(myUserInfo.headId!=1)
		{
			// Only a head ID other than 1 loads an icon, so ID 1 leaves the sprite as it is.
			IconUtils.LoadIcon(icon_hero,myUserInfo.headId);
		}
	}
    /// <summary>
    /// Walks every entry in heroModel.heroInfoMap on each call, counting those whose template
    /// ability_category equals type; UpdateArmyInfo calls it six times.
    /// </summary>
    int GetHeroNum(int type)
	{
		int num = 0;
		foreach(HeroInfo hi in heroModel.heroInfoMap.Values)
		{
			if(hi.heroTemplate.ability_category == type)
				num++;
		}
		return num;
	}


	private void OnBtnName(GameObject go)
	{
		model.OpenChangeName(true);
	}
	private void OnBtnHead(GameObject go)
	{
		model.OpenChangeHead();
	}

    private void OnBtnChangeAccount(GameObject go)
	{
		
	}

    private void OnBtnQuit(GameObject go)
	{

	}

    private void OnBtnSetting(GameObject go)
	{
		setModel.OpenMainPanel();
	}

    private void OnBtnLookPicture(GameObject go)
	{
		heroGatherModel.OpenMainPanel();
	}


    private void OnBtnQuitGongHui(GameObject go)
	{
	}

    private void OnBtnEnterGongHui(GameObject go)
	{

	}

	
    public override int ModelId { get { return (int)EnumModel.Id.battleArmy; } }

    /*
     * 战队模块，用户模型
     * */
    public override void InjectModel(Interface.Base.IModel modelI)
    {
		this.model = modelI as BattleArmyModel;
    }

	public override int[] OtherModelId {get { return new int[]{(int)EnumModel.Id.user, (int)EnumModel.Id.hero, (int)EnumModel.Id.heroGather, (int)EnumModel.Id.giftExchange, (int)EnumModel.Id.set};}}
	/*
	 * 战队模块，用户模型
	 * */
	public override void InjectOtherModels (List<Interface.Base.IModel> modelsI)
	{
		// Indexes follow the OtherModelId order: user, hero, heroGather, giftExchange, set.
		this.userModel = modelsI[0] as UserModel;
		heroModel = modelsI[1] as HeroModel;
		heroGatherModel = modelsI[2] as HeroGatherModel;
		giftExchangeModel = modelsI[3] as GiftExchangeModel;
		setModel = modelsI[4] as SetModel;

		// myUserInfo must be set before UpdateArmyInfo and the listener registrations, which both
		// read it.
		this.myUserInfo = userModel.myUserInfo;
		UpdateArmyInfo();
		myUserInfo.AddEventListener("eventUserInfoUpdate",UpdateArmyInfo);
		myUserInfo.AddEventListener("teamNameUpdate",UpdateArmyInfo);
		myUserInfo.AddEventListener("teamHeadUpdate", UpdateArmyInfo);
	}

	protected override void ToShow()
	{
		isShowCoverPanel = true;
		base.ToShow();
	}

	public override void Dispose()
	{
		// The null check and reset let Dispose run twice without removing the listeners a second
		// time.
		if(myUserInfo != null)
		{
			myUserInfo.RemoveEventListener("eventUserInfoUpdate",UpdateArmyInfo);
			myUserInfo.RemoveEventListener("teamNameUpdate",UpdateArmyInfo);
			myUserInfo.RemoveEventListener("teamHeadUpdate", UpdateArmyInfo);
			myUserInfo = null;
		}
		base.Dispose();
	}
}
