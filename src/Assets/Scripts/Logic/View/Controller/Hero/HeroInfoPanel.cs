/*
 * Shows one hero in a pop-up with its name, level, power, experience bar, stars, soul-stone
 * progress, equipment bar and a rendered 3D model, plus three tabs that switch between a grow
 * panel, a detail panel and a skill panel. Open runs Init once and fills every widget from a
 * HeroInfo. For the player's own hero it also subscribes to hero and bag events, so later changes
 * redraw only the affected widgets. Clear removes those subscriptions and tears down effects,
 * sub-panels and the model. Buttons route through one name-based OnClick to the hero, bag and
 * hero-gather models, a horizontal swipe on the background steps to the neighbouring hero, and the
 * panel answers guide-system queries as an IGuideView.
 */
using Interface.Base;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utils;
using Battle;

public class HeroInfoPanel : PopContainer, IGuideView
{

	/**武将属性界面**/
	public const string OPEN_HERO_GAIN_WAY_PANEL = "opneHeroGainWayPanel";
	/**武将界面关闭**/
	public const string EVENT_PANEL_CLOSE = "eventPanelClose";
    /**武将界面点击使用经验物品按钮*/
    public const string EVENT_USE_EXP_ITEM = "evnetUseExpItem";

	private HeroDetailPanel detailPanel;
	private HeroSkillPanel skillPanel;
	/// <summary>
	/// Visible only while tab 0 is selected; it holds the stone bar, the evolve and advance buttons
	/// and their two effects.
	/// </summary>
	private GameObject growPanel;

	private HeroModel heroModel;
	private HeroInfo heroInfo;
	private BagModel bagModel;
	private GuideModel guideModel;
    private HeroGatherModel heroGatherModel;

	private UILabel txtName;
	private UISprite spCategory;
	private UILabel txtLv;
	private UILabel txtPower;
	private GameObject exp;

	private GameObject star;
	//装备栏
	private GameObject equip;
	private GameObject attrItem;
    //魂石
	private GameObject stone;
	private GameObject frame;
	private UILabel txtStone;
	private UISprite spStone;

	private UIToggle tab_0;
	private UIToggle tab_1;
	private UIToggle tab_2;

	private UILabel txtLv1;

	private UITexture modelTexture;
	private GameObject model;
	private GameObject btnEvolve;
	private GameObject btnAdvance;
    private GameObject txtEvolve;
	private GameObject txtAdvance;
	private GameObject btnExp;
	private GameObject btnStone;
    private GameObject btnGather;

	private Animator animator;

	/// <summary>
	/// Created and positioned in Init; Clear calls its Clear on every close or hero switch.
	/// </summary>
	public HeroPromote heroPromote;

	private UIEffectDisplay effect_ad;
	private UIEffectDisplay effect_ev;
	/// <summary>
	/// Selected tab, 0 to 2, parsed from the toggle's name in OnChange; ShowPanel switches on it,
	/// and Open reuses it when no tab is forced.
	/// </summary>
	private int index;
	/// <summary>
	/// Makes Init run only once, however many times Open is called.
	/// </summary>
	private bool isInit;

	/// <summary>
	/// Candidate action ids for RandomAction; each is turned into an animator state name with
	/// CharacterActionType.TO_NAME_HASH.
	/// </summary>
	private int[] actionTypes = new int[]{1, 3, 100, 101, 102, 103, 104};

