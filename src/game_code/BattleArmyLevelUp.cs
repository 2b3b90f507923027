/*
 * Popup that shows a team level-up as old and new values for team level, energy, vigour and hero
 * level cap. Awake collects four rows and makes a click anywhere on the popup close it. The
 * injected models feed UpdateShow, which reads the team templates for the previous and current
 * level. ToShow plays the win ring effect and hides the guide view while shown, and on hiding
 * restores the guide and runs its check.
 */
using UnityEngine;
using Battle;
using System.Collections.Generic;

//战队升级界面
public class BattleArmyLevelUp : PopContainer {

	public BattleArmyModel model;

	private UserModel userModel;

	private MyUserInfo myUserInfo;

	private List<BattleArmyLevelUpItem> items;
	private UIEffectDisplay winRing;
	private GuideModel guideModel;

	public BattleArmyLevelUp()
	{
	}

	private void Awake()
	{
		// UpdateShow writes items[0] to items[3], so this lookup has to yield four rows.
		items = this.Find<BattleArmyLevelUpItem>("item", 1, 4);
		winRing = this.Find<UIEffectDisplay>("winRing");
		UIEventListener.Get(gameObject).onClick = this.OnClose;
	}
	public override void Start ()
	{
		base.Start();
	}
	protected override void ToShow()
	{
		isShowCoverPanel = true;
		isShowTweenDown = true;
		base.ToShow();
		// UpdateShow runs again on every show, so the rows reflect the user info current at that
		// moment.
		if(isShowing)
			UpdateShow();
		if(isShowing)
		{
			winRing.PlayEffect(BattleBasic.BATTLE_WIN_PANEL_EFFECT, new Vector3(0,0,5));
			Singleton<PanelStateManager>.inst.UpdatePanelState("BattleArmyLevelUp", true);
			if(guideModel != null)
			{
				guideModel.ShowGuideView(false);
			}
		}
		else
		{
			Singleton<PanelStateManager>.inst.UpdatePanelState("BattleArmyLevelUp", false);
			guideModel.ShowGuideView(true);
			winRing.DestroyEffect();
			guideModel.CheckGuide();
		}
	}


	protected override void OnCoverPanel(GameObject go)
	{
		OnClose(null);
	}

	private void UpdateShow()
	{
		if(model == null && userModel == null)
			return;

		// The previous level is teamLevel - 1; at level 5 this fetches template "4", and a missing
		// template stops the update.
		long key = (myUserInfo.teamLevel - 1);
		TeamTemplate t = model.GetTeamTemplate(key.ToString());
		if(t == null)
			return;

		items[0].oldValue.text = key + "";
		items[1].oldValue.text = (myUserInfo.energy - t.award_vigour) + "";
		items[2].oldValue.text = t.vigour + "";
		items[3].oldValue.text = t.hero_level + "";

		key = myUserInfo.teamLevel;
		t = model.GetTeamTemplate(key.ToString());
		items[0].newValue.text = key + "";
		items[1].newValue.text = myUserInfo.energy + "";
		items[2].newValue.text = t.vigour + "";
		items[3].newValue.text = t.hero_level + "";
		// This replaces the value set above, so the old energy shown is current energy minus the
		// new level's award_vigour; at energy 60 with an award of 20 it reads 40.
		items[1].oldValue.text = (myUserInfo.energy - t.award_vigour) + "";

	}
	public override int ModelId{get{return (int)EnumModel.Id.battleArmy;}}
	public override void InjectModel (Interface.Base.IModel modelI)
	{
		this.model = modelI as BattleArmyModel;
	}
	public override int[] OtherModelId {get { return new int[]{(int)EnumModel.Id.user, (int)EnumModel.Id.guide};}}
	/*
 * 战队模块，用户模型
 * */
	public override void InjectOtherModels (List<Interface.Base.IModel> modelsI)
	{
		// Indexes follow the OtherModelId order: user model first, guide model second.
		this.userModel = modelsI[0] as UserModel;
		guideModel = modelsI[1] as GuideModel;
		this.myUserInfo = userModel.myUserInfo;
		UpdateShow();
		//屏蔽临时引导界面
		guideModel.ShowGuideView(false);
	}
}
