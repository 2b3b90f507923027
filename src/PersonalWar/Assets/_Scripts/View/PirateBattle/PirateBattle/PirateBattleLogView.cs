/*
 * A popup log panel that shows a cover behind itself and slides down when shown; it closes through
 * its confirm button or a click on the cover.
 */
using Interface.Base;
using UnityEngine;

public class PirateBattleLogPanel : PopContainer
{
    private UIButton btnConfirm;

    void Awake()
    {
        btnConfirm = Find<UIButton>("btnConfirm");
        btnConfirm.gameObject.SetActive(true);

        UIEventListener.Get(btnConfirm.gameObject).onClick = OnClose;
    }

    protected override void ToShow()
    {
        ShowCoverPanel();
        isShowCoverPanel = true;
        isShowTweenDown = true;
        base.ToShow();
    }

    protected override void OnCoverPanel(GameObject go)
    {
        Show(false);
    }
}
