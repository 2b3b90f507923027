/*
 * Waiting popup shown over a cover panel whose clicks are ignored.
 */
using UnityEngine;
using Interface.Base;
using pb;

public class ReconnectWaitPanel : PopContainer
{
    protected override void ToShow()
    {
        isShowCoverPanel = true;
        base.ToShow();
    }

    protected override void OnCoverPanel(GameObject go)
    {
      
    }
}
