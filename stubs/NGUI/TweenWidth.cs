// Stand-in for NGUI TweenWidth (changes the width of the widget on its GameObject).
using UnityEngine;

public class TweenWidth : UITweener
{
    public int from = 100, to = 100;

    protected override void OnUpdate(float f, bool isFinished)
    {
        var w = GetComponent<UIWidget>();
        if (w != null) w.width = Mathf.RoundToInt(from * (1f - f) + to * f);
    }
}
