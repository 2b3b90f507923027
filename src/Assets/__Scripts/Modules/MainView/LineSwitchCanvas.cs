/*
 * Popup holding five line buttons. A click reports the button's 1-based position to the owning
 * LineSwitchPanel, then hides the popup. LineSwitchPanel.Awake sets the panel field.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineSwitchCanvas : PopContainer {
    public LineSwitchPanel panel;
    List<UIButton> lineBtnList = new List<UIButton>();
    void Awake()
    {
        lineBtnList = this.Find<UIButton>(new string[] { "btn_line_1", "btn_line_2", "btn_line_3", "btn_line_4", "btn_line_5" });
        InitEventListener();
    }
    void InitEventListener()
    {
        foreach (UIButton lineBtn in lineBtnList)
        {
            UIEventListener.Get(lineBtn.gameObject).onClick = OnClickLineBtn;
        }
    }
    void OnClickLineBtn(GameObject go)
    {
        UIButton btn = go.GetComponent<UIButton>();
        int index = lineBtnList.IndexOf(btn);
        if (index >= 0)
        {
            panel.OnLineChange(index + 1);
        }
        Show(false);
    }
}
