/*
 * Static helpers that set a sprite's name and then load its atlas through the static manager,
 * which must be assigned before any call. The item overload looks up the item template and loads
 * the icon, quality and category sprites. It does nothing if the template is missing.
 */
using Interface.Base;
using UnityEngine;

/// <summary>
/// 图标：按图集名加载图集后设置精灵
/// </summary>
public class IconUtils
{
    public static Manager manager;

    public static void LoadIcon(UISprite sprite, string atlasName, string spriteName)
    {
        if (sprite == null) { return; }
        // The name is set first so the callback below can tell whether a later LoadIcon call has
        // changed it since.
        sprite.spriteName = spriteName;
        manager.resourceManager.GetUIAtlas(atlasName, delegate (GameObject go)
        {
            // Skips the atlas if the sprite was destroyed or now shows another name, so a slow
            // load cannot overwrite a newer request.
            if (sprite != null && sprite.spriteName == spriteName)
            {
                sprite.atlas = go.GetComponent<UIAtlas>();
            }
        });
    }

    public static void LoadIcon(UISprite sprite, int icon)
    {
        LoadIcon(sprite, ResConst.ICON_HERO_HEAD, icon.ToString());
    }

    public static void LoadItemIcon(UISprite sprite, int icon)
    {
        LoadIcon(sprite, ResConst.ICON_GOODS, icon.ToString());
    }

    public static void LoadItemIcon(UISprite sprite, UISprite color, UISprite type, int templateId)
    {
        ItemTemplate template = manager.templateManager.GetTemplate<ItemTemplate>(templateId.ToString());
        if (template == null) { return; }
        LoadItemIcon(sprite, template.icon);
        LoadIcon(color, ResConst.COMMON_VIEW_ATLAS, ResConst.COMMON_NAME_DIC["color_" + template.quality]);
        LoadIcon(type, ResConst.COMMON_VIEW_ATLAS, ResConst.COMMON_NAME_DIC["item_category_" + template.category]);
    }

    public static void DestroyIconResource(string atlasName)
    {
        manager.resourceManager.DestroyUIAtlas(atlasName);
    }
}
