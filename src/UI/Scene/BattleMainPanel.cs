/*
 * Drives the in-battle HUD: a hero row list, wave cards, a timer, an auto-fight toggle, pooled
 * damage numbers and HP bars that follow battle members, and loot drops from killed enemies.
 * InjectModel must run before InjectOtherModels, because pooling reads the battle model and the
 * second call subscribes to it and builds the first view. Member updates from the battle model
 * move HUD and HP widgets between idle pools and per-member maps. In modes 1 and 5, enemy deaths
 * spend gold and item pools built from instance drop data. They spawn clickable pickups whose
 * icons fly to the item counter, and Dispose unsubscribes and returns everything.
 */
using System;
using System.Collections.Generic;
using Interface.Base;
using Battle;
using UnityEngine;
using pb;
using Utils;

/// <summary>
/// Also acts as a guide view: it registers under the key "BattleMainPanel", exposes a hero
/// highlight object to the guide system and reports whether it is showing.
/// </summary>
public class BattleMainPanel : PopContainer, IGuideView{

    //资源管理器
    public static ResourceManager resourceManager;

    //模块层
    private BattleModel model;
    private HeroModel heroModel;
    private InstanceModel instanceModel;
    private GuideModel guideModel;

    private UIGrid uiGrid;
    private BattleHeroItem heroItemTem;
    private UILabel timeLab;
    private UIButton btnStop;

    /// <summary>
    /// Maps each hero of the current troop to its row; it is replaced wholesale on every troop
    /// update, so rows bound earlier are no longer reachable through it.
    /// </summary>
    private Dictionary<HeroInfo, BattleHeroItem> heroItemDic = new Dictionary<HeroInfo, BattleHeroItem>();

    private GameObject valuePanel;
    private GameObject hpItemTemp;
    private GameObject hpItemEnemyTemp;

    private GameObject autoFight;

    private List<BattleDamageTemplate> damageTempList;

    //伤害数字
    private List<DamageHUD> hudList = new List<DamageHUD>();
    /// <summary>
    /// Each damage HUD is either idle in hudList or mapped here to the member it follows;
    /// AddHUDText and DelHUDText move it between the two.
    /// </summary>
    private Dictionary<MemberInfo, DamageHUD> HUDsDic = new Dictionary<MemberInfo, DamageHUD>();

    //怪物血条
    private List<HpScreen> team1Hps = new List<HpScreen>();
    /// <summary>
    /// Idle HP bars per side: ally bars (side 1) are cloned from hpScreen, and bars for every other
    /// side value from hpScreen_enemy.
    /// </summary>
    private List<HpScreen> team2Hps = new List<HpScreen>();

    /// <summary>
    /// HP bars in use, keyed by member; DelHPScreen returns each one to its side's idle list.
    /// </summary>
    private Dictionary<MemberInfo, HpScreen> hpScreenDic = new Dictionary<MemberInfo, HpScreen>();

    private UIContainer cardPanel;
    private UIGrid cardGrid;
    private BattleCardItem cardItemTem;
    private BattleCardItem bossItemTem;

    private UILabel labGold;
    private UILabel labBox;
    private UILabel labTime;
    private GameObject time;
    private UISprite auto_0;
    private UISprite auto_1;

    private UISlider autoSlider;

    private BagGoodsIcon2 dropGoodsIconTem;
    //掉落
    private AudioSource audioSource;
    private GameObject soundGameObject;
    private GameObject hudPrefab;
    /// <summary>
    /// Total monsters over all groups minus one; it is the divisor for each kill's gold share.
    /// </summary>
    private int oddMonsterNum = 0;
    /// <summary>
    /// Counts down once per non-boss kill from oddMonsterNum and is the upper bound of the random
    /// item-drop roll.
    /// </summary>
    private int currMonsterNum = 0;
    /// <summary>
    /// Gold already shown as dropped; labGold mirrors it, and the last gold share is trimmed
    /// against it.
    /// </summary>
    private int currDropGold = 0;
    /// <summary>
    /// Items whose icons have reached labBox; it rises only when an icon finishes flying, not when
    /// the pickup spawns.
    /// </summary>
    private int currDropGoods = 0;
    /// <summary>
    /// Sum of every template id 1 entry in both award lists; template id 1 is handled as gold
    /// throughout this class.
    /// </summary>
    private int dropAwardGold = 0;
    /// <summary>
    /// Remaining non-gold common drops by template id; each kill that wins the roll takes one unit.
    /// </summary>
    private Dictionary<int, int> comonDropAward = new Dictionary<int, int>();
    /// <summary>
    /// Non-gold boss drops by template id, all spent at once on the boss kill.
    /// </summary>
    private Dictionary<int, int> bossDropAward = new Dictionary<int, int>();

    /// <summary>
    /// Marks that the next control-type change came from the auto-fight button, so SetAutoFight
    /// saves it as the preference and then clears the flag.
    /// </summary>
    private bool isClickAutoFight = false;

