/*
 * Attaches ChartsMainPanel to the "mainPanel" child in Awake, so the controller can show it.
 */
using UnityEngine;

public class ChartsView : PopContainer {
	public ChartsMainPanel chartsMainPanel;

	void Awake(){
		this.chartsMainPanel = this.Find("mainPanel").AddComponent<ChartsMainPanel>();
	}
}
