/*
 * Shows the entry popup for one well type: the level toggles, the chosen level's name,
 * description, vigour cost and remaining tries, its monster slots and drop icons, and a fight
 * button. Setting WellType or Level stores the 0-based index and, once OnInit has run, rebuilds
 * the view from the template keyed by both indices. OnInit runs from InjectOtherModels, so the
 * setters do nothing visible before the models arrive, though their stored values are used then.
 * Toggle changes feed back into Level, and the model's on_sync event refreshes the text until
 * Dispose removes the listener and the tip overlays.
 */
using System;
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;

public class TheWellOfEtemityEnterPanel : PopContainer
{
    /// <summary>
    /// Injected by InjectModel. It holds the templates and left times, and this panel writes the
    /// chosen type and level back into it.
    /// </summary>
    private TheWellOfEtemityModel model;

    UILabel txtName;
    UILabel txtDesc;
    UILabel txtCost;
    UILabel txtTimes;
    
    GameObject monsters;
    GameObject goodsBar;

    UserModel userModel;
    HeroModel heroModel;
    InstanceModel instanceModel;

    List<UIToggle> tglList;
    /// <summary>
    /// Stays false until OnInit runs. The Refresh methods return early before then, so the setters
    /// can be called before the models are injected.
    /// </summary>
    bool isInit = false;

    int wellType;
    int level;
    public int WellType
    {
        get
        {
            return wellType;
        }
        set
        {
            wellType = value;
            RefreshType();
        }
    }
    public int Level
    {
        get
        {
            return level;
        }
        set
        {
            level = value;
            RefreshLevel();
        }
    }

    TheWellTemplate wellTemplate;

    private void RefreshType()
    {
        if (!isInit)
        {
            return;
        }
        model.chooseType = WellType;
        // Keys are the 1-based type and the 1-based level joined by an underscore. For example,
        // WellType 0 with level 2 reads "1_3".
        wellTemplate = model.TemplateMap[(WellType + 1) + "_" + (level + 1)] as TheWellTemplate;
        // CheckLvRefreshToggle may switch on a toggle, which reaches the Level setter through
        // OnToggleChange. RefreshLevel is still called afterwards, so the content follows the new
        // type even when no toggle changed.
        CheckLvRefreshToggle();
        RefreshLevel();
    }

    private void RefreshLevel()
    {
        if (!isInit)
        {
            return;
        }
        model.chooseLevel = Level;

        // The template is read again here because this method is also reached directly from the
        // Level setter.
        wellTemplate = model.TemplateMap[(WellType + 1) + "_" + (level + 1)] as TheWellTemplate;

        RefreshText();

        RefreshMonsters();

        RefreshAwards();
    }

    void RefreshAwards()
    {
        // A new list is built on each refresh, so ShowGoodsInfo only indexes the icons of the
        // current level.
        goodsInfos = new BetterList<SimpleGoodsInfo>();
        string[] awards = TemplateUtil.ParseFieldToArray(wellTemplate.show_drop_list);
        if (awards != null)
        {
            foreach (string award in awards)
            {
                SimpleGoodsInfo sgInfo = new SimpleGoodsInfo();
                // Each entry is an item template id. int.Parse throws on a non-numeric entry.
                ItemTemplate temp = BagModel.GetItemTemplate(int.Parse(award));
                sgInfo.itemTemplate = temp;
                sgInfo.icon = temp.icon;
                sgInfo.quality = temp.quality;
                sgInfo.type = temp.category;
                sgInfo.tId = temp.template_id;
                goodsInfos.Add(sgInfo);
            }
        }
        HeroHelper.ShowGoods(goodsBar, goodsInfos, false);
    }

