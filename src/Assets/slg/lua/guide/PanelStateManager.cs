/*
 * Records an open flag per panel name; names never set read as false, and the constants are the
 * keys used for three specific panels.
 */
using System.Collections.Generic;
using Battle;

public class PanelStateManager : Singleton<PanelStateManager>
{
    public Dictionary<string, bool> panelStateDic = new Dictionary<string, bool>();
    public const string PANEL_BATTLE_ARMY_LEVEL_UP = "BattleArmyLevelUp";
    public const string PANEL_GUIDE_VIEW = "GuideView";
    public const string PANEL_BATTLE_ARMY_CHANGE_NAME = "BattleArmyChangeName";

    public void UpdatePanelState(string panelName, bool state)
    {
        // Setting a name again overwrites its earlier flag.
        panelStateDic[panelName] = state;
    }

    public bool GetPanelState(string panelName)
    {
        if (panelStateDic.ContainsKey(panelName))
        {
            return panelStateDic[panelName];
        }
        return false;
    }



}