    /// <summary>
    /// Drop objects this panel currently holds; callbacks check membership to know whether a click,
    /// the auto-collect timer or DestroyDrop already returned an object.
    /// </summary>
    private List<GameObject> dropCharactors = new List<GameObject>();
    private List<GameObject> dropEffects = new List<GameObject>();
    /// <summary>
    /// Looks up child widgets and hides both HP bar templates so only clones ever show. It installs
    /// the custom sorters on both grids and wires the stop, auto-fight and slider inputs before
    /// registering as a guide panel.
    /// </summary>
    void Awake(){
        uiGrid = Find<UIGrid>("heroPanel/Child/Grid");
        uiGrid.onCustomSort = OnSortHeroItem;
        uiGrid.sorting = UIGrid.Sorting.Custom;
        heroItemTem = Find<BattleHeroItem>("heroItem");

        valuePanel = Find("valuePanel");

        hpItemTemp = Find("hpScreen");
        hpItemTemp.SetActive(false);
        hpItemEnemyTemp = Find("hpScreen_enemy");
        hpItemEnemyTemp.SetActive(false);

        btnStop = Find<UIButton>("btnStop");
        UIEventListener.Get(btnStop.gameObject).onClick = this.OnBtnStop;

        autoFight = Find("autoFight");
        auto_0 = Find<UISprite>("auto_0");
        auto_1 = Find<UISprite>("auto_1");
        autoSlider = Find<UISlider>("autoSlider");
        UIEventListener.Get(autoSlider.gameObject).onPress = OnPressAutoSlider;
        UIEventListener.Get(autoFight.gameObject).onClick = this.OnClickAutoFight;
        

        cardPanel = Find<UIContainer>("cardPanel");
        cardGrid = cardPanel.Find<UIGrid>("cardGrid");
        cardGrid.onCustomSort = SortCardGrid;
        cardGrid.sorting = UIGrid.Sorting.Custom;
        cardItemTem = cardPanel.Find<BattleCardItem>("cardItem");
        bossItemTem = cardPanel.Find<BattleCardItem>("bossItem");

        labGold = Find<UILabel>("labGold");
        labBox = Find<UILabel>("labBox");
        labTime = Find<UILabel>("labTime"); 
        time = Find("time");


        dropGoodsIconTem = Find<BagGoodsIcon2>("dropGoodsIcon");


        #region 引导指引图相关
        RegisterGuidePanel();
        #endregion
    }

    /// <summary>
    /// Creates one idle damage HUD under the panel, kept across scene loads, hidden and with its
    /// follower off until AddHUDText assigns a member. It reads model.damageHUDConfig, so the
    /// battle model must already be injected.
    /// </summary>
    private void AddDamageHUD() {
        GameObject gameObject = NGUITools.AddChild(base.gameObject);
        UnityEngine.Object.DontDestroyOnLoad(gameObject);
        gameObject.name = "damageHUD";
        DamageHUD damageHUD = gameObject.AddComponent<DamageHUD>();
        damageHUD.PreLoadSetup(model.damageHUDConfig);
        gameObject.SetActive(false);
        UIFollowMember followComponent = gameObject.AddComponent<UIFollowMember>();
        followComponent.enabled = false;
        damageHUD.follow = followComponent;
        hudList.Add(damageHUD);
    }

    /// <summary>
    /// Clones one HP bar and parks it in its side's idle list with its follower disabled; side 1
    /// means ally, and any other value goes to the enemy list.
    /// </summary>
    private void NewHPScreen(int side) {
        GameObject origin = (side == 1) ? hpItemTemp : hpItemEnemyTemp;
        HpScreen screen = GameUITools.AddNewChild<HpScreen>(base.gameObject, origin);
        UnityEngine.Object.DontDestroyOnLoad(screen);
        UIFollowMember followComponent = screen.gameObject.AddComponent<UIFollowMember>();
        followComponent.enabled = false;
        if (side == 1) {
            team1Hps.Add(screen);
        } else {
            team2Hps.Add(screen);
        }
    }

    

    /// <summary>
    /// 根据波数排序卡牌
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    private int SortCardGrid(UnityEngine.Transform x, UnityEngine.Transform y){
        // Ascending wave order: a wave-1 card compares below a wave-3 card and sits first.
        BattleCardItem x_comp = x.GetComponent<BattleCardItem>();
        BattleCardItem y_comp = y.GetComponent<BattleCardItem>();

        if (y_comp.wave < x_comp.wave) {
            return 1;
        }else if (y_comp.wave > x_comp.wave) {
            return -1;
        }else {
            return 0;
        }
    }

    /// <summary>
    /// 自定义排序，按位置排序
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    private int OnSortHeroItem(UnityEngine.Transform x, UnityEngine.Transform y) {
        // Descending position order: with positions 5 and 2, the row at 5 sorts first, because a
        // larger y position makes x compare as greater.
        BattleHeroItem x_item = x.GetComponent<BattleHeroItem>();
        BattleHeroItem y_item = y.GetComponent<BattleHeroItem>();

        HeroInfo x_comp = x_item.heroInfo;
        HeroInfo y_comp = y_item.heroInfo;

        if (y_comp.heroTemplate.position > x_comp.heroTemplate.position) {
            return 1;
        }else if (y_comp.heroTemplate.position < x_comp.heroTemplate.position) {
            return -1;
        }else {
            return 0;
        }
    }

    /// <summary>
    /// Opens the battle model's pause panel.
    /// </summary>
    private void OnBtnStop(GameObject go) {
        model.OpenStopPanel(true);       
    }

    public override void Start() {
        base.Start();
    }

