/*
 * Popup container whose Awake finds its infoPanel child as an EnergyInfoPanel.
 */
using UnityEngine;
using Interface;
using Interface.Base;
public class EnergyView : PopContainer {
    public EnergyInfoPanel energyInfoPanel;
    private void Awake()
    {
        energyInfoPanel = FindChild<EnergyInfoPanel>("infoPanel");
    }
}
