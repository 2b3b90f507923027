/*
 * Forwards each shown value to its text and every sprite, and clears them all together.
 */
using UnityEngine;
public class BattleHUD : MonoBehaviour
{
    public HUDText text;
    public System.Collections.Generic.List<HUDSprite> sprites = new System.Collections.Generic.List<HUDSprite>();

    public void Add(string str, float stayDuration)
    {
        if (sprites != null)
        {
            foreach (var spr in sprites)
                spr.Add(stayDuration);
        }
        // Unity's null check skips a missing or destroyed HUDText.
        if(text)
            text.Add(str, stayDuration);
       
    
    }
    public void Clear()
    {
        if (sprites != null)
        {
            foreach (var spr in sprites)
                spr.Clear();
        }
       
        if(text) text.Clear();
    }
}
