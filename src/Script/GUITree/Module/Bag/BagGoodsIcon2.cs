/*
 * Item picture widget: assigning a new templateId looks up the item template and loads its icon,
 * its quality frame from CommonViewAtlas and its category sprite.
 */
using Battle;
using Interface.Base;
using UnityEngine;


public class BagGoodsIcon2 : UIContainer {


    UISprite icon;
    UISprite color;
    UISprite type;
    public UISprite ring;
    private int _templateId;

    public int templateId {
        get {
            return this._templateId;
        }
        set {
            // Re-assigning the current id skips the template lookup and sprite reloads.
            if(this._templateId != value) {
                this._templateId = value;
                UpdateShow();
            }

        }
    }


    void UpdateShow(IEvent obj = null) {

        ItemTemplate template = BagModel.GetItemTemplate(this.templateId);
        IconUtils.LoadItemIcon(icon, template.template_id);
        IconUtils.LoadIcon(color, "CommonViewAtlas", ResConst.COMMON_NAME_DIC["color_" + template.quality]);
        this.type.spriteName = ResConst.COMMON_NAME_DIC["item_category_" + template.category];
    }

    void Awake() {
        this.icon = this.Find<UISprite>("icon");
        this.color = this.Find<UISprite>("color");
        this.type = this.Find<UISprite>("type");
        this.ring = this.Find<UISprite>("ring");
    }

    /// <summary>
    /// Clearing the cached id on disable makes the next assignment redraw, even if it repeats the
    /// earlier id.
    /// </summary>
    void OnDisable() {
        this._templateId = 0;
    }

}