    private void Update() {
        // Writes zero time every frame, then overwrites it with the remaining battle time only
        // while in battle and only when battle info is present.
        labTime.text = TimeUtils.Time2String(0);
        if (Battle.UIManager.isInBattle){
            if (!time.activeInHierarchy){
                time.SetActive(true);
            }
            if (model.battleInfo != null){
                labTime.text = TimeUtils.Time2String((Int32)model.battleInfo.battleRestTime);
            }
        }
        else{
            time.SetActive(false);
        }

        // Mode 7 hides the timer even in battle; the branch above reactivates it, so this check
        // has to run every frame to keep it hidden.
        if (model.modelType == 7) {
            time.SetActive(false);
        }
    }

    /**************************************/
    public override int ModelId {
        get { return (int)EnumModel.Id.battle; }
    }
    /// <summary>
    /// Pre-fills the pools with 10 damage HUDs and 5 HP bars for each side; the pools also grow on
    /// demand, so these counts only set the starting size.
    /// </summary>
    public override void InjectModel(IModel modelI) {
        this.model = modelI as BattleModel;

        for (int i = 0; i < 10; i++) {
            AddDamageHUD();
        }

        for (int i = 0; i < 5; i++) {
            NewHPScreen(1);
            NewHPScreen(2);
        }
    }

    public override int[] OtherModelId {
        get { return new int[] { (int)EnumModel.Id.hero, (int)EnumModel.Id.instance, (int)EnumModel.Id.guide }; }
    }
    /// <summary>
    /// Relies on modelsI following the order of OtherModelId: hero, instance, guide. Both drop
    /// rebuilds are called, but each returns early unless the mode matches (5 and 1 respectively).
    /// The hero list is built last, because it reads instanceModel for the cards and the auto-fight
    /// check.
    /// </summary>
    public override void InjectOtherModels(List<IModel> modelsI) {
        this.heroModel = modelsI[0] as HeroModel;
        this.instanceModel = modelsI[1] as InstanceModel;
        this.guideModel = modelsI[2] as GuideModel;      

        // Syncs the toggle sprites and slider to the current control type before listening for
        // later changes.
        OnControllTypeChange();

        this.model.AddEventListener("controll_type_change", OnControllTypeChange);

        /**
        * 更新客户端战报英雄数据
        * */
        this.model.AddEventListener(BattleModel.UPDATE_CURR_TROOP_HERO_INFOS, OnUpdateCurrTroopHeroInfos);

        /**
         * 监听战斗角色数据更新
         * */
        this.model.AddEventListener(BattleModel.UPDATE_MEMBER_INFO, OnUpdateMemberInfo);

        /**掉落*/
        OnUpdateDropAwards();
        OnUpdateInstanceDrop();
        this.instanceModel.AddEventListener(InstanceModel.UPDATE_INSTANCE_DROP, OnUpdateInstanceDrop);
        this.instanceModel.AddEventListener("updateDropAward", OnUpdateDropAwards);

        OnUpdateCurrTroopHeroInfos();

        ToShow();
    }

    /// <summary>
    /// Mode 5 drop pool built from instanceModel.commonAward and bossAward. Id 1 adds to the gold
    /// total, and any other id sums its counts, so duplicate entries merge. Example: common entries
    /// {1:100, 2001:1, 2001:2} give 100 gold and a common pool of {2001:3}.
    /// </summary>
    private void OnUpdateDropAwards(IEvent obj = null) {
        if (model.modelType != 5) {
            return;
        }
        comonDropAward = new Dictionary<int, int>();
        bossDropAward = new Dictionary<int, int>();
        dropAwardGold = 0;
        foreach (drop_info info in instanceModel.commonAward) {
            if (info.template_id == 1) {
                dropAwardGold += info.num;
            } else {
                if (!comonDropAward.ContainsKey(info.template_id)) {
                    comonDropAward[info.template_id] = info.num;
                } else {
                    comonDropAward[info.template_id] += info.num;
                }
            }
        }
        foreach (drop_info info in instanceModel.bossAward) {
            if (info.template_id == 1) {
                dropAwardGold += info.num;
            } else {
                if (!bossDropAward.ContainsKey(info.template_id)) {
                    bossDropAward[info.template_id] = info.num;
                } else {
                    bossDropAward[info.template_id] += info.num;
                }
            }            
        }
        // Counts monsters as the rows of each group's monster_list, taking column 1 of each group
        // row as the group id. Groups of 3 and 4 monsters give 7, which the decrement stores as 6.
        oddMonsterNum = 0;
        InstanceTemplate instanceTemp = instanceModel.GetInstanceTemplate(instanceModel.currentInstanceId);
        List<string[]> tempMonsterGroup = TemplateUtil.ParseFieldTo2DList(instanceModel.monster_group_list);
        foreach (string[] temp in tempMonsterGroup) {
            MonsterGroupTemplate monsterGroupTemp = model.GetMonsterGroupTemplate(int.Parse(temp[1]));
            List<string[]> monsterTemp = TemplateUtil.ParseFieldTo2DList(monsterGroupTemp.monster_list);
            oddMonsterNum += monsterTemp.Count;
        }
        oddMonsterNum--;
        // Resets the kill countdown and both counters, so every rebuild of the awards starts the
        // drop tally over.
        currMonsterNum = oddMonsterNum;
        currDropGold = 0;
        labGold.text = currDropGold + "";
        currDropGoods = 0;
        labBox.text = currDropGoods + "";
    }

