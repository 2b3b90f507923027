/*
 * Finds the rune panel and unsock panel, and closes this view when the rune panel raises its close
 * event, removing the listener first so it fires once.
 */
using Interface.Base;
using UnityEngine;
using Interface;

public class RuneView : PopContainer
{
	public RunePanel runePanel;
    public RuneUnSockPanel runeUnSockPanel;

	// Use this for initialization
	void Awake ()
	{
		runePanel = this.FindChild<RunePanel>("RunePanel");
        this.runeUnSockPanel = this.Find<RuneUnSockPanel>("RuneUnSockPanel");

		runePanel.AddEventListener (PopContainer.EVENT_CLOSE, OnPanelClose);
	}

	private void OnPanelClose(IEvent e)
	{
		runePanel.RemoveEventListener(PopContainer.EVENT_CLOSE, OnPanelClose);
		OnClose (null);
	}
}
