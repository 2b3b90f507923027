/*
 * Hosts the guard main panel and a rank list panel. When the main panel raises its close event,
 * the view unsubscribes and closes itself too.
 */
using UnityEngine;
using Interface.Base;

public class GuardView : PopContainer
{
    public GuardMainPanel guardMainPanel;
    public RankListPanel rankListPanel;

	void Awake () {
        guardMainPanel = Find<GuardMainPanel>("GuardMainPanel");
        rankListPanel = Find("RankListPanel").AddComponent<RankListPanel>();
        
        guardMainPanel.AddEventListener(EVENT_CLOSE, OnMainPanelClose);
	}

    private void OnMainPanelClose(IEvent e)
    {
        this.guardMainPanel.RemoveEventListener(EVENT_CLOSE, OnMainPanelClose);
        this.OnClose(null);
    }
}