    /// <summary>
    /// Destroys the idle pooled widgets and clears both maps, then removes each listener added in
    /// InjectOtherModels. It returns live drop objects to the resource manager before the base
    /// disposal.
    /// </summary>
    public override void Dispose() {       
        for (int i = hudList.Count - 1; i >= 0; i--) {
            DestroyHelper.Destroy(hudList[i].gameObject);
        }
        hudList.Clear();
        HUDsDic.Clear();

        for (int i = team1Hps.Count - 1; i >= 0; i--) {
            DestroyHelper.Destroy(team1Hps[i].gameObject);
        }
        team1Hps.Clear();

        for (int i = team2Hps.Count - 1; i >= 0; i--) {
            DestroyHelper.Destroy(team2Hps[i].gameObject);
        }
        team2Hps.Clear();
        hpScreenDic.Clear();

        if (cardGrid != null) GameUITools.ClearChild(cardGrid.gameObject);

        this.model.RemoveEventListener("controll_type_change", OnControllTypeChange);
        this.model.RemoveEventListener(BattleModel.UPDATE_CURR_TROOP_HERO_INFOS, OnUpdateCurrTroopHeroInfos);
        this.model.RemoveEventListener(BattleModel.UPDATE_MEMBER_INFO, OnUpdateMemberInfo);

        this.instanceModel.RemoveEventListener("updateDropAward", OnUpdateDropAwards);
        this.instanceModel.RemoveEventListener(InstanceModel.UPDATE_INSTANCE_DROP, OnUpdateInstanceDrop);
        DestroyDrop();
        base.Dispose();
    }

    /// <summary>
    /// 当客户端战报信息更新后更新我方英雄列表数据
    /// </summary>
    /// <param name="obj"></param>
    private void OnUpdateCurrTroopHeroInfos(IEvent obj = null) {
        // Rebuilds the rows from model.currTroopHeroInfos into a fresh map; repositionNow makes
        // the grid re-sort by position on its next update.
        heroItemDic = new Dictionary<HeroInfo, BattleHeroItem>();

        GameObject uiGridObj = uiGrid.gameObject;
        GameUITools.ClearChild(uiGridObj);        

        foreach (HeroInfo heroInfo in model.currTroopHeroInfos){
            BattleHeroItem heroItem = GameUITools.AddNewChild<BattleHeroItem>(uiGridObj, heroItemTem.gameObject);
            heroItem.heroInfo = heroInfo;

            heroItemDic[heroInfo] = heroItem;
        }

        uiGrid.repositionNow = true;

        // Zeroes the gold and item labels without touching currDropGold or currDropGoods; those
        // counters reset only in the drop rebuilds.
        labGold.text = 0+"";
        labBox.text = 0+"";

        ShowBossHead();

        OnControllTypeChange();

        // Modes 3, 4 and 7 hide the stop button, and every other mode shows it.
        if (model.modelType == 4 || model.modelType == 3 || model.modelType == 7) {
            btnStop.gameObject.SetActive(false);
        } else {
            btnStop.gameObject.SetActive(true);
        }
        //EXP取其他模型的exp数据，所以试炼塔不要显示
        valuePanel.SetActive(model.modelType != 7);

        UpdateShowAutoFight();
    }

    /// <summary>
    /// Cards appear only in modes 1 and 5, one per monster group row. The last row uses the boss
    /// template with isBoss set, and wave is the row index plus one, so three groups give waves 1
    /// and 2 plus boss wave 3. Mode 5 reads groups from instanceModel, and mode 1 from the instance
    /// template.
    /// </summary>
    private void ShowBossHead() {
        cardPanel.gameObject.SetActive(false);        
        if (model.modelType == 1 || model.modelType == 5) {
            cardPanel.gameObject.SetActive(true);

            GameUITools.ClearChild(cardGrid.gameObject);
            InstanceTemplate instanceTemp = instanceModel.GetInstanceTemplate(instanceModel.currentInstanceId);
            List<string[]> tempMonsterGroup;
            if (model.modelType == 5) {
                tempMonsterGroup = TemplateUtil.ParseFieldTo2DList(instanceModel.monster_group_list);
            } else {
                tempMonsterGroup = TemplateUtil.ParseFieldTo2DList(instanceTemp.monster_group_list);
            }
            int i = 0;
            foreach (string[] temp in tempMonsterGroup) {
                BattleCardItem card;
                if (i == tempMonsterGroup.Count - 1) {
                    card = GameUITools.AddNewChild<BattleCardItem>(cardGrid.gameObject, bossItemTem.gameObject);
                    card.isBoss = true;
                } else {
                    card = GameUITools.AddNewChild<BattleCardItem>(cardGrid.gameObject, cardItemTem.gameObject);
                }
                card.wave = i + 1;
                card.monsterGroupId = int.Parse(temp[1]);
                i++;
            }          
            cardGrid.repositionNow = true;
        }
    }

