/*
 * Shows a full-screen panel for a newly obtained hero with its name, category icon, skill icons,
 * stars, a model rendered into a texture and two effects. ShowHero fills and opens the panel and
 * stores a one-shot callback. A click on the background closes it, notifies the hero model and
 * runs the callback once. The guide view is hidden while the panel is up. On hide, the model and
 * effects are destroyed, the guide view comes back, guide checks go out for two panels and the
 * panel returns to its original parent.
 */
using Interface.Base;
using UnityEngine;
using System;
using System.Collections.Generic;

public class HeroNewPanel : PopContainer
{
	private UILabel txtName;
	private UILabel txtName2;
	private UISprite iconCategory;
	private UITexture modelTexture;
	private GameObject msg;
	private UILabel txtMsg;
	private GameObject star;
	
	private bool isInit;
	
	private HeroModel model;
	private GuideModel guideModel;
	
	private Action onceAction;
	private UIEffectDisplay effect1;
	private UIEffectDisplay effect2;
	private Transform originParent ;
	
	public override int ModelId {
		get {
			return (int)EnumModel.Id.hero;
		}
	}
	public override void InjectModel (Interface.Base.IModel modelI)
	{
		model = modelI as HeroModel;
	}
	public override int[] OtherModelId {
		get {
			return new int[] {
				(int)EnumModel.Id.guide
			};
		}
	}
	/// <summary>
	/// The guide view is hidden as soon as the guide model arrives, before the panel is first
	/// shown.
	/// </summary>
	public override void InjectOtherModels (List<Interface.Base.IModel> modelsI)
	{
		guideModel = modelsI[0] as GuideModel;
		if (guideModel!=null){
			guideModel.ShowGuideView(false);
		}
	}
	
	
	/// <summary>
	/// Runs once; tex_1 and tex_2 each get an effect display that draws into its own UITexture.
	/// </summary>
	private void Init()
	{
		if (isInit)
			return;
		isInit = true;
		
		txtName = Find<UILabel>("txt_name_1");
		txtName2 = Find<UILabel>("txt_name_2");
		iconCategory = Find<UISprite>("icon_category");
		
		modelTexture = Find<UITexture>("model");
		
		star = FindChild("star");
		
		msg = Find("msg");
		txtMsg = GameUITools.FindChild<UILabel>(msg, "txt_msg");
		
		GameObject bg = Find("bg");
		UIEventListener.Get(bg).onClick = OnClose;
		
		effect1 = Find("tex_1").AddComponent<UIEffectDisplay>();
		effect1.targetTexture = effect1.GetComponent<UITexture>();
		effect2 = Find("tex_2").AddComponent<UIEffectDisplay>();
		effect2.targetTexture = effect2.GetComponent<UITexture>();
	}
	
	public void ShowHero(HeroTemplate ht, int[] icon, int stoneNum, Action callBack = null)
	{
		Init();
		
		// A positive stoneNum shows the conversion message with that count, e.g. 10 shows 10
		// stones; 0 or less hides it.
		if (stoneNum > 0)
		{
			msg.SetActive(true);
			txtMsg.text = "英雄已拥有，转换为" + stoneNum + "个灵魂石";
		}
		else
		{
			msg.SetActive(false);
		}
		
		txtName.text = ht.name;
		txtName2.text = ht.name;		
		iconCategory.spriteName = HeroHelper.GetCategoryIconName(ht.category);

		// icon is read with the same index as HeroConst.SKILL_TYPE, so it needs at least that many
		// entries; slots whose type is SKILL_TYPE_0 are skipped, and the others go to children
		// named "skill_" plus the type.
		for (int i = 0, count = HeroConst.SKILL_TYPE.Length; i < count; ++i)
		{
			int type = HeroConst.SKILL_TYPE[i];
			if (type == HeroConst.SKILL_TYPE_0)
				continue;
			GameObject g = GameUITools.FindChild(gameObject, "skill_" + type);
			HeroHelper.ShowSkillIcon(g, icon[i], type);
		}
		
		// show_arg needs two rows of three numbers: row 0 sets the model rotation and row 1 its
		// position; fewer values make the indexing or float.Parse throw.
		string[,] showArg = TemplateUtil.ParseFieldTo2DArray(ht.show_arg);
		Vector3 rotate = new Vector3(float.Parse(showArg[0, 0]), float.Parse(showArg[0, 1]), float.Parse(showArg[0, 2]));
		Vector3 transform = new Vector3(float.Parse(showArg[1, 0]), float.Parse(showArg[1, 1]), float.Parse(showArg[1, 2]));
		Battle.Singleton<UIModelDisplay>.inst.Show(modelTexture, ht.model, rotate, transform,"CommonState.win");
		HeroHelper.ShowStar(star, 5, ht.star_level);
		
		Show(true);
		// A new call replaces any callback that has not run yet.
		onceAction = callBack;
		
		effect1.PlayEffect(16024 , new Vector3(0,0,2));
		effect2.PlayEffect(16025 , new Vector3(0,0,6.5f));
	}
	
	protected override void ToShow()
	{
		isShowCoverPanel = true;
		
		// The parent is read before base.ToShow on every show and hide, and it is put back at the
		// end of a hide.
		originParent = gameObject.transform.parent;
		
		base.ToShow();
		if (!isShowing)
		{
			if (guideModel!=null){
				guideModel.ShowGuideView(true);
			}
			Battle.Singleton<UIModelDisplay>.inst.Destroy(modelTexture);
			effect1.DestroyEffect();
			effect2.DestroyEffect();
			guideModel.CheckGuide();
			guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "HeroMain"));
			guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE,"ChestAwardPanel"));
			gameObject.transform.parent = originParent;
		}
		else
		{
			if (guideModel!=null){
				guideModel.ShowGuideView(false);
			}
		}
	}
	
	/// <summary>
	/// The callback is cleared after it runs, so each ShowHero fires it at most once.
	/// </summary>
	protected void OnClose(GameObject go = null)
	{
		Show(false);
		model.openNewPanel1();
		if (onceAction != null)
		{
			onceAction();
			onceAction = null;
		}
	}
	
	
	protected override bool fullScreen
	{
		get { return true; }
	}
}
