/*
 * Add shows the sprite's GameObject and Clear hides it.
 */
using UnityEngine;

public class HUDSprite : MonoBehaviour
{
    public UISprite sprite;

    public void Add(float stayDuration)
    {
        sprite.gameObject.SetActive(true);
    }

    public void Clear()
    {
        sprite.gameObject.SetActive(false);
    }
}
