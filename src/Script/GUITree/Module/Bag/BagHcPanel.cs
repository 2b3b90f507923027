/*
 * Compound panel that lets the player drill through a recipe tree. goodsStack holds the path from
 * the item the panel was opened for to the item on screen, whose id is on top. Setting templateId
 * resets the stack to that item. Clicking an ingredient pushes it, clicking a breadcrumb pops back
 * to it, and the back button pops one level or closes the panel once the stack empties. ShowGoods
 * rebuilds the breadcrumb row, then shows either the recipe panel or, for items without a recipe,
 * a list of up to five instances that drop the item. It needs both the bag and instance models.
 */
using System.Collections.Generic;
using Battle;
using System;
using Interface.Base;
using UnityEngine;


public class BagHcPanel : PopContainer
{

    BagModel model;
    InstanceModel instanceModel;
    UIButton btnClost;
    UIButton btnHc;

    //third
    UILabel goodsName;

    //pannel1
    UIGrid boultGrid;
    UIGrid upIconGrid;
    HcMinIcon upIcon;
    GameObject panel1;
    public BagGoodsIcon2 goodsIconPanel1;
    UISprite numSp;
    UIGrid downIconGrid;
    UILabel cost;
    HcMinIcon downIcon;

    //pannel2
    GameObject panel2;
    public BagGoodsIcon2 goodsIconPanel2;
    UIScrollView scrollView;
    UIGrid panel2Grid;
    UIContainer fromItemTem;

    UIButton btnBack;

    GameObject NumSp1;
    GameObject NumSp2;
    GameObject NumSp3;
    GameObject NumSp4;

    /// <summary>
    /// Template ids from the opened item at the bottom to the displayed item on top.
    /// </summary>
    private Stack<int> goodsStack = new Stack<int>();
    
    void Awake()
    {

        this.btnClost = this.Find<UIButton>("btnClose");
        this.btnHc = this.Find<UIButton>("btnHc");
        this.btnBack = this.Find<UIButton>("btnBack");
        this.goodsName = this.Find<UILabel>("goodsName");
        this.boultGrid = this.Find<UIGrid>("boultGrid");
       
        this.upIconGrid = this.Find<UIGrid>("upIconGrid");
        this.upIcon = this.Find<HcMinIcon>("upIcon");
        this.panel1 = this.Find("panel1");
        this.goodsIconPanel1 = this.Find<BagGoodsIcon2>("panel1/Child/goodsIcon");
        this.NumSp1 = Find("NunSp1");
        this.NumSp2 = Find("NumSp2");
        this.NumSp3 = Find("NumSp3");
        this.NumSp4 = Find("NumSp4");
        this.downIconGrid = this.Find<UIGrid>("downIconGrid");
        this.cost = this.Find<UILabel>("cost");
        this.downIcon = this.Find<HcMinIcon>("downIcon");

        this.panel2 = this.Find("panel2");
        this.goodsIconPanel2 = this.Find<BagGoodsIcon2>("panel2/Child/goodsIcon");
        this.scrollView = this.Find<UIScrollView>("Scroll View");
        this.panel2Grid = this.Find<UIGrid>("Scroll View/Grid");
        this.fromItemTem = this.Find<UIContainer>("fromItem");
        UIEventListener.Get(this.btnClost.gameObject).onClick = OnClose;
        UIEventListener.Get(this.btnHc.gameObject).onClick = OnBtnHc;
        UIEventListener.Get(this.btnBack.gameObject).onClick = OnBtnBack;
    }

    void OnBtnHc(GameObject go) {
        // Compounds the item on top of the stack, which may be an ingredient the player drilled
        // into rather than the opened item.
        this.model.HCGoods(this.currTemplateId);
    }

    void OnBtnBack(GameObject go) {
        // Drops the current item. An emptied stack closes the panel; otherwise the parent item is
        // redrawn.
        goodsStack.Pop();
        if (goodsStack.Count == 0)
        {
            Show(false);
        }
        else 
        {
            ShowGoods();
        }
    }


    int currTemplateId {
        get {
            
           // Peek needs a non-empty stack; the templateId setter pushes the root before any read.
           return goodsStack.Peek();
        }
    }
    private int _templateId;
    public int templateId {
        get {
            return this._templateId;
        }
        set {
            this._templateId = value;
            // Opening for a new item discards any earlier drill-down path.
            goodsStack.Clear();
            goodsStack.Push(_templateId);
            this.ShowGoods();
        }
    }