    /// <summary>
    /// 战场上怪物状况更新，对应血条和伤害数字的增减
    /// </summary>
    /// <param name="obj"></param>
    private void OnUpdateMemberInfo(IEvent obj) {
        // A true lifeCycle attaches a HUD and an HP bar, and a false one releases them; repeated
        // true updates stop at the duplicate guards in AddHUDText and AddHPScreen.
        MemberInfo memberInfo = obj.eventData as MemberInfo;
        if (memberInfo.lifeCycle) {
            AddUI(memberInfo);
            if (memberInfo.showHeadUI) {
                // Finds the row by comparing HeroInfo id with the member id, and rebinds it only
                // when a different MemberInfo object arrives.
                HeroInfo tempHeroInfo = new List<HeroInfo>(heroItemDic.Keys).Find((eachInfo) => { return eachInfo.id == memberInfo.id; });
                if (tempHeroInfo != null) {
                    if (heroItemDic[tempHeroInfo].memberInfo != memberInfo) {
                        heroItemDic[tempHeroInfo].memberInfo = memberInfo;
                    }
                }
            }

            /**掉落显示*/
            if (model.modelType == 1 || model.modelType == 5) {
                // Only enemies (side 2) in modes 1 and 5 get the life_change listener that settles
                // drops.
                if (memberInfo.side == 2) {
                    memberInfo.AddEventListener("life_change", OnMemberLifeChange);
                }
            }
        } else {
            DelUI(memberInfo);
        }        
    }

    /// <summary>
    /// Mode 1 counterpart of OnUpdateDropAwards: the pooling is the same, but it reads
    /// instanceModel.instanceAward and counts monsters from the instance template's group list.
    /// </summary>
    private void OnUpdateInstanceDrop(IEvent obj = null) {
        if (model.modelType != 1) {
            return;
        }
        comonDropAward = new Dictionary<int, int>();
        bossDropAward = new Dictionary<int, int>();
        dropAwardGold = 0;
        foreach (drop_info info in instanceModel.instanceAward.common_award) {
            if (info.template_id == 1) {
                dropAwardGold += info.num;
            } else {
                if (!comonDropAward.ContainsKey(info.template_id)) {
                    comonDropAward[info.template_id] = info.num;
                } else {
                    comonDropAward[info.template_id] += info.num;
                }
            }
        }
        foreach (drop_info info in instanceModel.instanceAward.boss_award) {
            if (info.template_id == 1) {
                dropAwardGold += info.num;
            } else {
                if (!bossDropAward.ContainsKey(info.template_id)) {
                    bossDropAward[info.template_id] = info.num;
                } else {
                    bossDropAward[info.template_id] += info.num;
                }
            }
        }
        oddMonsterNum = 0;
        InstanceTemplate instanceTemp = instanceModel.GetInstanceTemplate(instanceModel.currentInstanceId);
        List<string[]> tempMonsterGroup = TemplateUtil.ParseFieldTo2DList(instanceTemp.monster_group_list);
        foreach (string[] temp in tempMonsterGroup) {
            MonsterGroupTemplate monsterGroupTemp = model.GetMonsterGroupTemplate(int.Parse(temp[1]));
            List<string[]> monsterTemp = TemplateUtil.ParseFieldTo2DList(monsterGroupTemp.monster_list);
            oddMonsterNum += monsterTemp.Count;
        }
        oddMonsterNum--;
        currMonsterNum = oddMonsterNum;
        currDropGold = 0;
        labGold.text = currDropGold + "";
        currDropGoods = 0;
        labBox.text = currDropGoods + "";
    }

    /// <summary>
    /// 怪物死亡，判断此次掉落
    /// </summary>
    /// <param name="e"></param>
    private void OnMemberLifeChange(IEvent e) {
        MemberInfo member = e.target as MemberInfo;
        // Unsubscribes at the first life change of any kind, so drops are judged once per
        // subscription. A member that changes without dying is not checked again unless
        // OnUpdateMemberInfo subscribes it anew.
        member.RemoveEventListener("life_change", this.OnMemberLifeChange);

        if (member.lifeState == LifeState.DEAD) {
            MonsterInfo info = (MonsterInfo)member.typeInfo.baseInfo;
            // A boss-flagged monster while monsterWave is 2 releases the whole boss pool. Id 1
            // goes to the gold counter in one call, and every other id spawns one pickup per unit.
            // This branch leaves currMonsterNum and the common pool untouched.
            if (instanceModel.monsterWave == 2 && info !=  null && info.monsterTemplate.boss_flag == 1) {
                foreach (int goodsId in bossDropAward.Keys) {
                    int num = bossDropAward[goodsId];
                    if (goodsId == 1) {
                        ShowDropGold(member, num);
                    } else {
                        while (num > 0) {
                            num--;
                            ShowDropGoods(member, goodsId);
                        }
                    }
                }
            } else{
                // roteTotal is the number of non-gold common units still left to hand out.
                int roteTotal = 0;
                foreach (int goodsId in comonDropAward.Keys) {
                    int num = comonDropAward[goodsId];
                    if (goodsId != 1) {
                        roteTotal += num;
                    }
                }
                // The int overload of Random.Range excludes its upper bound, so the roll is 1 to
                // currMonsterNum-1. Example: with 6 monsters and 2 items left, a roll of 1 or 2
                // succeeds, two chances in five. A success takes one unit from the first id with
                // stock, in dictionary enumeration order.
                if (roteTotal > 0 && UnityEngine.Random.Range(1, currMonsterNum) <= roteTotal) {
                    foreach (int goodsId in comonDropAward.Keys) {
                        int num = comonDropAward[goodsId];
                        if (goodsId != 1 && num > 0) {
                            comonDropAward[goodsId]--;
                            ShowDropGoods(member, goodsId);
                            break;
                        }
                    }
                }

                // Integer gold share per kill; if less than one share would remain after this one,
                // the whole remainder drops instead. Example: 100 gold over oddMonsterNum 6 gives
                // 16 per kill. With 80 already dropped, 100-80-16=4 is below 16, so 20 drops.
                int dropGold = dropAwardGold / oddMonsterNum;
                if (dropAwardGold - currDropGold - dropGold < dropGold) {
                    dropGold = dropAwardGold - currDropGold;
                }
                ShowDropGold(member, dropGold);
                currMonsterNum--;
            }           
        }
    }

