// Stand-in for NGUI UIPlayTween (plays the tweens on its own GameObject, forward or back).
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public void Play(bool forward)
    {
        // Only the tweens on this object play; NGUI also honours tweenTarget, includeChildren and
        // tweenGroup.
        foreach (var t in GetComponents<UITweener>()) t.Play(forward);
    }
}
