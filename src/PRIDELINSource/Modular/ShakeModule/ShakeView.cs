/*
 * Root of the shake popup. It attaches the main, single-award and triple-award panels to their
 * named children. When the main panel raises EVENT_CLOSE, the view unsubscribes and closes itself.
 */
using UnityEngine;
using Interface.Base;

public class ShakeView : PopContainer 
{

    public ShakeMainPanel shakeMainPanel;
    public ShakeAwardPanel shakeAwardPanel;
    public ShakeAward3Panel shakeAward3Panel;
    private void Awake()
    {
        shakeMainPanel = Find("mainPanel").AddComponent<ShakeMainPanel>();
        shakeAwardPanel = Find("awardPanel").AddComponent<ShakeAwardPanel>();
        shakeAward3Panel = Find("award3Panel").AddComponent<ShakeAward3Panel>();

        
        shakeMainPanel.AddEventListener(PopContainer.EVENT_CLOSE,OnPanelClose);
    }

    void OnPanelClose(IEvent e)
    {
        // Unsubscribes before closing, so a repeated close event from the main panel is not
        // handled twice.
        shakeMainPanel.RemoveEventListener(EVENT_CLOSE, OnPanelClose);
        OnClose();
    }
}