    /// <summary>
    /// Raises the running gold total and its label, and sends the amount to the member as a
    /// drop_Gold event for its listeners.
    /// </summary>
    private void ShowDropGold(MemberInfo memberInfo, int num) {
        currDropGold += num;
        labGold.text = currDropGold + "";
        memberInfo.DispatchEvent(new CustomEvent("drop_Gold", num));
    }

    /// <summary>
    /// Spawns one pickup through two nested async loads. The character is tracked as soon as it
    /// arrives, so DestroyDrop can reclaim it, and the effect is tracked once it loads. The pickup
    /// starts at the member's position with physics off and its first animation state. After 0.8 s
    /// it switches state and becomes clickable, and 2 s after that it collects itself if still
    /// present.
    /// </summary>
    private void ShowDropGoods(MemberInfo memberInfo, int goodsId) {
        GameObject charactor;
        Animator charactorAnimator;
        GameObject effect;
        int monsterWave = instanceModel.monsterWave;
        resourceManager.GetCharactor(32011, delegate(GameObject go) {
            charactor = go;
            dropCharactors.Add(charactor);
            charactor.transform.localPosition += new Vector3(0, 0.24f, 0);
            charactorAnimator = charactor.GetComponentsInChildren<Animator>(true)[0];
            resourceManager.GetEffect(16508, delegate(GameObject goE) {
                effect = goE;
                dropEffects.Add(effect);
                effect.SetActive(true);
                EffectPlayInfo effectPlayInfo = effect.GetComponent<EffectPlayInfo>();
                effectPlayInfo.Play();

                charactor.SetActive(true);
                CapsuleCollider charactorCollider = charactor.GetComponent<CapsuleCollider>();
                charactorCollider.isTrigger = true;
                charactorCollider.enabled = false;
                Rigidbody charactorRigidbody = charactor.GetComponent<Rigidbody>();
                charactorRigidbody.useGravity = false;

                effect.transform.parent = charactor.transform;
                effect.transform.localPosition = new Vector3(0f, 0f, 0.5f);
                effect.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
                charactor.transform.position = memberInfo.position + new Vector3(0f, 0f, 0f);
                charactorAnimator.CrossFade("CommonState.atsk100", 0.0f, 0, 0f);
                
                // isGet lets the click and the timer collect a pickup only once, and the list
                // check skips objects that DestroyDrop already returned.
                bool isGet = false;
                Func<GameObject, UIEventListener.VoidDelegate> onClickDropGoods = (target) => {
                    return delegate(GameObject obj) {
                        if (isGet || dropCharactors == null || !dropCharactors.Contains(charactor)) {
                            return;
                        }
                        isGet = true;
                        // Flies the icon from the pickup's world position, then returns both
                        // objects to the pool under the same ids they were loaded with.
                        ShowDropGoods(goodsId, charactor.transform.position);
                        dropEffects.Remove(effect);
                        resourceManager.ReturnEffect(16508, effect);

                        dropCharactors.Remove(charactor);
                        resourceManager.ReturnCharactor(32011, charactor);
                    };
                };
                TimerUtils.ins.AddTask(0.8f, delegate() {
                    if (dropCharactors == null || !dropCharactors.Contains(charactor)) {
                        return;
                    }
                    charactorAnimator.CrossFade("CommonState.atsk101", 0.0f, 0, 0f);
                    // Adds a trigger sphere to the first skinned mesh child so UI click events can
                    // hit the model; the capsule collider stays disabled.
                    GameObject attachPrefab = charactor.GetComponentsInChildren<SkinnedMeshRenderer>()[0].gameObject;
                    SphereCollider sphereCollider = attachPrefab.AddComponent<SphereCollider>();
                    sphereCollider.isTrigger = true;
                    UIEventListener.Get(attachPrefab).onClick = onClickDropGoods(charactor);

                    // Auto-collect: calling the handler with null behaves like a click.
                    TimerUtils.ins.AddTask(2f, delegate() {
                        onClickDropGoods(null)(null);
                    }, 1);
                }, 1);
            });
        });        
    }

    /// <summary>
    /// Returns each tracked effect and character to the resource manager and empties both lists;
    /// pending timers and click handlers then find their object missing and do nothing.
    /// </summary>
    private void DestroyDrop() {
        while (dropEffects.Count > 0) {
            GameObject dropEffect = dropEffects[0];
            dropEffects.RemoveAt(0);
            resourceManager.ReturnEffect(16508, dropEffect);
        }
        while (dropCharactors.Count > 0) {
            GameObject dropCharactor = dropCharactors[0];
            dropCharactors.RemoveAt(0);
            resourceManager.ReturnCharactor(32011, dropCharactor);
        }
    }