	/// <summary>
	/// Caches child widgets and wires every handler. All Show* methods dereference these fields, so
	/// Init must run first, which Open ensures.
	/// </summary>
	void Init()
	{
		if(isInit)	
			return;
		isInit = true;
		Start ();
		txtName = Find<UILabel> ("txt_name");
		txtLv = Find<UILabel> ("txt_lv");
		txtLv1 = Find<UILabel> ("txt_lv1");
		txtPower = Find<UILabel> ("txt_power");
		exp = Find ("exp_progress");
		frame = Find ("bg_model");
		spCategory = Find<UISprite> ("sp_category");
		modelTexture = Find<UITexture>("model");
		modelTexture.shader = Shader.Find ("Unlit/Premultiplied Colored");
		btnExp = Find ("btn_exp");
        btnGather = Find("btn_gather");

		growPanel =  Find("panel_grow");

		stone = GameUITools.FindChild(growPanel,"stone");
		txtStone = GameUITools.FindChild<UILabel>(stone,"txt");
		spStone = GameUITools.FindChild<UISprite>(stone, "sp");
		btnStone = GameUITools.FindChild(growPanel,"btn_add");

		star = GameUITools.FindChild (gameObject, "star");
		equip = Find("equip");
		attrItem = GameUITools.FindChild(gameObject,"AttrItem");


		btnEvolve  = GameUITools.FindChild(growPanel,"btn_evolve");
		btnAdvance  = GameUITools.FindChild(growPanel,"btn_advance");

        // AddMissingComponent reuses an existing UIEffectDisplay or adds one, and each effect then
        // renders into the UITexture on its own object.
        effect_ad = NGUITools.AddMissingComponent<UIEffectDisplay>(GameUITools.FindChild(growPanel, "effect_ad"));
        effect_ev = NGUITools.AddMissingComponent<UIEffectDisplay>(GameUITools.FindChild(growPanel, "effect_ev"));

		effect_ad.targetTexture = effect_ad.GetComponent<UITexture>();
		effect_ev.targetTexture = effect_ev.GetComponent<UITexture>();

		tab_0 = Find<UIToggle>("tab_0");
		tab_1 = Find<UIToggle>("tab_1");
		tab_2 = Find<UIToggle>("tab_2");

		detailPanel =NGUITools.AddMissingComponent<HeroDetailPanel>(Find("panel_detail")); 
		skillPanel = NGUITools.AddMissingComponent<HeroSkillPanel>(Find("panel_skill")); 


		// All three tabs share OnChange, which finds the sender through UIToggle.current.
		EventDelegate.Add(tab_0.onChange,OnChange);
		EventDelegate.Add (tab_1.onChange, OnChange);
		EventDelegate.Add (tab_2.onChange, OnChange);

		// One OnClick serves every button and dispatches on GameObject name, so the child names
		// must match its switch cases.
		UIEventListener.Get (btnAdvance).onClick = OnClick;
		UIEventListener.Get (btnEvolve).onClick = OnClick;
		UIEventListener.Get (btnStone).onClick = OnClick;
		UIEventListener.Get (btnExp).onClick = OnClick;
        UIEventListener.Get(btnGather).onClick = OnClick;

		UIEventListener.Get (Find("btn_close")).onClick = OnClose;
        UIEventListener.Get(modelTexture.gameObject).onClick = OnClick;
		// Drag and press together make the swipe: OnDrag keeps the latest delta and OnPress acts
		// on it when the press is released.
		UIEventListener.Get (FindChild ("bg")).onDrag = OnDrag;
		UIEventListener.Get (FindChild ("bg")).onPress = OnPress;
		txtAdvance = GameUITools.FindChild(growPanel,"txt_advance");
		txtEvolve = GameUITools.FindChild(growPanel,"txt_evolve");

		RegisterGuidePanel ();

		heroPromote = NGUITools.AddMissingComponent<HeroPromote> (gameObject);
		heroPromote.from = new Vector3 (-194, 55);
		heroPromote.to = new Vector3 (-194, 140);
	}

