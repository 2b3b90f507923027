/*
 * Draws one bag item as an icon, a quality frame and a count label. Setting templateId reloads the
 * icon and frame from the item template, and setting Num updates the label. A "bagGoodsUpdateList"
 * event from the bag model reloads the icon and frame again. Subclasses can override Awake and
 * UpdateShow.
 */
using Interface.Base;
using pb;
using UnityEngine;

public class GoodsIcon : UIContainer
{
    protected BagModel model;

    private UISprite icon;
    private UISprite color;
    private UILabel numLab;

    private int _templateId;
    private int _num;

    public int templateId
    {
        get { return _templateId; }
        set { _templateId = value; UpdateShow(); }
    }

    public int Num
    {
        get { return _num; }
        set { _num = value; UpdateNum(); }
    }

    /// <summary>
    /// Returns before the bag model is injected. An unknown templateId logs an error and leaves the
    /// old sprites. The frame name comes from the common dictionary under "color_" plus the
    /// quality, so quality 3 reads the key "color_3".
    /// </summary>
    protected virtual void UpdateShow(IEvent obj = null)
    {
        if (model == null)
        {
            return;
        }
        ItemTemplate te = BagModel.GetItemTemplate(templateId);
        if (te == null)
        {
            DebugUtil.LogError("item is not exist @id - " + templateId);
            return;
        }

        IconUtils.LoadItemIcon(icon, te.template_id);
        color.spriteName = ResConst.COMMON_NAME_DIC["color_" + te.quality];
    }

    /// <summary>
    /// A count of 0 hides the label rather than showing "0"; an icon with no "num" child skips the
    /// label entirely.
    /// </summary>
    public void UpdateNum()
    {
        if (numLab == null) // 副本外
        {
            return;
        }
        if (_num == 0)
        {
            numLab.enabled = false;
        }
        else
        {
            numLab.enabled = true;
            numLab.text = "" + _num;
        }
    }

    protected virtual void Awake()
    {
        icon = Find<UISprite>("icon");
        color = Find<UISprite>("color");

        numLab = Find<UILabel>("num");
        // Applies any count set before Awake, because until now the Num setter found no label to
        // update.
        UpdateNum();
    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.bag; }
    }
    public override void InjectModel(IModel modelI)
    {
        model = modelI as BagModel;
        model.AddEventListener("bagGoodsUpdateList", UpdateShow);
        UpdateShow();
    }

    /// <summary>
    /// Unhooks the listener that InjectModel added.
    /// </summary>
    public override void Dispose()
    {
        if (model != null)
        {
            model.RemoveEventListener("bagGoodsUpdateList", UpdateShow);
        }
        base.Dispose();
    }
}