    /// <summary>
    /// Maps the world position through the main camera to screen space and back through the UI
    /// camera with z 0, so the icon starts over the pickup. It shrinks from 0.8 to 0.5 while it
    /// flies to labBox over 1 s. The item counter rises only when the flight ends and the icon is
    /// destroyed.
    /// </summary>
    private void ShowDropGoods(int goodsId, Vector3 p) {
        BagGoodsIcon2 dropGoodsIcon = GameUITools.AddNewChild<BagGoodsIcon2>(base.gameObject, dropGoodsIconTem.gameObject);
        dropGoodsIcon.templateId = goodsId;
        dropGoodsIcon.transform.localScale = new Vector3(0.8f, 0.8f, 0);
        TweenScale.Begin(dropGoodsIcon.gameObject, 1.0f, new Vector3(0.5f, 0.5f, 0));

        p = Camera.main.WorldToScreenPoint(p);
        p = GameUITools.camera.ScreenToWorldPoint(p);
        p.z = 0;
        dropGoodsIcon.transform.position = p;
        Vector3 target =  UIPositionUtils.GetLocalPosision(labBox.gameObject, base.gameObject);
        GameObject dropGoodsIconGO = dropGoodsIcon.gameObject;

        TweenPosition t = TweenPosition.Begin(dropGoodsIconGO, 1.0f, target);
        TimerUtils.ins.AddTask(1.0f, delegate() {
            if (dropGoodsIcon != null && dropGoodsIcon.gameObject != null) GameUITools.Destroy(dropGoodsIcon.gameObject);
            currDropGoods++;
            if (labBox != null) labBox.text = currDropGoods + "";
        }, 1);
    }

    /// <summary>
    /// Flips between NORMAL and AUTO and marks the change as a button press, so SetAutoFight stores
    /// it as the saved preference.
    /// </summary>
    private void OnClickAutoFight(GameObject go) {
        isClickAutoFight = true;
        if (model.battleControllType == BattleControllType.NORMAL) {
            model.battleControllType = BattleControllType.AUTO;
        } else {
            model.battleControllType = BattleControllType.NORMAL;
        }
    }

    /// <summary>
    /// Acts on release only, snapping to NORMAL below 0.5 and to AUTO otherwise; isClickAutoFight
    /// is not set here, so SetAutoFight does not save a slider choice.
    /// </summary>
    private void OnPressAutoSlider(GameObject go, bool state) {
        if (!state) {
            if (autoSlider.value < 0.5) {
                model.battleControllType = BattleControllType.NORMAL;
            } else {
                model.battleControllType = BattleControllType.AUTO;
            }
        }
    }

    /// <summary>
    /// 自动战斗按钮显示与否在进入战斗时判断一次
    /// 1.副本未达到三星评价不显示
    /// 2.迷雾探敌不显示
    /// 显示时按保存的设置确定是否自动战斗
    /// </summary>
    private void UpdateShowAutoFight() {
        // Without the instance model, both the toggle and the control type are left as they are.
        if (instanceModel == null) {
            return;
        }
        autoFight.SetActive(true);
        // troopType 0 requires an evaluate of 3 on the current instance, and troopType 9 hides the
        // toggle; other troop types keep it shown.
        if (instanceModel.troopType == 0) {
            InstanceInfo instanceInfo = instanceModel.GetInstanceInfo(instanceModel.currentInstanceId);
            if (instanceInfo.evaluate != 3) {
                autoFight.SetActive(false);
            }
        } else if (instanceModel.troopType == 9) {
            autoFight.SetActive(false);
        }

        // activeInHierarchy also reflects parent visibility, so a hidden parent forces NORMAL as
        // well. A visible toggle restores the saved choice, where "1" means AUTO.
        if (autoFight.activeInHierarchy) {
            model.battleControllType = (model.saveBattleControllType == "1") ? BattleControllType.AUTO : BattleControllType.NORMAL;
        } else {
            model.battleControllType = BattleControllType.NORMAL;
        }
    }

    private void OnControllTypeChange(IEvent obj = null) {
        SetAutoFight(model.battleControllType == BattleControllType.AUTO);
    } 

    /// <summary>
    /// Keeps the two sprites and the slider (1 for AUTO, 0 for NORMAL) in step with the control
    /// type, and saves the preference only when the change came from the button.
    /// </summary>
    private void SetAutoFight(bool isAuto) {
        auto_0.gameObject.SetActive(!isAuto);
        auto_1.gameObject.SetActive(isAuto);
        autoSlider.value = (isAuto ? 1 : 0);

        if (isClickAutoFight) {
            isClickAutoFight = false;
            model.saveBattleControllType = (isAuto ? "1" : "0");
        }
    }

    /**显示HUD相关*/

    public void AddUI(MemberInfo memberInfo) {
        AddHUDText(memberInfo);
        AddHPScreen(memberInfo);
    }

    public void DelUI(MemberInfo memberInfo) {
        DelHUDText(memberInfo);
        DelHPScreen(memberInfo);
    }

