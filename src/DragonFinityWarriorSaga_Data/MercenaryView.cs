/*
 * Install attaches the escort, main and rob panel components to the TranPanel, MainPanel and
 * RobPanel children and keeps references to them. The isInit flag keeps a second Install from
 * adding duplicate components.
 */
using UnityEngine;

public class MercenaryView : PopContainer
{
    public MercenaryTranPanel tranPanel;

    public MercenaryMainPanel mainPanel;

    public MercenaryRobPanel robPanel;

    private bool isInit;

    public void Install()
    {
        if (!isInit)
        {
            isInit = true;
            GameObject gameObject = Find("TranPanel");
            tranPanel = gameObject.AddComponent<MercenaryTranPanel>();
            gameObject = Find("MainPanel");
            mainPanel = gameObject.AddComponent<MercenaryMainPanel>();
            gameObject = Find("RobPanel");
            robPanel = gameObject.AddComponent<MercenaryRobPanel>();
        }
    }
}