    void OnMinIcon(GameObject go) {
        HcMinIcon icon = go.GetComponent<HcMinIcon>();
        int tteId = icon.templateId;
        // Type 0 icons are breadcrumbs and type 1 icons are ingredients; clicking the breadcrumb
        // already on top does nothing.
        if(icon.type == 0) {
            if(goodsStack.Peek() == tteId)
            {
                return;
            }
            // Pops down to the clicked breadcrumb, which is always in the stack because
            // breadcrumbs are built from it. For example, after opening A and drilling into B and
            // then C, clicking A pops C and B.
            while(goodsStack.Peek() != tteId)
            {
                goodsStack.Pop();
            }
        }
        else
        {
            // An ingredient becomes the new top, one level deeper.
            goodsStack.Push(tteId);
        }
        this.ShowGoods();
    }

    void ShowGoods()
    {
        if(this.model == null || this.instanceModel ==null) {
            return;
        }
        ItemTemplate template = BagModel.GetItemTemplate(this.currTemplateId);
        ItemCompoundTemplate compoundTemplate = model.GetItemCompoundTemplate(this.currTemplateId + string.Empty);
        GameUITools.ClearChild(upIconGrid.gameObject);
        GameUITools.ClearChild(downIconGrid.gameObject);
        HcMinIcon icon;

        // ToArray lists the top first, so walking from the end draws breadcrumbs root-first, and i
        // == 0, the current item, gets the highlight.
        var arr = this.goodsStack.ToArray();
        for(int i = arr.Length-1; i >=0; i--) {
            icon = GameUITools.AddNewChild<HcMinIcon>(upIconGrid.gameObject, upIcon.gameObject);
            icon.templateId = arr[i];
            icon.type = 0;
            if(i == 0) {
                icon.ShowRect();
            }
            UIEventListener.Get(icon.gameObject).onClick = OnMinIcon;
        }
        // Passed one less than the breadcrumb count, one per gap; 3 breadcrumbs give 2.
        GameUITools.GridChildNum(boultGrid, arr.Length - 1);

        upIconGrid.Reposition();

        //close panel
        this.panel1.SetActive(false);
        this.panel2.SetActive(false);

        goodsName.text = template.name;
        if (compoundTemplate != null) {
            this.panel1.SetActive(true);
            this.goodsIconPanel1.templateId = template.template_id;
            this.cost.text = compoundTemplate.cost + string.Empty;

            
            // Each parsed row is an ingredient id and its required amount, and both columns go
            // through int.Parse.
            List<string[]> list = TemplateUtil.ParseFieldTo2DList(compoundTemplate.required_items);
           
            foreach (var v in list)
            {
                int templateId = int.Parse(v[0]);
                int num = int.Parse(v[1]);
                icon = GameUITools.AddNewChild<HcMinIcon>(downIconGrid.gameObject, downIcon.gameObject);
                icon.templateId = templateId;
                icon.needNum = num;
                icon.type = 1;
                UIEventListener.Get(icon.gameObject).onClick = OnMinIcon;
            }
            downIconGrid.Reposition();

            // Turns on the NumSp object that matches ingredient counts 1 to 4; any other count
            // leaves all four as they were.
            switch(list.Count) {
                case 1:
                    NumSp1.SetActive(true);
                    NumSp2.SetActive(false);
                    NumSp3.SetActive(false);
                    NumSp4.SetActive(false);
                    break;
                case 2:
                    NumSp1.SetActive(false);
                    NumSp2.SetActive(true);
                    NumSp3.SetActive(false);
                    NumSp4.SetActive(false);
                    break;
                case 3:
                    NumSp1.SetActive(false);
                    NumSp2.SetActive(false);
                    NumSp3.SetActive(true);
                    NumSp4.SetActive(false);
                    break;
                case 4:
                    NumSp1.SetActive(false);
                    NumSp2.SetActive(false);
                    NumSp3.SetActive(false);
                    NumSp4.SetActive(true);
                    break;
            }
            
        }

        else
        {
            this.panel2.SetActive(true);
            this.goodsIconPanel2.templateId = template.template_id;

            GameUITools.ClearChild(panel2Grid.gameObject);
            List<int> instanceIds = this.instanceModel.GetDropInstanceIds(template.template_id);
            int count = 0;
            foreach(int id in instanceIds)
            {
                InstanceTemplate insTemplate = this.instanceModel.GetInstanceTemplate(id);
                // Instances with icon "0" are skipped before count is incremented, so they do not
                // use up the five-entry limit.
                if (insTemplate.icon == "0")
                {
                    continue;
                }
                count++;
                // count reaches 6 on the sixth shown instance, so at most five entries are built.
                if(count > 5) {
                    break;
                }
                UIContainer item = GameUITools.AddNewChild<UIContainer>(this.panel2Grid.gameObject, fromItemTem.gameObject);
                // The instance id is stored on the entry so OnClickFromItem can read it back.
                item.date = id;
                UILabel txt_1 = item.Find<UILabel>("txt_1");
                
                string str1 = "第" + insTemplate.charter + "章";
                // Elite instances (type 1) get a tag. A remaining count of -1 marks the instance
                // as not open, int.MaxValue adds no counter, and other values show
                // remaining/total, green above zero and red at zero.
                if(insTemplate.instance_type == 1)
                {
                    str1 += "    [ff0000]精英[-] ";
                    int letinesTimes = instanceModel.GetInstanceLeftChallengeTimes(insTemplate.instance_id);
                    if(letinesTimes == -1)
                    {
                        str1 += "   [ff0000]未开启";
                    }                    
                    else if (letinesTimes != int.MaxValue)
                    {
                        str1 += letinesTimes > 0 ? " （[00ff00]" : "（[ff0000]";
                        str1 += letinesTimes + "[-]/" + insTemplate.challenge_times + "）";
                    }

                }
                // Normal instances (type 0) are marked as not open when the player has no instance
                // info for them.
                if (insTemplate.instance_type == 0 && this.instanceModel.GetInstanceInfo(insTemplate.instance_id) == null)
                {
                    str1 += "   [ff0000]未开启";
                }
                txt_1.text = str1;

                UILabel txt_2 = item.Find<UILabel>("txt_2");
                txt_2.text = insTemplate.name;

                UISprite icon2 = item.Find<UISprite>("icon");
                IconUtils.LoadIcon(icon2, "InstanceIcon", insTemplate.icon);
                UIEventListener.Get(item.gameObject).onClick = OnClickFromItem;
            }
            this.panel2Grid.Reposition();
            scrollView.ResetPosition();
        }
    }

