/*
 * Pulses the alpha of this object's UISprite by amount times dir each frame, turning down at 0.99
 * and up at 0.01. With amount 0.05 a full fade takes about 20 frames, so the speed depends on the
 * frame rate.
 */
using UnityEngine;

public class GuideShakeController : MonoBehaviour
{
    public int dir = -1;

    public float amount = 0.05f;
    void Update()
    {
        if (this.gameObject == null || !this.gameObject.activeInHierarchy)
        {
            return;
        }
        UISprite sprite = this.gameObject.GetComponent<UISprite>();
        if (sprite == null || !sprite.enabled)
        {
            return;
        }
        if (sprite.color.a >= 0.99)
        {
            dir = -1;
        }
        if (sprite.color.a <= 0.01)
        {
            dir = 1;
        }
        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sprite.color.a + dir * amount);
    }

}