	/// <summary>
	/// A null info is ignored. Otherwise the widgets are filled, the model is loaded, and ShowPanel
	/// redraws the tab held in index. Passing isShowFirstTab false keeps the current tab, which the
	/// swipe relies on.
	/// </summary>
	public void Open(HeroInfo info, bool isShowFirstTab = true)
	{
		if (info == null)
		{
			return;
		}
        Init();
        heroInfo = info;
		txtName.text = info.heroTemplate.name + HeroHelper.GetQualityLevelText(info.qualityLv);
		// Called with no event just to draw the initial experience bar.
		OnExpUpdate();
		txtLv.text = info.level + "";
		txtLv1.text = info.level + "";
		txtPower.text = info.power + "";

		spCategory.spriteName = HeroHelper.GetCategoryIconName(info.heroTemplate.category);

		ShowQuality();
		ShowStar();
		ShowStone();
		ShowEquip();
		ShowPanel();

		// show_arg is read as a 2D array: row 0 holds the model's x, y, z position and row 1 its
		// x, y, z angles. float.Parse throws if a cell is not a number.
		string[,] pair = TemplateUtil.ParseFieldTo2DArray(info.heroTemplate.show_arg);
		Vector3 pos = new Vector3(float.Parse(pair[0,0]),float.Parse(pair[0,1]),float.Parse(pair[0,2]));
		Vector3 angle = new Vector3(float.Parse(pair[1,0]),float.Parse(pair[1,1]),float.Parse(pair[1,2]));

		// Loading finishes in OnModelLoaded; until then animator is null, so PlayWinAction and
		// RandomAction do nothing.
		Singleton<UIModelDisplay>.inst.Show (modelTexture, info.modelId, pos, angle, "CommonState.idle",OnModelLoaded ,false);
		// Other players' heroes are read-only. They get no listeners and no exp or gather buttons,
		// and Clear removes the listeners under the same isMine test.
		if (heroInfo.isMine)
		{
			btnExp.SetActive (true);

            btnGather.SetActive(true);

			heroInfo.AddEventListener("expUpdate", OnExpUpdate);
			heroInfo.AddEventListener("levelUpdate",OnLevelUpdate);
			heroInfo.AddEventListener("qualityLvUpdate", OnQualityLvUpdate);
			heroInfo.AddEventListener("starLvUpdate",OnStarLvUpdate);
			heroInfo.AddEventListener("equipAdded",OnEquipAdd);
			heroInfo.AddEventListener("equipRemoveAll",ShowEquip);
			heroInfo.AddEventListener("powerChange", OnPowerChange);

			bagModel.AddEventListener("bagGoodsUpdateList",OnUpdateGoods);
		}
		else
		{
			btnExp.SetActive (false);
            btnGather.SetActive(false);
		}
		Show(true);
		// Setting the toggle raises OnChange, which sets index to 0 and shows the grow panel.
		if (isShowFirstTab)
		{
			tab_0.value = true;
		}
	}