    /// <summary>
    /// Looks up the monster group by id and takes column 1 of every row of its monster_list as a
    /// monster template id. Each one is wrapped in a MonsterInfo that carries the current level's
    /// monsters_quality, so wellTemplate must already be set.
    /// </summary>
    public List<BaseHeroInfo> GetMonsterGroup(string monsterGroup)
    {
        MonsterGroupTemplate monsterGroupTemplate = model.templateManager.GetTemplate<MonsterGroupTemplate>(monsterGroup);
        string[,] monsters = TemplateUtil.ParseFieldTo2DArray(monsterGroupTemplate.monster_list);

        List<BaseHeroInfo> monsterInfos = new List<BaseHeroInfo>();
        for (int i = 0; i < monsters.GetLength(0); i++)
        {
            MonsterTemplate monster = model.templateManager.GetTemplate<MonsterTemplate>(monsters[i, 1]);
            MonsterInfo mInfo = new MonsterInfo();
            mInfo.monsterTemplate = monster;
            mInfo.qualityLv = wellTemplate.monsters_quality;
            monsterInfos.Add(mInfo);
        }
        return monsterInfos;
    }
    Dictionary<int, BaseHeroInfo> cacheMonInfos;
    void RefreshMonsters()
    {
        cacheMonInfos = new Dictionary<int, BaseHeroInfo>();
        string[,] monstersLists = TemplateUtil.ParseFieldTo2DArray(wellTemplate.monster_group_list);
        // Only the group in row 2, column 1 of monster_group_list is shown. The parsed field must
        // have at least three rows, or the index throws.
        List<BaseHeroInfo> monsterList = GetMonsterGroup(monstersLists[2, 1]);
        // All five slots are hidden first, so slots filled for a previous level disappear.
        for (int i = 0; i < 5; i++)
        {
            GameUITools.FindChild(monsters, "monster_" + i).SetActive(false);
        }
        // Slot 4 is reserved for the boss, and slots 0 to 3 take normal monsters in list order. A
        // fifth normal monster is not shown, and a later boss replaces an earlier one in slot 4.
        GameObject monsterFather = GameUITools.FindChild(monsters, "monster_4");
        int normalMonsterIndex = 0;
        for (int i = 0; i < monsterList.Count; i++)
        {
            BaseHeroInfo heroInfo = monsterList[i];
            if (heroInfo.isBoss)
            {
                HeroHelper.ShowHeroIcon(monsterFather, heroInfo.icon, false,heroInfo.qualityLv,0,0);
                monsterFather.SetActive(true);
                // cacheMonInfos is keyed by slot number, which ShowMonsterInfo recovers from the
                // slot's name.
                cacheMonInfos[4] = heroInfo;
            }
            else if (normalMonsterIndex < 4)
            {
                GameObject normalMonsterFather = GameUITools.FindChild(monsters, "monster_" + normalMonsterIndex);
                HeroHelper.ShowHeroIcon(normalMonsterFather, heroInfo.icon, false,heroInfo.qualityLv,0,0);
                normalMonsterFather.SetActive(true);
                cacheMonInfos[normalMonsterIndex] = heroInfo;
                normalMonsterIndex++;
            }
        }
        // The grid repositions on its next update and then calls OnReposition.
        monsters.GetComponent<UIGrid>().repositionNow = true;
        monsters.GetComponent<UIGrid>().onReposition = OnReposition;
    }
    /// <summary>
    /// Turning each sprite off and on again runs its disable and enable handling after the grid has
    /// moved the slots.
    /// </summary>
    void OnReposition()
    {
        for (int i = 0; i < 5; i++)
        {
            GameObject monster = GameUITools.FindChild(monsters, "monster_" + i);
            UISprite[] sprites = monster.GetComponentsInChildren<UISprite>();
            foreach (var item in sprites)
            {
                item.gameObject.SetActive(false);
                item.gameObject.SetActive(true);
            }
        }
    }
    void RefreshText()
    {
        txtName.text = wellTemplate.name;
        txtDesc.text = wellTemplate.desc;
        txtCost.text = wellTemplate.vigour_cost.ToString();
        // Remaining tries are indexed by the 0-based type, not by level.
        txtTimes.text = string.Format("剩余挑战次数：[ff0000]{0}[-]次", model.leftTimes[wellType]);
    }

