/*
 * Creates an inactive, unparented GameObject named after the sprite. It holds a UISprite from the
 * given atlas, made pixel-perfect for that sprite; the caller must parent and activate it.
 */
using UnityEngine;

namespace Battle
{
    public class HUDSpriteEntry
    {
        public UISprite sprite;

        public static HUDSpriteEntry Create(UIAtlas atlas, string spriteName)
        {
            GameObject go = new GameObject(spriteName);
            go.SetActive(false);
            HUDSpriteEntry entry = new HUDSpriteEntry();
            entry.sprite = go.AddComponent<UISprite>();
            entry.sprite.atlas = atlas;
            entry.sprite.spriteName = spriteName;
            entry.sprite.MakePixelPerfect();
            return entry;
        }
    }
}