	/// <summary>
	/// Runs on both show and hide. When isShowing is false after the base call the panel is
	/// closing, so it clears its state, tells listeners with EVENT_PANEL_CLOSE and asks the guide
	/// to recheck the "HeroMain" panel; on open it checks its own guide state.
	/// </summary>
	protected override void ToShow()
	{
		base.ToShow ();
		if (isShowing == false)
		{
            Clear();
			DispatchEvent(new CustomEvent(EVENT_PANEL_CLOSE));
			guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE,"HeroMain"));
		}
		else
		{
			CheckGuideState();
		}
	}

	/// <summary>
	/// Undoes what Open set up. It must run before a different hero is opened, or the old hero's
	/// events would keep redrawing this panel.
	/// </summary>
	private void Clear()
	{
		if(heroInfo != null && heroInfo.isMine)
		{
			heroInfo.RemoveEventListener("expUpdate", OnExpUpdate);
			heroInfo.RemoveEventListener("levelUpdate",OnLevelUpdate);
			heroInfo.RemoveEventListener("qualityLvUpdate", OnQualityLvUpdate);
			heroInfo.RemoveEventListener("starLvUpdate",OnStarLvUpdate);
			heroInfo.RemoveEventListener("equipAdded",OnEquipAdd);
			heroInfo.RemoveEventListener("equipRemoveAll",ShowEquip);
			heroInfo.RemoveEventListener("powerChange", OnPowerChange);
		}
		if(bagModel!=null &&heroInfo != null && heroInfo.isMine)
		{
			bagModel.RemoveEventListener("bagGoodsUpdateList",OnUpdateGoods);
			heroInfo = null;
		}

		effect_ad.DestroyEffect();
		effect_ev.DestroyEffect();

		skillPanel.Close();
		detailPanel.Close();
		// Removes the rendered model; model and animator are reset so the next load's callback
		// sets them fresh.
		Singleton<UIModelDisplay>.inst.Destroy(modelTexture,null);
		model = null;
		animator = null;
		heroPromote.Clear();
    }
	private void OnModelLoaded(GameObject obj)
	{
		model = obj;
		animator = model.GetComponent<Animator>();
	}
	/// <summary>
	/// 胜利动画播放
	/// </summary>
	public void PlayWinAction()
	{
		// With a zero transition time, CrossFade switches to the win state at once on layer 0 from
		// its start.
		if (animator != null)
		{
			animator.CrossFade("CommonState.win", 0, 0, 0);
		}
	}

	/// <summary>
	/// Fires for the toggle being unchecked as well as the one being checked; only the checked one
	/// acts. For "tab_2", Substring(4) gives "2", so index becomes 2.
	/// </summary>
	void OnChange()
	{
		if (UIToggle.current.value)
		{
			index = int.Parse(UIToggle.current.name.Substring(4));
			ShowPanel ();
			if (index == 2)
			{
				// The skill tab's guide check is scheduled 0.2 seconds later instead of running at
				// once.
				TimerUtils.ins.AddTask (0.2f, CheckGuideState, 1);
			}
		}
	}

	/// <summary>
	/// Shows exactly one of the three sub-panels; an index outside 0 to 2 leaves them all as they
	/// were.
	/// </summary>
	void ShowPanel()
	{
		switch (index) {
		case 0:
			{
				growPanel.SetActive(true);
				detailPanel.Close();
				skillPanel.Close();
				break;
			}
		case 1:
			{
				growPanel.SetActive(false);
				detailPanel.Open(heroInfo);
				skillPanel.Close();
				break;
			}
		case 2:
			{
				growPanel.SetActive(false);
				detailPanel.Close();
				skillPanel.Open(heroInfo);
				break;
			}
		}
	}

	void OnExpUpdate(IEvent e = null)
	{
		// 206 is the bar width passed to ShowProgress; the limit comes from the hero model for the
		// current level.
		HeroHelper.ShowProgress(exp,206,heroInfo.exp,heroModel.GetHeroExpLimit(heroInfo.level));
	}

	public void OnLevelUpdate(IEvent e = null)
	{
		txtLv.text = heroInfo.level+"";
		txtLv1.text = heroInfo.level + "";
		// The equipment bar is redrawn too, because EquipBar.Show reads the hero, whose level has
		// just changed.
		ShowEquip();
	}

	void OnQualityLvUpdate(IEvent e = null)
	{
		ShowQuality();
	}

	void OnStarLvUpdate(IEvent e)
	{

		ShowStar();
		ShowStone();
	}

	void OnPowerChange(IEvent e)
	{
		txtPower.text = heroInfo.power + "";
	}

	void OnUpdateGoods(IEvent e)
	{
		// A bag change can alter both the soul-stone count and which equipment is in stock.
		ShowStone();
		ShowEquip();
	}

	void OnEquipGridClick(GameObject target)
	{

		int place = target.GetComponent<EquipItem> ().place;
		// The slot's equipment id is looked up from template id, quality level and slot place,
		// then the bag model opens its info panel for this hero and slot.
		bagModel.OpenHcInfoPanel (true, heroModel.GetHeroEquipId (heroInfo.heroTemplate.template_id, heroInfo.qualityLv, place), heroInfo, place);
	}

	/// <summary>
	/// stone_amount is the number of stones needed to rise from the current star. Zero means no
	/// further star, so the bar shows full with "count/MAX". With a limit of 30 and 30 or more
	/// stones in the bag, the ready effect plays; with 29 it is removed.
	/// </summary>
	void ShowStone()
	{
		if(heroInfo.isMine)
		{
			stone.SetActive(true);
			btnStone.SetActive(true);
			HeroStarUpTemplate templet = heroModel.GetHeroStarUpTemplate(heroInfo.heroTemplate.template_id,heroInfo.starLv);
			int stoneLimit = templet.stone_amount;
			int stoneTemp = bagModel.GetGoodsNum(heroInfo.heroTemplate.soul_stone);
			if(stoneLimit > 0)
			{
				HeroHelper.ShowProgress(stone,202,stoneTemp,stoneLimit);
				spStone.spriteName = "progress_linghunshitiao12";
				if (stoneTemp >= stoneLimit)
				{
					effect_ev.PlayEffect (16011,new Vector3(0,0,0.6f));
				}
				else
				{
					effect_ev.DestroyEffect();
				}
			}
			else
			{
				HeroHelper.ShowProgress(stone,202,1,1);
				txtStone.text = stoneTemp + "/MAX";
				spStone.spriteName = "progress_jingyangtiao2";
				effect_ev.DestroyEffect();
			}
		}
		else
		{
			stone.SetActive(false);
			btnStone.SetActive(false);
		}

	}

	public void ShowStar()
	{
		// Lights the first starLv of five stars: at starLv 3, star_0 to star_2 are lit and star_3
		// and star_4 are dimmed.
		for(int i = 0 ;i < 5 ; i++)
		{
			UISprite starSprite = GameUITools.FindChild<UISprite>(star,"star_" + i);
			starSprite.spriteName = (i < heroInfo.starLv) ? "icon-xingxing1-a" : "icon-xingxing1-b";
		}

		if(heroInfo.isMine)
		{
			// At five stars the evolve button gives way to its text.
			if(heroInfo.starLv  < 5)
			{
				txtEvolve.SetActive(false);
				btnEvolve.SetActive(true);
			}
			else
			{
				txtEvolve.SetActive(true);
				btnEvolve.SetActive(false);
			}
		}
		else
		{
			txtEvolve.SetActive(false);
			btnEvolve.SetActive(false);
		}
	}

	public void ShowQuality()
	{

		txtName.text = heroInfo.heroTemplate.name + HeroHelper.GetQualityLevelText(heroInfo.qualityLv);
		HeroHelper.ShowHeroModelFrame(frame,heroInfo.qualityLv);

		if(heroInfo.isMine )
		{
			// Quality level 10 is the cap here: below it the advance button shows, at or above it
			// the text does.
			if(heroInfo.qualityLv < 10)
			{
				txtAdvance.SetActive(false);
				btnAdvance.SetActive(true);
			}
			else
			{
				txtAdvance.SetActive(true);
				btnAdvance.SetActive(false);
			}
		}
		else
		{
			txtAdvance.SetActive(false);
			btnAdvance.SetActive(false);
		}
	}

	void OnEquipAdd(IEvent e )
	{
		// The event data must be a HeroEquipInfo. The new slot's effect plays first, then the
		// whole bar is redrawn.
		HeroEquipInfo info = (HeroEquipInfo)e.eventData;
		EquipItem ep = equip.GetComponent<EquipBar>().GetEquipItem(info.equipPlace);
		ep.PlayEffect();
		ShowEquip(e);
	}

	void ShowEquip(IEvent e = null)
	{
		EquipBar eS = equip.GetComponent<EquipBar>();

		// The EquipBar is added on the first call and given its state sprite names; later calls
		// reuse it.
		if(eS == null)
		{
			eS = equip.AddComponent<EquipBar>();
			eS.noneStateSpName = "panel_wuzhuangbei";
			eS.yieldStateSpName = "panel_meizhuangbei";
			eS.enableStateSpName = "panel_kezhuangbei";
			eS.composeStateSpName = "panel_kehecheng";
		}

		eS.Show(heroInfo);

		BetterList<EquipItem> tmp = eS.GetEquipList ();
		for (int i = 0; i < tmp.size;i++ )
		{
			EquipItem item = tmp[i];
			// Slots respond to clicks only for the player's own hero; otherwise their colliders
			// are turned off.
			if (heroInfo.isMine)
			{
				item.GetComponent<BoxCollider>().enabled = true;
				UIEventListener.Get(item.gameObject).onClick = OnEquipGridClick;
			}
			else
			{
				item.GetComponent<BoxCollider>().enabled = false;
			}
		}
		// 满了才提示
		 if (heroInfo.isMine)
		{
			// The advance effect plays when every slot in EQUIP_PLACE is filled and quality is
			// still below 10.
			if(heroInfo.equipedAmount == HeroConst.EQUIP_PLACE.Length && heroInfo.qualityLv < 10)
			{
				effect_ad.PlayEffect (16011,new Vector3(0,0,0.6f));
			}
			else
			{
				effect_ad.DestroyEffect();
			}
		}
		else
		{
			effect_ad.DestroyEffect();
		}
	}

	void RandomAction()
	{
		if(animator == null)
			return ;
		// If the animator's bool for the chosen state is false, the action with id 100 is played
		// instead.
		int actionType = actionTypes [Random.Range(0,6)];
		string actionState = CharacterActionType.TO_NAME_HASH(actionType);
		bool b = animator.GetBool(actionState);
		if (b == false)
		{
			actionState = CharacterActionType.TO_NAME_HASH(100);
		}
		animator.CrossFade(actionState, 0, 0, 0);
	}
	/// <summary>
	/// Coroutine that waits delay seconds and then asks the guide model for an alert guide check.
	/// </summary>
	IEnumerator DelayGuide(float delay)
	{
		yield return new WaitForSeconds(delay);
		guideModel.CheckAlertGuide ();
	}

	void OnClick(GameObject obj)
	{
		switch (obj.name)
		{
			case "btn_evolve":
			{
				// Sets the callback run when an alert's tween ends, so the guide check happens
				// after the evolve alert.
				AlertContainer.tweenCallBack = delegate {
					if(guideModel != null) guideModel.CheckAlertGuide();
				};
				// The request carries only the hero id; the hero model's listener does the work.
				heroModel.DispatchEvent(new CustomEvent("eventRequestEvolveHero", heroInfo.id));
				break;
			}
			case "btn_advance":
			{
				AlertContainer.tweenCallBack = delegate {
					if(guideModel != null) guideModel.CheckAlertGuide();
				};
				heroModel.DispatchEvent(new CustomEvent("eventRequestAdvanceHero", heroInfo.id));
				break;
			}
			case "btn_add":
			{
				heroModel.OpenGainPanel(heroInfo.tId);
				break;
			}
			case "btn_exp":
			{
				// Records the hero and the use index on the bag model before opening bag page 4,
				// so that page knows which hero receives the experience.
				bagModel.heroUseExpIndex = 1;
				bagModel.heroIdUseExp = heroInfo.id;
				bagModel.OpenMainPanel(4);
				break;
			}
            // "model" is the name of the model texture's object, so tapping the hero plays a
            // random action.
            case "model":
                RandomAction();
                break;
            case "btn_gather":
                heroGatherModel.OpenMainPanel();
                break;
		}
	}

    /// <summary>
    /// Latest drag delta; reset to zero after a swipe is handled.
    /// </summary>
    Vector2 mDragOffset;
    void OnDrag(GameObject go, Vector2 delta)
    {
        mDragOffset = delta;

    }
    /// <summary>
    /// On release with a non-zero horizontal drag, steps through the own or other hero list and
    /// wraps at both ends. Dragging right moves back one: with 4 heroes at index 0 it goes to -1
    /// and wraps to 3. If the hero is not in the list, IndexOf gives -1, which becomes 3 forward or
    /// 0 backward.
    /// </summary>
    void OnPress(GameObject go, bool isPressed)
    {
        if (!isPressed)
        {
            if (mDragOffset.x != 0)
            {
                int index;
                bool forward = mDragOffset.x > 0 ? true : false;
                List<HeroInfo> heroList;

                if (heroInfo.isMine)
                    heroList = heroModel.GetHeroInfoList();
                else
                    heroList = heroModel.GetOtherHeroInfos();

                if (heroList == null || heroList.Count < 1)
                    return;

                    index = heroList.IndexOf(heroInfo);

                    if (forward == true)
                        index--;
                    else
                        index++;

                    if (index < 0)
                        index = heroList.Count - 1;
                    else if (index >= heroList.Count)
                        index = 0;

                    // Clear runs before Open so the previous hero's listeners and model are
                    // released; Open is called with false so the current tab stays.
                    Clear();
                        
                    Open(heroList[index], false);

                mDragOffset = Vector2.zero; 
            }
        }
    }

	/// <summary>
	/// Coroutine that waits delay seconds and then asks the guide model for an alert guide check.
	/// </summary>
	IEnumerator DelayCheckAlertGuideState(float delay)
	{
		yield return new WaitForSeconds(delay);
		guideModel.CheckAlertGuide ();
	}
    #region Override

    /// <summary>
    /// The model with this id is passed to InjectModel as the hero model.
    /// </summary>
    public override int ModelId
	{
		get
		{
			return (int)EnumModel.Id.hero;
		}
	}

	public override void InjectModel (IModel modelI)
	{
		heroModel = modelI as HeroModel;
	}

	public override int[] OtherModelId
	{
		get{
            // The order here must match the indices read in InjectOtherModels: bag 0, guide 1,
            // hero gather 2.
            return new int[] { (int)EnumModel.Id.bag, (int)EnumModel.Id.guide, (int)EnumModel.Id.heroGather };
		}
	}

	public override void InjectOtherModels (List<IModel> modelsI)
	{
		bagModel = modelsI [0] as BagModel;
		guideModel = modelsI [1] as GuideModel;
        heroGatherModel = modelsI[2] as HeroGatherModel;
	}

	#endregion

	#region IGuideView implementation

	/// <summary>
	/// "FirstLevelUpBtn" resolves to the add button of the skill_1 item; any other key is a child
	/// name. An active equipment slot that is already equipped returns null, so the guide never
	/// points at a filled slot.
	/// </summary>
	public GameObject GetElement(string key)
	{
        GameObject target = null;

        //概览界面

        if (key == "FirstLevelUpBtn")
        {
            SkillItem item = Find<SkillItem>("skill_1");

            if (item != null)
            {
                return item.btnAdd.gameObject;
            }
            else
            {
                return null;
            }
        }
        else
        {
            target = Find(key);
        }
		
        if (target != null)
        {
            if (target.activeInHierarchy)
            {
                EquipItem item = target.GetComponent<EquipItem>();

                if (item != null)
                {
                    if (item.state == EquipItem.EquipState.equiped)
                    {
                        target = null;
                    }
                }
            }
        }

        return target;
    }

	public bool Showing()
	{
		return isShowing;
	}
	
	public void CheckGuideOnClose()
	{
	}

	public void CheckGuideState()
	{
		// Uses the same "HeroInfoPanel" key under which RegisterGuidePanel registers this panel.
		guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE,"HeroInfoPanel"));
	}

	public void RegisterGuidePanel()
	{
		Singleton<GuideManager>.inst.SetGuidePanelByType ("HeroInfoPanel", this);
	}
	#endregion
}
