/*
 * Holds the wait and fail panels found among its children on Awake; CloseAll hides whichever exist
 * but leaves the view itself loaded.
 */
using UnityEngine;

public class ReconnectView : PopContainer
{
    public ReconnectWaitPanel reconnectWaitPanel;
    public ReconnectFailPanel reconnectFailPanel;
    private void Awake()
    {
        reconnectWaitPanel = FindChild<ReconnectWaitPanel>("ReconnectWaitPanel");
        reconnectFailPanel = FindChild<ReconnectFailPanel>("ReconnectFailPanel");
    }
    public void CloseAll()
    {
        if (reconnectWaitPanel)
            reconnectWaitPanel.Show(false);
        if (reconnectFailPanel)
            reconnectFailPanel.Show(false);
    }
}
