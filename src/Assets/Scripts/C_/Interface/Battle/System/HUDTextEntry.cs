/*
 * Creates an inactive, unparented GameObject named after the font, holding a UILabel that uses
 * that bitmap font and has no text yet.
 */
using UnityEngine;

namespace Battle
{
    public class HUDTextEntry
    {
        public UILabel label;

        public static HUDTextEntry Create(UIFont font)
        {
            GameObject go = new GameObject(font.name);
            go.SetActive(false);
            HUDTextEntry entry = new HUDTextEntry();
            entry.label = go.AddComponent<UILabel>();
            entry.label.bitmapFont = font;
            return entry;
        }
    }
}
