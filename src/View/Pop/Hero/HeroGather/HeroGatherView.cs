/*
 * Popup that holds a main panel and a hero info panel, both found as named children in Awake. When
 * the main panel raises its close event, the view unsubscribes from it and closes itself.
 */
using Interface.Base;

/// <summary>
/// 集合武将，集合武将
/// </summary>
public class HeroGatherView : PopContainer
{
    //主面板
    public HeroGatherMainPanel heroGatherMainPanel;

    //武将信息面板
    public HeroGatherHeroInfoPanel heroGatherHeroInfoPanel;

    private void Awake()
    {
        heroGatherHeroInfoPanel = FindChild<HeroGatherHeroInfoPanel>("heroInfoPanel");
        heroGatherMainPanel = FindChild<HeroGatherMainPanel>("mainPanel");
        heroGatherMainPanel.AddEventListener(EVENT_CLOSE,OnPanelClose);
    }

    private void OnPanelClose(IEvent e)
    {
        heroGatherMainPanel.RemoveEventListener(EVENT_CLOSE, OnPanelClose);
        OnClose(null);
    }
}
