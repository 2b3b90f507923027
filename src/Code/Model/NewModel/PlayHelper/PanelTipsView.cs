/*
 * Popup that shows with a cover panel and a downward tween, and hides when the cover is clicked.
 */
using UnityEngine;

public class PanelTipsView : PopContainer
{
    protected override void ToShow()
    {
        isShowCoverPanel = true;
        isShowTweenDown = true;
        base.ToShow();
    }

    protected override void OnCoverPanel(GameObject go)
    {
        Show(false);
    }
}
