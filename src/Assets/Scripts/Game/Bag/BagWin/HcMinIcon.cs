/*
 * Shows one required material inside a larger icon, with the owned count set against needNum.
 * Setting templateId, or a "bagGoodsUpdateList" event from the bag model, passes the id on to the
 * inner BagGoodsIcon2. When type is not 0, it also refreshes the count.
 */
using Interface.Base;
using UnityEngine;

public class HcMinIcon : UIContainer
{
    private BagModel model;

    public int needNum;
    private UISprite rect;
    private UILabel label;
    private BagGoodsIcon2 goodsIcon;

    public int type;

    private int _templateId;
    public int templateId
    {
        get { return _templateId; }
        set { _templateId = value; UpdateShow(); }
    }

    private void UpdateShow(IEvent obj = null)
    {
        if (model == null)
        {
            return;
        }
        ItemTemplate te = BagModel.GetItemTemplate(templateId);

        goodsIcon.templateId = templateId;

        if (type != 0)
        {
            ShowNum();
        }
    }

    /// <summary>
    /// The label reads owned/needed: 2 owned of 5 needed shows "2/5" and turns on the inner icon's
    /// ring, while 5 or more turns the ring off.
    /// </summary>
    private void ShowNum()
    {
        if (label != null)
        {
            int num = model.GetGoodsNum(templateId);
            label.text = num + "/" + needNum;
            goodsIcon.ring.gameObject.SetActive(num < needNum);
        }
    }

    public void ShowRect()
    {
        rect.gameObject.SetActive(true);
    }

    /// <summary>
    /// The rect highlight starts hidden and appears only through ShowRect.
    /// </summary>
    private void Awake()
    {
        goodsIcon = Find<BagGoodsIcon2>("goodsIcon");
        rect = Find<UISprite>("rect");
        if (rect != null)
        {
            rect.gameObject.SetActive(false);
        }
        label = Find<UILabel>("Label");
    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.bag; }
    }

    /// <summary>
    /// Subscribes before the first refresh; Dispose removes the same listener.
    /// </summary>
    public override void InjectModel(IModel modelI)
    {
        model = modelI as BagModel;
        model.AddEventListener("bagGoodsUpdateList", UpdateShow);
        UpdateShow();
    }

    public override void Dispose()
    {
        if (model != null)
        {
            model.RemoveEventListener("bagGoodsUpdateList", UpdateShow);
        }
        base.Dispose();
    }
}