    private void Awake()
    {
        monsters = Find("monsters");
        goodsBar = Find("goodsBar");

        txtName = Find<UILabel>("txt_name");
        txtDesc = Find<UILabel>("txt_desc");
        txtCost = Find<UILabel>("txt_cost");
        txtTimes = Find<UILabel>("txt_challenge");

        // Five goods slots and five monster slots get press handlers that show a tooltip while
        // held and hide it on release.
        for (int i = 0; i < 5; i++)
        {
            UIEventListener.Get(GameUITools.FindChild(goodsBar, "goods_" + i)).onPress = ShowGoodsInfo;
        }

        for (int i = 0; i < 5; i++)
        {
            UIEventListener.Get(GameUITools.FindChild(monsters, "monster_" + i)).onPress = ShowMonsterInfo;
        }

        showTipPrefab = Find("showTips");
        showTipPrefab.SetActive(false);

        UIEventListener.Get(Find("btn_close")).onClick = OnClose;
        UIEventListener.Get(Find("btn_fight")).onClick = OnFightClick;

        tglList = Find<UIToggle>("tgl_lv", 0, 3);
        for (int i = 0; i < tglList.Count; i++)
        {
            UIToggle tgl = tglList[i];
            // optionCanBeNone is enabled only while the value is cleared, then disabled again, so
            // the selected toggle cannot be turned off by the player.
            tgl.optionCanBeNone = true;
            tgl.value = false;
            tgl.optionCanBeNone = false;
            EventDelegate.Add(tgl.onChange, OnToggleChange);
            UILabel txt = tgl.transform.FindChild("Label").GetComponent<UILabel>();
            txt.text = TheWellOfEtemityConst.LevelTxt[i];

            // 添加显示提示show
            GameObject showTipGo = GameUITools.AddNewChild(tgl.gameObject, showTipPrefab);
            // Each toggle gets its own copy of the showTips object, added in the same order as
            // tglList so the indexes match. It stays hidden until CheckLvRefreshToggle disables
            // that toggle, and clicking it reports the unlock level.
            UIEventListener.Get(showTipGo).onClick = OnClickUnable;
            showTipsList.Add(showTipGo);
            showTipGo.SetActive(false);
        }
    }

    void OnInit()
    {
        // isInit must be set before the refresh calls, or they would return without doing
        // anything.
        isInit = true;
        AddListeners();
        CheckLvRefreshToggle();
        RefreshType();
    }
    GameObject showTipPrefab;
    List<GameObject> showTipsList = new List<GameObject> ();
    void AddListeners()
    {
        model.AddEventListener("on_sync", OnSync);
    }

    void RemoveListeners()
    {
        model.RemoveEventListener("on_sync", OnSync);
    }

    void OnSync(IEvent obj)
    {
        RefreshText();
    }
    /// <summary>
    /// Enables each of the four toggles' buttons when the team level reaches that level's open_lv,
    /// unselects disabled ones and shows their tip overlay. If nothing is left selected, it selects
    /// the highest enabled level. Example: team level 30 with open_lv 1, 20, 40 and 60 enables
    /// toggles 0 and 1 and, with no selection, selects toggle 1, which sets Level to 1.
    /// </summary>
    void CheckLvRefreshToggle()
    {
        // Returns quietly when called before the models are injected.
        if (userModel == null || model == null)
        {
            return;
        }
        UIToggle lastEnableToggle = null;
        bool hasSelected = false;
        for (int i = 0; i < 4; i++)
        {
            UIToggle tgl = tglList[i];
            UIButton tglBtn = tgl.GetComponent<UIButton>();
            TheWellTemplate temp = model.TemplateMap[(wellType + 1) + "_" + (i + 1)] as TheWellTemplate;
            tglBtn.isEnabled = userModel.myUserInfo.teamLevel >= temp.open_lv;

            if (!tglBtn.isEnabled && tgl.value)
            {
                tgl.value = false;
            }

            if (!tglBtn.isEnabled)
            {
                showTipsList[i].SetActive(true);
            }
            else
            {
                showTipsList[i].SetActive(false);
                lastEnableToggle = tgl;
            }
            if (tgl.value)
            {
                hasSelected = true;
            }
        }
        if (lastEnableToggle != null && !hasSelected)
        {
            lastEnableToggle.value = true;
        }
    }

    void OnClickUnable(GameObject go)
    {
        UIToggle tgl = go.transform.parent.GetComponent<UIToggle>();
        // The tip overlay's parent is its toggle, so the toggle's list position gives the level
        // index.
        int index = tglList.IndexOf(tgl);
        TheWellTemplate temp = model.TemplateMap[(wellType + 1) + "_" + (index + 1)] as TheWellTemplate;
        GameUITools.ShowMsg("战队等级达到" + temp.open_lv + "级开启");
    }

