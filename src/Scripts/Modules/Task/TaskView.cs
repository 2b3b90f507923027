/*
 * Hosts the main, finish and VIP task panels and hides itself when the main or VIP panel closes.
 * On the first such close, both close listeners are removed. When the container is hidden, it
 * dispatches its own close event.
 */
using UnityEngine;
using Interface.Base;

public class TaskView : PopContainer {
	public TaskMainPanel taskMainPanel;
	public TaskFinishPanel taskFinishPanel;
	public TaskVipPanel taskVipPanel;

	private void Awake() {
		taskMainPanel = FindChild<TaskMainPanel>("mainPanel");
		taskFinishPanel = FindChild<TaskFinishPanel>("finishPanel");
		taskVipPanel = FindChild<TaskVipPanel>("vipPanel");

		taskVipPanel.AddEventListener(PopContainer.EVENT_CLOSE, OnPanelClose);
		taskMainPanel.AddEventListener(PopContainer.EVENT_CLOSE, OnPanelClose);
	}

	private void OnPanelClose(IEvent e) {
		
		taskVipPanel.RemoveEventListener(PopContainer.EVENT_CLOSE, OnPanelClose);
		taskMainPanel.RemoveEventListener(PopContainer.EVENT_CLOSE, OnPanelClose);
		Show(false);
	}

	protected override void ToShow () {
		base.ToShow ();
		if (!isShowing) {
			DispatchEvent(new CustomEvent(EVENT_CLOSE));
		}
	}
}
