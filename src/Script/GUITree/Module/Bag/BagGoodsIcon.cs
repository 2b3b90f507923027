/*
 * Bag cell that shows one item's owned amount and hands the item's template id to a nested
 * BagGoodsIcon2 for its picture. UpdateShow runs when goodsInfo is set and when the bag model is
 * injected, and does nothing until both exist.
 */
using Battle;
using Interface.Base;
using UnityEngine;


public class BagGoodsIcon : UIContainer
{

    BagModel model;
    public BagGoodsIcon2 goodsIcon;
    UILabel num;


    private GoodsInfo _goodsInfo;
    public GoodsInfo goodsInfo {
        get {
            return this._goodsInfo;
        }
        set {
            this._goodsInfo = value;
            this.UpdateShow();
        }
    }

    public void UpdateShow() {
        if(this.model == null || this.goodsInfo == null) {
            return;
        }
        this.num.text = this.goodsInfo.itemInfo.amount + string.Empty;
        // BagGoodsIcon2 reloads its sprites only when this id differs from the one it already
        // holds.
        this.goodsIcon.templateId = this.goodsInfo.templateId;
    }

    void Awake()
    {
        this.num = this.Find<UILabel>("num");
        this.goodsIcon = this.Find<BagGoodsIcon2>("goodsIcon");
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
        this.UpdateShow();
    }

    #endregion
}