    void OnToggleChange()
    {
        // onChange fires both when a toggle turns on and when it turns off. Only the toggle that
        // turned on sets Level.
        if (UIToggle.current && UIToggle.current.value)
        {
            Level = tglList.IndexOf(UIToggle.current);
        }
    }

    void OnFightClick(GameObject go)
    {
        // All heroes are marked alive before the troop panel opens. The first argument is 10 when
        // chooseType is 2 and 6 otherwise.
        heroModel.SetAllHeroAlive();
        instanceModel.OpenHeroTroopPanel(model.chooseType == 2 ? 10 : 6, 0, null);
    }

    void ShowMonsterInfo(GameObject go, bool isPressed)
    {
        GameObject goInfo = GameUITools.FindChild(monsters, "monster_info");
        if (isPressed)
        {
            // Slot names end in their index digit, so monster_3 gives 3. Only slots filled by
            // RefreshMonsters have an entry in cacheMonInfos.
            int index = int.Parse(go.name.Substring(go.name.Length - 1));
            if (cacheMonInfos != null && cacheMonInfos.ContainsKey(index))
            {
                MonsterInfo monInfo = cacheMonInfos[index] as MonsterInfo;
                GameUITools.FindChild<UILabel>(goInfo, "txt_monsterName").text = monInfo.name;
                GameUITools.FindChild<UILabel>(goInfo, "txt_monsterLv").text = "lv." + monInfo.level;
                GameUITools.FindChild<UILabel>(goInfo, "txt_monsterDesc").text = monInfo.monsterTemplate.monster_desc;
                HeroHelper.ShowHeroIcon(GameUITools.FindChild(goInfo, "icon"), monInfo.icon, false, monInfo.qualityLv, 0, 0);
                // The tooltip follows the pressed slot's x position at a fixed height.
                goInfo.transform.localPosition = new Vector3(go.transform.localPosition.x, 180);
                goInfo.SetActive(true);
            }
        }
        else
        {
            goInfo.SetActive(false);
        }
    }
    BetterList<SimpleGoodsInfo> goodsInfos;
    void ShowGoodsInfo(GameObject go, bool isPressed)
    {
        GameObject goInfo = GameUITools.FindChild(goodsBar, "goods_info");
        if (isPressed)
        {
            // goods_2 gives index 2. A slot beyond the current drop list is ignored.
            int index = int.Parse(go.name.Substring(go.name.Length - 1));
            if (goodsInfos != null && goodsInfos.size > index)
            {
                ItemTemplate item = goodsInfos[index].itemTemplate;
                GameUITools.FindChild<UILabel>(goInfo, "txt_goodsName").text = item.name;
                GameUITools.FindChild<UILabel>(goInfo, "txt_goodsGold").text = item.sell_price + string.Empty;
                GameUITools.FindChild<UILabel>(goInfo, "txt_goodsDesc").text = BagModel.GetItemDescribe(item.template_id, 0);
                HeroHelper.ShowGoodsIcon(GameUITools.FindChild(goInfo, "icon"), item.template_id, item.quality, item.category);
                goInfo.transform.localPosition = new Vector3(go.transform.localPosition.x, 122);
                goInfo.SetActive(true);
            }
        }
        else
        {
            goInfo.SetActive(false);
        }
    }

    protected override void ToShow()
    {
        // The flags are set before base.ToShow so the base show uses them.
        isShowCoverPanel = true;
        isShowTweenDown = true;
        base.ToShow();
    }

    public override int ModelId
    {
        get
        {
            return (int)EnumModel.Id.the_well_of_etemity;
        }
    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as TheWellOfEtemityModel;
    }

    public override int[] OtherModelId
    {
        get
        {
            return new int[] { (int)EnumModel.Id.user, (int)EnumModel.Id.hero, (int)EnumModel.Id.instance };
        }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        // The list order matches OtherModelId: user, hero, instance. OnInit runs here, so the view
        // is first built once every model is present.
        userModel = modelsI[0] as UserModel;
        heroModel = modelsI[1] as HeroModel;
        instanceModel = modelsI[2] as InstanceModel;
        OnInit();
    }

    public override void Dispose()
    {
        // Destroys the tip copies made in Awake and stops listening for on_sync before the base
        // disposal.
        foreach (var item in showTipsList)
        {
            Destroy(item);
        }
        showTipsList.Clear();
        RemoveListeners();
        base.Dispose();
    }
}
