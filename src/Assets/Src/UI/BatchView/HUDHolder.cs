/*
 * Describes a HUD and builds it. AddTo adds a BattleHUD child to go, plus a HUDText with a child
 * label when text is set. It also adds one hidden HUDSprite for each sprites entry, then clears
 * the whole HUD.
 */
using UnityEngine;

public class HUDHolder
{
    public HUDTextHolder text;
    public HUDSpriteHolder[] sprites;

    public BattleHUD AddTo(GameObject go)
    {
        BattleHUD hud = NGUITools.AddChild<BattleHUD>(go);
        if (text != null)
        {
            hud.text = hud.gameObject.AddComponent<HUDText>();
            hud.text.label = NGUITools.AddChild<UILabel>(hud.gameObject);
            // Only the label's name is set here; no font is assigned.
            hud.text.label.name = text.font;
        }
        if (sprites != null)
        {
            foreach (HUDSpriteHolder holder in sprites)
            {
                HUDSprite spr = hud.gameObject.AddComponent<HUDSprite>();
                spr.sprite = NGUITools.AddChild<UISprite>(hud.gameObject);
                spr.sprite.spriteName = holder.sprite;
                spr.Clear();
                hud.sprites.Add(spr);
            }
        }
        hud.Clear();
        return hud;
    }
}
