/*
 * Settings popup panel that routes the clicks of every child button, inactive ones included, to
 * one handler, and hides itself when its cover panel is clicked.
 */
using UnityEngine;

public class SetMainPanel : PopContainer
{
    UIButton[] btns;
    UILabel labLog;

    void Awake()
    {
        // The true argument also collects buttons on inactive children, so buttons that are hidden
        // at Awake still get the click handler.
        btns = this.GetComponentsInChildren<UIButton>(true);
        foreach (UIButton btn in btns)
        {
            UIEventListener.Get(btn.gameObject).onClick = OnBtn;
        }
        labLog = this.Find<UILabel>("labLog");
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        base.ToShow();
    }

    protected override void OnCoverPanel(GameObject go)
    {
        Show(false);
    }

    void OnBtn(GameObject go)
    {
    }
}
