/*
 * Builds and refreshes a scrollable two-column hero list for one of four tabs, showing either the
 * player's own heroes or another user's. On each show, Init wires the tabs and buttons once, then
 * ShowHeroListTab moves the current item objects into a pool and AddHeroList rebuilds the list.
 * For the player's own view the order is: templates whose soul stones already cover the cost, then
 * owned heroes, then a divider line and the remaining unowned templates. The shared posY cursor
 * tracks layout as LayoutItems moves it down, and at the end it sets the container height. Clicks
 * open the info panel, open a gain panel or send a summon request, and the guide system finds
 * items through GetElement.
 */
using Interface.Base;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Battle;


public class HeroMain : PopContainer, IGuideView
{
	/**英雄列表item**/
	private GameObject heroItem;
	/**调用英雄提示线**/
	private GameObject mLine;
	private GameObject btnGather;
	/** 英雄列表 容器 */
	private UIScrollView scrollView;
	private UIWidget itemContainer;
	/** 英雄列表 缓存 */
	private BetterList<GameObject> itemCache = new BetterList<GameObject>();
	/// <summary>
	/// Holds every item object in the list now shown; RecycleHeroItem drains it into itemCache, so
	/// each pooled object sits in one list or the other.
	/// </summary>
	private BetterList<GameObject> itemsCur = new BetterList<GameObject>();
	/** 当前英雄列表分类 */
	private UIToggle currentTab;
	private bool isInit;
	/// <summary>
	/// Vertical layout cursor: it starts at 0 per build and only decreases, by 136 per row and 44
	/// before the unowned section; its absolute value becomes the container height.
	/// </summary>
	private int posY;
	
	private HeroModel heroModel;
	private HeroGatherModel heroGatherModel;
	private GuideModel guideModel;
	private BagModel bagModel;
	private CastleModel castleModel;
	
	/// <summary>
	/// Guarded by isInit because ToShow calls this on every show, while finding children, adding
	/// tab delegates and registering with the guide manager need to happen once.
	/// </summary>
	private void Init()
	{
		if (isInit)
			return;
		isInit = true;
		
		this.Start();
		
		heroItem = Find("HeroItem");
		btnGather = Find("btn_gather");
		scrollView = Find<UIScrollView>("ScrollView");
		itemContainer = Find<UIWidget>("itemContainer");
		mLine = Find("line");
		UIEventListener.Get(btnGather).onClick = OnGatherClick;
		UIEventListener.Get(Find("btnClose")).onClick = OnClose;
		
		// Tabs are named tab_0 to tab_3, and ShowHeroListTab reads the digit after the prefix as
		// the ability category; tab_0 is the starting tab.
		for (int i = 0; i < 4; i++)
		{
			UIToggle tab = Find<UIToggle>("tab_" + i);
			if (i == 0)
				currentTab = tab;
			EventDelegate.Add(tab.onChange, OnTabChange);
		}	
		RegisterGuidePanel();
	}
	
	/// <summary>
	/// Has the guide model schedule a delayed guide check before the base close runs.
	/// </summary>
	protected void OnClose(GameObject go = null){
		guideModel.DelayCheckGuide();
		base.OnClose(go);		
	}
	
	public void ShowPanel(bool isShow){
		Find("panel").SetActive(isShow);
	}
	
	/// <summary>
	/// Runs for both show and hide, and isShowing after base.ToShow tells which. The listener added
	/// on show is removed on hide, so a hidden panel does not rebuild when heroes are added.
	/// </summary>
	protected override void ToShow() {
		isShowCoverPanel = true;
		base.ToShow();
		if (isShowing)
		{
			Init();
			
			UILabel labelOtherName = Find<UILabel>("txt_user_name");
			if (heroModel.isShowMine)
			{
				labelOtherName.gameObject.SetActive(false);
			}
			else
			{
				labelOtherName.text = "查看" + heroModel.otherUserName + "的英雄";
				labelOtherName.gameObject.SetActive(true);
			}

			ShowHeroListTab(currentTab);
			
			heroModel.AddEventListener("evnetAddHeroInfo", AddHeroInfoHandler);
			btnGather.SetActive(heroModel.isShowMine);
			
			// CheckGuideState runs 0.3 seconds after showing.
			TimerUtils.ins.AddTask(0.3f, CheckGuideState,1);
			
		}
		else
		{
			guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE,"BlockPanel"));