    /// <summary>
    /// Takes the first idle HUD, creating one if the pool is empty, binds it to the member and
    /// follows it at the member's height; a member that is already mapped only logs a warning.
    /// </summary>
    private void AddHUDText(MemberInfo memberInfo) {
        if (HUDsDic.ContainsKey(memberInfo)) {
            DebugUtil.LogWarning("AddUIText Duplicate : " + memberInfo.name);
            return;
        }

        if (hudList.Count == 0) {
            AddDamageHUD();
        }

        DamageHUD damageHUD = hudList[0].GetComponent<DamageHUD>();
        hudList.RemoveAt(0);
        damageHUD.gameObject.SetActive(true);
        damageHUD.Setup(memberInfo, model.damageHUDConfig);

        UIFollowMember followComponent = damageHUD.gameObject.GetComponent<UIFollowMember>();
        followComponent.memberInfo = memberInfo;
        followComponent.offset = new Vector3(0, memberInfo.height, 0);
        followComponent.enabled = true;
        this.HUDsDic.Add(memberInfo, damageHUD);
    }

    private void AddHPScreen(MemberInfo memberInfo) {
        if (hpScreenDic.ContainsKey(memberInfo)) {
            DebugUtil.LogWarning("AddHPScreen Duplicate : " + memberInfo.name);
            return;
        }

        // The member's side picks the pool, which is refilled on demand. The bar follows at 1.2
        // times the member height, above the damage numbers: a height of 2 puts it at 2.4 against
        // 2.
        List<HpScreen> hpList = memberInfo.side == 1 ? team1Hps : team2Hps;
        if (hpList.Count == 0) {
            NewHPScreen(memberInfo.side);
        }
        HpScreen hpScreen = hpList[0];
        hpList.RemoveAt(0);

        hpScreen.Setup(memberInfo);
        
        UIFollowMember followComponent = hpScreen.gameObject.GetComponent<UIFollowMember>();
        followComponent.memberInfo = memberInfo;
        followComponent.offset = new Vector3(0, memberInfo.height*1.2f, 0);
        followComponent.enabled = true;
        this.hpScreenDic.Add(memberInfo, hpScreen);
    }

    /// <summary>
    /// Unbinds the HUD, hides it, resets its follower and puts it back in the idle pool; a member
    /// without a HUD is ignored.
    /// </summary>
    private void DelHUDText(MemberInfo memberInfo) {
        if (!HUDsDic.ContainsKey(memberInfo)) return;

        DamageHUD damageHUD = HUDsDic[memberInfo];
        HUDsDic.Remove(memberInfo);

        damageHUD.UnInstall();
        damageHUD.gameObject.SetActive(false);
        UIFollowMember followComponent = damageHUD.gameObject.GetComponent<UIFollowMember>();
        followComponent.enabled = false;
        followComponent.memberInfo = null;
        followComponent.offset = Vector3.zero;
        this.hudList.Add(damageHUD);
    }

    /// <summary>
    /// Releases HP bars the same way, with the member's side choosing which idle list gets the bar
    /// back.
    /// </summary>
    private void DelHPScreen(MemberInfo memberInfo) {
        if (!hpScreenDic.ContainsKey(memberInfo)) return;

        HpScreen hpScreen = hpScreenDic[memberInfo];
        hpScreenDic.Remove(memberInfo);

        hpScreen.UnInstall();
        hpScreen.gameObject.SetActive(false);
        UIFollowMember followComponent = hpScreen.gameObject.GetComponent<UIFollowMember>();
        followComponent.enabled = false;
        followComponent.memberInfo = null;
        followComponent.offset = Vector3.zero;
        if (memberInfo.side == 1) {
            this.team1Hps.Add(hpScreen);
        } else {
            this.team2Hps.Add(hpScreen);
        }
    }
    /**************************************/

    /*********************IGuideView*********************/
    public GameObject GetElement(string key) {
        GameObject targetObj = null;
        

        // Only "FirstAvailable" is handled: the first row, in dictionary enumeration order, whose
        // item and glow are both active yields its glow. Any other key, or no match, returns null.
        if ("FirstAvailable" == key) {
            foreach (KeyValuePair<HeroInfo, BattleHeroItem> kvp in heroItemDic) {
                BattleHeroItem battleHero = kvp.Value;
                if (battleHero != null && battleHero.gameObject.activeInHierarchy && battleHero.glow != null && battleHero.glow.gameObject.activeInHierarchy) {
                    return battleHero.glow.gameObject;

                }
            }
        } 


        return targetObj;

    }

    public bool Showing() {
        return this.isShowing;
    }

    /// <summary>
    /// Asks the guide model to run its close-time guide check.
    /// </summary>
    public void CheckGuideOnClose() {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE, null));
    }

    /// <summary>
    /// Reports this panel's state to the guide model under the same name used in
    /// RegisterGuidePanel.
    /// </summary>
    public void CheckGuideState() {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "BattleMainPanel"));
    }

    #region 引导指示图相关
    /// <summary>
    /// Registers this panel with GuideManager under "BattleMainPanel"; Awake calls it.
    /// </summary>
    public void RegisterGuidePanel() {
        Singleton<GuideManager>.inst.SetGuidePanelByType("BattleMainPanel", this);
    }
    #endregion

    /*********************end IGuideView*********************/
}
