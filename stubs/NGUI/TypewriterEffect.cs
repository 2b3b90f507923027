// Stand-in for NGUI TypewriterEffect (plain: the label's text counts as typed at charsPerSecond, then onFinished runs).
using System.Collections.Generic;
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mActive = true;
    float mTime;

    void Update()
    {
        if (!mActive) return;
        mTime += Time.unscaledDeltaTime;
        var label = GetComponent<UILabel>();
        // Label text is never cut; NGUI reveals it gradually.
        if (label == null || mTime * charsPerSecond >= label.text.Length) Finish();
    }

    public void ResetToBeginning() { mActive = true; mTime = 0f; }

    public void Finish()
    {
        if (!mActive) return;
        mActive = false;
        EventDelegate.Execute(onFinished);
    }
}
