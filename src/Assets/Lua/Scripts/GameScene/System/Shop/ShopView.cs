/*
 * Root of the shop window: on Awake it adds the main, info and find panel components to its
 * mainPanel, infoPanel and findPanel children and keeps references to them.
 */
using UnityEngine;
using Interface.Base;

public class ShopView : PopContainer {
    public ShopMainPanel shopMainPanel;
    public ShopInfoPanel shopInfoPanel;
    public ShopFindPanel shopFindPanel;

    private void Awake() {
        shopMainPanel = Find("mainPanel").AddComponent<ShopMainPanel>();
        shopInfoPanel = Find("infoPanel").AddComponent<ShopInfoPanel>();
        shopFindPanel = Find("findPanel").AddComponent<ShopFindPanel>();
    }
}
