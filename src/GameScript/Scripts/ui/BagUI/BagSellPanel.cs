/*
 * Popup for selling a chosen quantity of one bag item. Setting goodsInfo or a bagGoodsUpdateList
 * event reloads the owned amount into num, resets the quantity to 1 and closes the panel if none
 * remain. The minus, plus and max buttons and the typed input all change sellNum, then go through
 * UpdateSellNum. UpdateSellNum clamps it and rewrites the input and the total price. Selling
 * records the template id on the bag model and sends the item_id with sellNum.
 */
using Interface.Base;
using UnityEngine;

public class BagSellPanel : PopContainer
{
    // model
    private BagModel model;

    private UIButton btnClost;
    private UIButton btnSell;

    private UILabel goodsName;
    private UILabel goodsNum;
    private UILabel price;
    private UILabel allPrice;
    private BagGoodsIcon2 goodsIcon;
    private UIButton btnSub;
    private UIButton btnAdd;
    private UIButton btnMax;

    private UIInput sellNumLab;
    /// <summary>
    /// Quantity to sell, kept between 1 and num by UpdateSellNum.
    /// </summary>
    private int sellNum = 0;
    /// <summary>
    /// Owned amount, the upper bound for sellNum.
    /// </summary>
    private int num;
    private GoodsInfo _goodsInfo;

    public GoodsInfo goodsInfo
    {
        get { return _goodsInfo; }
        set
        {
            _goodsInfo = value;
            UpdateShow();
        }
    }

    public BagSellPanel()
    { }

    private void Awake()
    {
        btnClost = Find<UIButton>("btnClose");
        btnSell = Find<UIButton>("btnSell");
        btnSub = Find<UIButton>("btnSub_01");
        btnAdd = Find<UIButton>("btnAdd_01");
        btnMax = Find<UIButton>("btn_max");
        goodsName = Find<UILabel>("goodsName");
        goodsNum = Find<UILabel>("goodsNum");
        price = Find<UILabel>("onePrice");
        allPrice = Find<UILabel>("allPrice");
        goodsIcon = Find<BagGoodsIcon2>("goodsIcon");
        sellNumLab = Find<UIInput>("sellNum");
        UIEventListener.Get(btnClost.gameObject).onClick = OnClose;
        UIEventListener.Get(btnSell.gameObject).onClick = OnBtnSell;
        UIEventListener.Get(btnAdd.gameObject).onClick = OnAdd;
        UIEventListener.Get(btnSub.gameObject).onClick = OnSub;
        UIEventListener.Get(btnMax.gameObject).onClick = OnMax;
        // Typed text feeds SellNumChange; non-numeric text is ignored and the previous quantity
        // stays.
        EventDelegate.Add(sellNumLab.onChange, SellNumChange);
    }

    private void OnMax(GameObject go)
    {
        sellNum = num;
        UpdateSellNum();
    }

    private void OnSub(GameObject go)
    {
        sellNum--;
        UpdateSellNum();
    }

    private void OnAdd(GameObject go)
    {
        sellNum++;
        UpdateSellNum();
    }

    private void SellNumChange()
    {
        int parsedNum;
        if (!int.TryParse(sellNumLab.value, out parsedNum))
        {
            return;
        }
        sellNum = parsedNum;
        UpdateSellNum();
    }

    /// <summary>
    /// The lower bound is applied before the upper, so with num 0 the quantity ends at 0; e.g. num
    /// 5 and sellNum 9 give 5, and the total becomes sell_price times 5.
    /// </summary>
    private void UpdateSellNum()
    {
        if (sellNum < 1)
        {
            sellNum = 1;
        }
        if (sellNum > num)
        {
            sellNum = num;
        }
        sellNumLab.value = sellNum + "";
        allPrice.text = (goodsInfo.itemTemplate.sell_price*sellNum) + "";
    }

    private void OnBtnSell(GameObject go)
    {
        // The template id is stored on the model before the sell request is sent.
        model.sellGoodsTempId = _goodsInfo.templateId;
        model.SellGoods(_goodsInfo.itemInfo.item_id, sellNum);
    }


    private void UpdateShow(IEvent obj = null)
    {
        goodsIcon.templateId = goodsInfo.templateId;
        goodsName.text = goodsInfo.itemTemplate.name;

        num = goodsInfo.itemInfo.amount;

        goodsNum.text = "拥有 [FF5200]" + num + "[-] 件";
        price.text = _goodsInfo.itemTemplate.sell_price + "";
        // The quantity resets to 1 on every refresh, including the one after a sale.
        sellNum = 1;
        UpdateSellNum();
        if (num <= 0 && isShowing)
        {
            Show(false);
        }
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        isShowTweenDown = true;
        tweenDownType = 1;
        base.ToShow();
    }


    public override void Start()
    {
        base.Start();
    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.bag; }
    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as BagModel;
        model.AddEventListener("bagGoodsUpdateList", UpdateShow);
    }

    public override void Dispose()
    {
        if (model != null)
        {
            // Unsubscribes the same handler that InjectModel added.
            model.RemoveEventListener("bagGoodsUpdateList", UpdateShow);
        }
        base.Dispose();
    }
}
