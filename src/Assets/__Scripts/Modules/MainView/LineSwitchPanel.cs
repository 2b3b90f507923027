/*
 * Shows the current line label and opens the LineSwitchCanvas popup on click. Awake links the
 * canvas back to this panel, so line choices arrive at OnLineChange, and starts the popup hidden.
 */
using UnityEngine;

public class LineSwitchPanel : PopContainer {
    private LineSwitchCanvas lineSwitchCanvas;
    private UIButton currLineBtn;
    private UILabel currLineTxt;

    void Awake()
    {
        lineSwitchCanvas = this.Find<LineSwitchCanvas>("LineSwitchCanvas");
        // This must be set before the canvas handles any click, because OnClickLineBtn calls panel
        // directly.
        lineSwitchCanvas.panel = this;
        lineSwitchCanvas.Show(false);

        currLineBtn = this.Find<UIButton>("curr_line_btn");
        currLineTxt = this.Find<UILabel>("curr_line_txt");
        InitEventListener();
    }
    void InitEventListener()
    {
        UIEventListener.Get(currLineBtn.gameObject).onClick = OnClickCurrLineBtn;
    }
    void OnClickCurrLineBtn(GameObject go)
    {
        lineSwitchCanvas.Show();
    }
    public void OnLineChange(int lineIndex)
    {
        currLineTxt.text = lineIndex + "线";
    }
}
