/*
 * Item slot widget that shows an item's icon, quality frame, type marker and count, backed by the
 * bag model. Setting templateId looks up the item template and redraws the icon, and Num redraws
 * the count label. The icon loads only once both the template and the model are present, so
 * whichever of templateId or InjectModel comes last triggers it.
 */
using Interface.Base;
using UnityEngine;

/// <summary>
/// 带有物品模块的控件
/// 必须初始化 templateId
/// </summary>
public class ItemIcon : UIContainer
{
    protected BagModel model;
    protected UISprite icon;
    protected UISprite color;
    protected UISprite itemType;
    protected UILabel numLab;
    protected ItemTemplate itemTemplate;
    public ItemTemplate Template { get { return itemTemplate; } }

    private int _templateId;
    public int templateId
    {
        get { return _templateId; }
        set
        {
            _templateId = value;
            // An unknown id logs a warning and leaves the template null, but the id is still
            // stored.
            itemTemplate = BagModel.GetItemTemplate(value);
            if (itemTemplate == null)
            {
                DebugUtil.LogWarning("item is not exist @id - " + value);
                return;
            }
            RefreshShow();
        }
    }

    private int _num;
    public int Num
    {
        get { return _num; }
        set
        {
            _num = value;
            RefreshNum();
        }
    }

    protected virtual void Awake()
    {
        icon = Find<UISprite>("icon");
        color = Find<UISprite>("color");
        numLab = Find<UILabel>("num");
        itemType = Find<UISprite>("type");
        // Applies any count set before Awake, when numLab was still null.
        RefreshNum();
    }

    protected virtual void RefreshShow(IEvent obj = null)
    {
        if(itemTemplate == null) return;
        if(model == null) return;
        IconUtils.LoadItemIcon(icon, color, itemType, templateId);
    }

    public void RefreshNum()
    {
        if (numLab == null) return;
        // A count of exactly 1 hides the label; any other value, including 0, is shown, e.g. 5
        // shows "5".
        if (_num == 1)
        {
            numLab.gameObject.SetActive(false);
            return;
        }
        numLab.gameObject.SetActive(true);
        numLab.text = "" + _num;
    }
    #region 数据获取

    public override int ModelId
    {
        get { return (int)EnumModel.Id.bag; }
    }
    public override void InjectModel(IModel modelI)
    {
        model = modelI as BagModel;
        RefreshShow();
    }
    #endregion
}