			heroModel.RemoveEventListener("evnetAddHeroInfo", AddHeroInfoHandler);
		}
	}

	/// <summary>
	/// Hides this panel before the gather model opens its own panel.
	/// </summary>
	private void OnGatherClick(GameObject go){
		Show(false);
		heroGatherModel.OpenMainPanel();
	}
	
	
	/// <summary>
	/// A tab switch raises onChange on both the tab turning off and the one turning on; only the
	/// one whose value became true rebuilds, so one switch builds the list once.
	/// </summary>
	private void OnTabChange()
	{
		if (UIToggle.current.value)
		{
			currentTab = UIToggle.current;
			ShowHeroListTab(UIToggle.current);
		}
	}
	
	private IEnumerator DelayCheckGuideState(float delay){

		yield return new WaitForSeconds(delay);
		CheckGuideState();
	}
	
	/** 显示英雄列表 */
	private void ShowHeroListTab(UIToggle tab)
	{
		RecycleHeroItem();
		mLine.SetActive(false);
		// The name suffix after the four-character prefix is the category, e.g. "tab_2" gives "2"
		// and then category 2; a name without a number there makes int.Parse throw.
		AddHeroList(int.Parse(tab.name.Substring(4)));
	}
	
	/** 添加英雄列表 */
	private void AddHeroList(int abilityCategory)
	{
		posY = 0;
		BetterList<GameObject> items = new BetterList<GameObject>();
		List<HeroTemplate> noHeroTemplateList = null;
		if (heroModel.isShowMine)
		{
			List<HeroTemplate> canCallList = new List<HeroTemplate>();
			noHeroTemplateList = heroModel.GetNoHeroTemplateList(abilityCategory);
			if (noHeroTemplateList != null &&　noHeroTemplateList.Count > 0)
			{
				// Runs backward because matching templates are removed from the same list inside
				// the loop, which keeps the indices not yet visited valid. A hero qualifies when
				// held stones are equal to the cost or above it, e.g. 30 held for a cost of 30.
				for (int i = noHeroTemplateList.Count - 1; i >= 0; --i)
				{
					HeroTemplate ht = noHeroTemplateList[i];
					if (bagModel.GetGoodsNum(ht.soul_stone) >= ht.stone_amount)
					{
						canCallList.Add(ht);
						noHeroTemplateList.Remove(ht);
					}
				}
			}

			if (canCallList.Count > 0)
			{
				canCallList.Sort(SortByStone);
				int count = canCallList.Count;
				for (int i = 0; i < count; ++i)
				{
					HeroTemplate ht = canCallList[i];
					// A null pop means the pool is empty, so a new child is cloned from the
					// heroItem template.
					GameObject go = itemCache.Pop();
					if (go == null)
					{
						go = GameUITools.AddNewChild(itemContainer.gameObject, heroItem); 
					}
					itemsCur.Add(go);
					go.SetActive(true);
					HeroItem item = go.AddComponent<HeroItem>();
					// The second argument is false for callable entries and true for the entries
					// placed below the line.
					item.Show(ht, false);
					items.Add(go);
					
					UIEventListener.Get (go).onClick = RequestAddHero;
				}
			}
		}
		
		List<HeroInfo> infoList = null;
		if (heroModel.isShowMine)
		{
			infoList = heroModel.GetHeroInfoList(abilityCategory);
		}
		else
		{
			infoList = heroModel.GetOtherHeroInfos(abilityCategory);
		}
	
		if (infoList != null && infoList.Count > 0)
		{
			for (int i = 0; i < infoList.Count; ++i)
			{
				HeroInfo hi = infoList[i];
				GameObject go = itemCache.Pop();
				if (go == null)
				{
					go = GameUITools.AddNewChild(itemContainer.gameObject, heroItem); 
				}
				itemsCur.Add(go);
				go.SetActive(true);
				HeroItemCalled item = go.AddComponent<HeroItemCalled>();
				item.Show(hi);
				UIEventListener.Get(go).onClick = OpenInfoView;
				items.Add(go);
			}
		}
		
		// Callable and owned entries are laid out as one run so they share rows; clearing items
		// lets the unowned section start its own row.
		LayoutItems(items);
		items.Clear();

		if (heroModel.isShowMine)
		{
			if (noHeroTemplateList != null &&　noHeroTemplateList.Count > 0)
			{
				noHeroTemplateList.Sort(SortByStone);
				// The divider goes 14 below the cursor at x 55, and the cursor then drops 44 to
				// leave room for it above the next row.
				mLine.transform.localPosition = new Vector3(55, posY - 14, 0);
				mLine.SetActive(true);
				
				posY -= 44;
				foreach (HeroTemplate ht in noHeroTemplateList)
				{
					GameObject go = itemCache.Pop();
					if (go == null)
					{
						go = GameUITools.AddNewChild(itemContainer.gameObject, heroItem); 
					}
					itemsCur.Add(go);
					go.SetActive(true);
					HeroItem item = go.AddComponent<HeroItem>();
					item.Show(ht, true);
					UIEventListener.Get (go).onClick = RequestAddHero;
					
					items.Add(go);
				}
			}
			LayoutItems(items);
		}
		
		// E.g. three filled rows leave posY at -408, so the container is 408 high.
		itemContainer.height = Mathf.Abs(posY);
		// Starting a coroutine needs an active object, and waiting for the end of the frame lets
		// ResetPosition see the new layout.
		if (gameObject.activeInHierarchy)
			StartCoroutine(UpdateScrollView());
	}

	/// <summary>
	/// Places items in two columns at x 0 and 350 and moves down 136 per row. E.g. three items from
	/// posY 0: (0,0), (350,0), then a row break to -136, then (0,-136); as the last item it closes
	/// the half-filled row and leaves posY at -272. An empty list leaves posY unchanged.
	/// </summary>
	private void LayoutItems(BetterList<GameObject> items)
	{		
		int currLine = 0;
		for (int i = 0; i < items.size; ++i)
		{
			GameObject go = items[i];
			go.transform.localPosition = new Vector3(currLine * 350, posY);
			if (++currLine > 1)
			{
				currLine = 0;
				posY -= 136;
			}
			else if (currLine == 1 && i == items.size - 1)
				posY -= 136;
		}
	}
	
	/// <summary>
	/// Orders templates by soul stones held, most first; equal counts compare as 0 and List.Sort
	/// may reorder them.
	/// </summary>
	private int SortByStone(HeroTemplate a, HeroTemplate b)
	{
		int ta = bagModel.GetGoodsNum(a.soul_stone);
		int tb = bagModel.GetGoodsNum(b.soul_stone);
		if (ta > tb)
			return -1;
		else if (ta < tb)
			return 1;
		else
			return 0;
	}
	
	/**回收已有的英雄列表item**/
	private void RecycleHeroItem()
	{
		// HeroItem is removed with DestroyImmediate so it is gone before AddHeroList adds
		// components again in the same frame; the object itself is only deactivated and pooled.
		while (itemsCur.size > 0)
		{
			GameObject go = itemsCur.Pop();
			HeroItem item = go.GetComponent<HeroItem>();
			if(item!=null){
				GameObject.DestroyImmediate(item);
			}
			go.SetActive(false);
			itemCache.Add(go);
		}
	}
	private void AddHeroInfoHandler(Interface.Base.IEvent e)
	{
		ShowHeroListTab(currentTab);
	}
	
	private IEnumerator UpdateScrollView()
	{
		yield return new WaitForEndOfFrame();
		scrollView.ResetPosition();
	}
	
	
	/// <summary>
	/// Only owned-hero entries are wired to this handler, and those carry HeroItemCalled.
	/// </summary>
	private void OpenInfoView(GameObject target)
	{
		HeroItemCalled heroItemCalled = target.GetComponent<HeroItemCalled>();
		heroModel.OpenInfoPanel(heroItemCalled.heroInfo);
	}
	
	/// <summary>
	/// If stones are still short, the gain panel opens for that template. Otherwise the alert tween
	/// callback is set to run a guide check, and the summon request event is sent with the template
	/// id.
	/// </summary>
	private void RequestAddHero(GameObject target)
	{
		HeroItem heroItem = target.GetComponent<HeroItem>();
		if (bagModel.GetGoodsNum(heroItem.heroTemplate.soul_stone) < heroItem.heroTemplate.stone_amount)
		{
			//弹出英雄获取途径面板
			heroModel.OpenGainPanel(heroItem.heroTemplate.template_id);
		}
		else
		{
			AlertContainer.tweenCallBack = delegate(){
				if (guideModel!=null){
					guideModel.CheckAlertGuide();
				}
			};
			heroModel.DispatchEvent(new CustomEvent("eventRequestAddHero", heroItem.heroTemplate.template_id));
		}
	}

	private IEnumerator DelayCheckAlertGuideState(float delay){
		
		yield return new WaitForSeconds(delay);
		guideModel.CheckAlertGuide();
	}
	
	#region Framework
	/// <summary>
	/// ModelId picks the hero model passed to InjectModel, and the order of OtherModelId has to
	/// match the indices 0 to 3 read in InjectOtherModels.
	/// </summary>
	protected override bool fullScreen
	{
		get { return true; }
	}

	public override int ModelId
	{
		get { return (int)EnumModel.Id.hero; }
	}
	
	public override void InjectModel(Interface.Base.IModel modelI)
	{
		heroModel = modelI as HeroModel;
	}
	
	public override int[] OtherModelId
	{
		get 
		{
			return new int[]{
				(int)EnumModel.Id.heroGather, (int)EnumModel.Id.guide, (int)EnumModel.Id.bag, (int)EnumModel.Id.castle
			};
		}
	}
	
	public override void InjectOtherModels (List<Interface.Base.IModel> modelsI)
	{
		heroGatherModel = modelsI[0] as HeroGatherModel;
		guideModel = modelsI[1] as GuideModel;
		bagModel = modelsI[2] as BagModel;
		castleModel = modelsI[3] as CastleModel;
	}
	#endregion
	#region IGuideView implementation
	/// <summary>
	/// The three special keys search the HeroItem components under the container and return the
	/// first match whose local y is -500 or higher, skipping items further down. FirstAvailableItem
	/// matches an item whose txtCall is active. A special key returns null when nothing matches,
	/// and any other key is looked up by name with Find.
	/// </summary>
	public GameObject GetElement (string key){
		if (key == "FirstHeroItem"){
			HeroItem[] heroItems = itemContainer.gameObject.GetComponentsInChildren<HeroItem>();
			if (heroItems!=null && heroItems.Length>0){
				foreach(HeroItem item in heroItems){
					if (item.heroTemplate!=null && item.heroTemplate.template_id==31011){
						if (item.gameObject.transform.localPosition.y>=-500){
							return item.gameObject;
						}
					}
				}
			}			
			return null;
		}else if (key == "FirstAvailableItem"){
			HeroItem[] heroItems = itemContainer.gameObject.GetComponentsInChildren<HeroItem>();
			if (heroItems!=null && heroItems.Length>0){
				foreach(HeroItem item in heroItems){
					if (item.txtCall!=null && item.txtCall.activeInHierarchy){
						if (item.gameObject.transform.localPosition.y>=-500){
							return item.gameObject;
						}
					}
				}
			}			
			return null;
		}else if (key == "ItemBingNv"){
			HeroItem[] heroItems = itemContainer.gameObject.GetComponentsInChildren<HeroItem>();
			if (heroItems!=null && heroItems.Length>0){
				foreach(HeroItem item in heroItems){
					if (item.heroTemplate!=null && item.heroTemplate.template_id==31005){
						if (item.gameObject.transform.localPosition.y>=-500){
							return item.gameObject;
						}
					}
				}
			}
			return null;
		}else{
			GameObject go = Find(key);		
			return go;
		}		
	}
	
	public bool Showing (){
		return isShowing;
	}
	
	public void CheckGuideOnClose(){}
	
	
	public void CheckGuideState (){		
		guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE,"HeroMain"));
	}
	
	/// <summary>
	/// Registers this panel with the guide manager under the name "HeroMain"; Init calls it once.
	/// </summary>
	public void RegisterGuidePanel (){
		GuideManager.inst.SetGuidePanelByType("HeroMain",this);
	}
	#endregion

	/// <summary>
	/// Destroys both pooled and displayed item objects and nulls both lists before the base
	/// dispose.
	/// </summary>
	public override void Dispose() 
	{
		if (itemCache != null){
			foreach(GameObject go in itemCache){
				Destroy(go);
			}
			itemCache = null;
		}	
		if (itemsCur != null){
			foreach(GameObject go in itemsCur){
				Destroy(go);
			}	
			itemsCur = null;
		}
		base.Dispose();
	}
}