    void OnClickFromItem(GameObject go)
    { 
		UIContainer ct = go.GetComponent<UIContainer>();
		int instanceId = (int)ct.date;
        InstanceTemplate insTemplate = this.instanceModel.GetInstanceTemplate(instanceId);
        // A missing template or missing player instance info shows a message and stops; otherwise
        // the block panel opens at the instance's chapter, type and id.
        if (insTemplate == null)
        {
            GameUITools.ShowMsg("副本不存在");
            return;
        }
        if ( instanceModel.GetInstanceInfo(instanceId) == null)
        {
            GameUITools.ShowMsg("副本未开启");
            return;
        }
        instanceModel.OpenBlockPanel(insTemplate.charter, insTemplate.instance_type, insTemplate.instance_id);
    }

    protected override void ToShow()
    {
        this.isShowCoverPanel = true;
        this.isShowTweenDown = true;
        this.tweenDownType = 1;
        base.ToShow();
    }
    #region 基础设置
    /// 所有Panel的Awake执行完毕后执行
    public override void Start()
    {
        base.Start();
    }

    override public int ModelId
    {
        get
        {
            return (int)EnumModel.Id.bag;
        }

    }
    /// 界面初始化, controller 传递 Model 进来
    public override void InjectModel(IModel modelI)
    {
        this.model = modelI as BagModel;
        this.model.AddEventListener("bagGoodsUpdateList", UpdateShow);
    }

    void UpdateShow(IEvent obj) {
    }

    override public int[] OtherModelId
    {
        get
        {
            // The single id requested here is why InjectOtherModels reads modelsI[0] as the
            // instance model.
            return new int[] { (int)EnumModel.Id.instance };
        }
    }

    override public void InjectOtherModels(List<IModel> modelsI)
    {
        this.instanceModel = modelsI[0] as InstanceModel;
        // ShowGoods returns early without the instance model, so the first draw is triggered here.
        ShowGoods();

    }

    /// Panel最终注销
    public override void Dispose()
    {

        // Each grid's cloned children are cleared before the base teardown.
        if(upIconGrid != null) {
            GameUITools.ClearChild(upIconGrid.gameObject);
        }
        if(downIconGrid != null) {
            GameUITools.ClearChild(downIconGrid.gameObject);
        }
        if(panel2Grid != null) {
            GameUITools.ClearChild(panel2Grid.gameObject);
        }

        base.Dispose();
    }

    #endregion
}
