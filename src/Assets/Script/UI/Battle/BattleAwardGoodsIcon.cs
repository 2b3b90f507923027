/*
 * Displays an award item by template id: its icon, a quality frame and a category marker. It
 * redraws when templateId is set or the bag model is injected and does nothing while the model is
 * missing, so the id may be set before or after injection.
 */
using UnityEngine;
using Interface.Base;

public class BattleAwardGoodsIcon : UIContainer
{
    private BagModel    model;
    private UISprite    icon;
    private UISprite    color;
    private UISprite    type;

    private int         _templateId;

    public int templateId {
        get {
            return _templateId;
        }
        set {
            _templateId = value;
            UpdateShow();
        }
    }

    private void UpdateShow(IEvent obj = null)
    {
        if(model == null)
        {
            return;
        }
        ItemTemplate template = BagModel.GetItemTemplate(templateId);
        IconUtils.LoadItemIcon(icon, template.template_id);
        // Sprite names come from a lookup keyed by quality or category; quality 3 reads the entry
        // "color_3".
        color.spriteName = ResConst.COMMON_NAME_DIC["color_" + template.quality];
        type.spriteName = ResConst.COMMON_NAME_DIC["item_category_" + template.category];
    }

    void Awake()
    {
        icon = this.Find<UISprite>("icon");
        color = this.Find<UISprite>("color");
        type = this.Find<UISprite>("type");
    }

    public override void Start()
    {
        base.Start();
    }

    public override int ModelId {
        get {
            return (int)EnumModel.Id.bag;
        }
    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as BagModel;
        UpdateShow();
    }
}
