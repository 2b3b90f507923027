// Stand-in for NGUI TweenHeight (changes the height of the widget on its GameObject).
using UnityEngine;

public class TweenHeight : UITweener
{
    public int from = 100, to = 100;

    protected override void OnUpdate(float f, bool isFinished)
    {
        var w = GetComponent<UIWidget>();
        if (w != null) w.height = Mathf.RoundToInt(from * (1f - f) + to * f);
    }
}
