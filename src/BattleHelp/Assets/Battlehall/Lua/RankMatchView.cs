/*
 * Hosts the main and rank-list panels: Install adds their components once, and showing reparents
 * the view under the battle UI and passes its show state to the main panel.
 */
using UnityEngine;

public class RankMatchView : PopContainer {

	public RankMatchMainPanel mainPanel;
	public RankListPanel rankListPanel;
	private bool isInit = false;

	public void Install()
    {
		if (isInit) return;
		isInit = true;
		mainPanel = Find("RankMatchMainPanel").AddComponent<RankMatchMainPanel>();
		rankListPanel = Find("RankListPanel").AddComponent<RankListPanel>();
    }
    protected override void ToShow()
    {
        base.ToShow();
        transform.parent = GameUITools.ui_battle.gameObject.transform;
        mainPanel.Show(isShowing);
    }
}
