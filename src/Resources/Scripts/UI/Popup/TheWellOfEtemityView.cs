/*
 * Hosts the main panel and the enter panel. Showing the view also shows the main panel, and
 * OpenEnter sets the enter panel's type before showing it.
 */
using Interface.Base;

using UnityEngine;

public class TheWellOfEtemityView : PopContainer
{
    TheWellOfEtemityMainPanel mainPanel;
    TheWellOfEtemityEnterPanel enterPanel;

    void Awake()
    {
        mainPanel = Find<TheWellOfEtemityMainPanel>("mainPanel");
        enterPanel = Find<TheWellOfEtemityEnterPanel>("enterPanel");
    }

    protected override void ToShow()
    {
        base.ToShow();
        mainPanel.Show(isShowing);
    }

    public void Close()
    {
        OnClose(null);
    }

    public void OpenEnter(int type)
    {
        enterPanel.WellType = type;
        enterPanel.Show(true);
    }
}
