/*
 * Lists five-star hero templates in four tabbed scrolling grids: index 0 holds all of them and
 * indexes 1 to 3 hold one ability_category each. UpdateData groups the templates, creates one head
 * per tab slot under a temp node, then attaches each tab's heads to its grid. Each grid is sorted
 * by the soul-stone count in the bag, then by soul_position. Awake runs UpdateData, which reads
 * all three injected models, so they must already be set. A hero-added event rebuilds at once
 * while the panel is showing; otherwise it sets updateFlag, and the rebuild happens on the next
 * ToShow.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroGatherMainPanel : PopContainer
{
    /// <summary>
    /// Number of passes in InitHeroGroupList; each pass adds every five-star template again, so
    /// values above 1 would repeat entries.
    /// </summary>
    private const int TEST_PAGE_NUM = 1;
    private const int TAB_NUM = 4;
    private HeroGatherModel model;
    private HeroModel heroModel;
    private BagModel bagModel;
    List<UIScrollView> scrollViewList = new List<UIScrollView>();
    List<UIScrollBar> scrollBarList = new List<UIScrollBar>();
    List<UIGrid> gridList = new List<UIGrid>();
    List<List<HeroTemplate>> heroGroupList = new List<List<HeroTemplate>>();

    UIButton btnClose;
    UIButton btnIndex;
    List<UIButton> btnTypeList;
    public bool updateFlag;
    GameObject headTmp;
    UIScrollView scrollView;
    Dictionary<string, HeroGatherHead> headDic;

    void Awake()
    {
        base.Start();
        btnClose = Find<UIButton>("close");
        btnIndex = Find<UIButton>("index");
        btnTypeList = Find<UIButton>(new string[] { "btn0", "btn1", "btn2", "btn3" });
        headTmp = Find("head");
        headTmp.gameObject.AddComponent<HeroGatherHead>();

        headTmp.SetActive(false);
        gridList = Find<UIGrid>(new string[] { "grid_all", "grid_front", "grid_middle", "grid_behind" });
        scrollViewList = Find<UIScrollView>(new string[] { "scrollViewAll", "scrollViewFront", "scrollViewMiddle", "scrollViewBehind" });
        scrollBarList = Find<UIScrollBar>(new string[] { "scrollBarAll", "scrollBarFront", "scrollBarMiddle", "scrollBarBehind" });
        ShowGrid(gridList[0]);

        UIEventListener.Get(btnClose.gameObject).onClick = OnClose;
        foreach (var item in btnTypeList)
        {
            UIEventListener.Get(item.gameObject).onClick = OnClickType;
        }

        UpdateData();
    }

    /// <summary>
    /// Orders heads by the bagged count of each template's soul_stone, largest first, then by
    /// smaller soul_position. Counts 5 for x and 2 for y return -1, so x comes first. With equal
    /// counts, x at position 3 and y at position 1 return 1, so y comes first.
    /// </summary>
    int OnGridSort(Transform x1, Transform y1)
    {
        HeroGatherHead h1 = x1.GetComponent<HeroGatherHead>();
        HeroGatherHead h2 = y1.GetComponent<HeroGatherHead>();
        var template1 = h1.heroTemplate;
        var template2 = h2.heroTemplate;

        int templateCnt1 = bagModel.GetGoodsNum(template1.soul_stone);
        int templateCnt2 = bagModel.GetGoodsNum(template2.soul_stone);

        if (templateCnt2 > templateCnt1)
        {
            return 1;
        }
        else if (templateCnt2 < templateCnt1)
        {
            return -1;
        }
        else
        {
            if (template2.soul_position < template1.soul_position)
            {
                return 1;
            }
            else if (template2.soul_position > template1.soul_position)
            {
                return -1;
            }
            return 0;
        }
    }

    /// <summary>
    /// Every five-star template is added to list 0 and to the list at its ability_category, so
    /// categories must lie in 1 to TAB_NUM-1.
    /// </summary>
    private void InitHeroGroupList()
    {
        heroGroupList = new List<List<HeroTemplate>>();
        for (int j = 0; j < TAB_NUM; j++)
        {
            List<HeroTemplate> heroTemplates = new List<HeroTemplate>();
            heroGroupList.Add(heroTemplates);
        }
        List<HeroTemplate> templatesTmp = new List<HeroTemplate>();
        var dic = model.HeroTemplateDic;
        for (int i = 0; i < TEST_PAGE_NUM; i++)
        {//调整，确定显示那些上阵英雄
            foreach (HeroTemplate temp in dic.Values)
            {
                if (temp.star_level == 5)
                {
                    templatesTmp.Add(temp);
                }
            }
        }
        foreach (var item in templatesTmp)
        {
            heroGroupList[0].Add(item);
            heroGroupList[item.ability_category].Add(item);
        }
    }

    /// <summary>
    /// 现实对应组件，并且摆放方向等。
    /// </summary>
    /// <param name="grid"></param>
    private void ShowGrid(UIGrid grid)
    {
        for (int i = 0; i < 4; i++)
        {
            UIGrid current = gridList[i];
            UIScrollView view = scrollViewList[i];
            UIScrollBar bar = scrollBarList[i];
            bool state = current == grid ? true : false;
            current.gameObject.SetActive(state);
            view.gameObject.SetActive(state);
            bar.gameObject.SetActive(state);
            if (state)
            {
                current.Reposition();
                view.ResetPosition();
            }
        }
    }
    /// <summary>
    /// The order is required: CreatAllHeroHead reads heroGroupList, and InitData reads the heads
    /// created in headDic.
    /// </summary>
    private void UpdateData()
    {
        InitHeroGroupList();

        CreatAllHeroHead();

        for (int i = 0; i < TAB_NUM; i++)
        {
            InitData(i);
        }
    }

    /// <summary>
    /// Records the grid's prior active state, activates it for the rebuild, then restores that
    /// state so only the current tab stays visible.
    /// </summary>
    private void InitData(int index)
    {
        UIGrid grid = gridList[index];
        UIScrollView scrollView = scrollViewList[index];
        bool active = grid.gameObject.activeInHierarchy;

        scrollView.gameObject.SetActive(true);
        grid.gameObject.SetActive(true);

        // 先设置好当前状态，定义好重复的顺序，防止删除数据时 grid 还没有定义 onCustomSort 方法
        grid.onCustomSort = OnGridSort;
        grid.sorting = UIGrid.Sorting.Custom;

        // Old heads are only hidden; the fresh heads for this tab, keyed "index_j", are then
        // attached.
        RemoveAllChild(grid, scrollView);

        List<HeroTemplate> list = heroGroupList[index];

        if (list.Count > 0)
        {
            for (int j = 0; j < list.Count; j++)
            {
                HeroTemplate temp = list[j];
                HeroGatherHead head = headDic[index + "_" + j];
                GameUITools.AddChild(grid.gameObject, head.gameObject);
            }
        }
        grid.Reposition();
        scrollView.ResetPosition();

        grid.onCustomSort = OnGridSort;
        grid.sorting = UIGrid.Sorting.Custom;

        scrollView.gameObject.SetActive(active);
        grid.gameObject.SetActive(active);
    }
    /// <summary>
    /// Children are deactivated, not destroyed or detached.
    /// </summary>
    private void RemoveAllChild(UIGrid grid, UIScrollView scrollView)
    {
        List<Transform> trList = grid.GetChildList();
        foreach (var item in trList)
        {
            item.gameObject.SetActive(false);
        }

    }
    private int currType;
    private List<HeroTemplate> currHeroTemplateList;

    public void ClickType(int index)
    {
        currType = index;
        ShowGrid(gridList[currType]);
    }
    private bool HasHeroTemplate(HeroTemplate heroTemplate)
    {
        // 是否拥有武将模版。
        Dictionary<long, HeroInfo> dic = heroModel.heroInfoMap;
        foreach (var item in dic.Values)
        {
            if (item.heroTemplate.template_id == heroTemplate.template_id)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// The clicked button's position in btnTypeList becomes the tab index.
    /// </summary>
    void OnClickType(GameObject go)
    {
        ClickType(btnTypeList.IndexOf(go.GetComponent<UIButton>()));
    }

    /// <summary>
    /// Creates a separate head per tab slot, so a hero shown in both "all" and its category tab
    /// gets two instances. For example, the first hero of tab 2 is keyed "2_0". Ownership is read
    /// once, at creation.
    /// </summary>
    private void CreatAllHeroHead()
    {
        headDic = new Dictionary<string, HeroGatherHead>();
        for (int i = 0; i < TAB_NUM; i++)
        {
            List<HeroTemplate> list = heroGroupList[i];
            int num = list.Count;
            if (num > 0)
            {
                for (int j = 0; j < num; j++)
                {
                    // 这里产生 新的头像 放在 Temp 节点下。
                    HeroGatherHead head = GameUITools.AddNewChild<HeroGatherHead>(GameUITools.temp, headTmp);
                    head.heroTemplate = list[j];
                    head.hasHeroTemplate = HasHeroTemplate(list[j]);
                    GameUITools.AddChild(GameUITools.temp, head.gameObject);
                    headDic[i + "_" + j] = head;
                }
            }
        }
    }
    public override int ModelId
    {
        get { return (int)EnumModel.Id.heroGather; }
    }

    public override void InjectModel(Interface.Base.IModel modelI)
    {
        this.model = modelI as HeroGatherModel;
    }
    /// <summary>
    /// Order matters: InjectOtherModels reads index 0 as the hero model and index 1 as the bag
    /// model.
    /// </summary>
    public override int[] OtherModelId
    {
        get { return new int[] { (int)EnumModel.Id.hero, (int)EnumModel.Id.bag }; }
    }

    public override void InjectOtherModels(List<Interface.Base.IModel> modelsI)
    {
        this.heroModel = modelsI[0] as HeroModel;
        this.bagModel = modelsI[1] as BagModel;
        heroModel.AddEventListener("evnetAddHeroInfo", OnUpdateHeroInfo);
    }

    /// <summary>
    /// Defers the rebuild through updateFlag while hidden, so ToShow can apply it later.
    /// </summary>
    private void OnUpdateHeroInfo(Interface.Base.IEvent obj = null)
    {
        if (isShowing)
        {
            UpdateData();
        }
        else
        {
            updateFlag = true;
        }
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        base.ToShow();
        if (isShowing && model != null && updateFlag)
        {
            UpdateData();
        }
    }

    protected override bool fullScreen
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Destroys every head instance, then clears whatever remains under each grid, before the base
    /// disposal.
    /// </summary>
    public override void Dispose()
    {
        if (headDic != null)
        {
            foreach (var item in headDic.Values)
            {
                Destroy(item.gameObject);
            }
            headDic.Clear();
        }

        if (gridList != null)
        {
            foreach (var item in gridList)
            {
                if (item != null)
                {
                    GameUITools.ClearChild(item.gameObject);
                }
            }
        }

        base.Dispose();
    }
}
