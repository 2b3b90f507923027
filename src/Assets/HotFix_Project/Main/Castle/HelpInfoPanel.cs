using UnityEngine;

public class HelpInfoPanel : PopContainer
{
    private static HelpInfoPanel inst;
    private UILabel txtInfo;

    public static void ShowHelpInfo(string info)
    {
        if (inst)
        {
            inst.Open(info);
            return;
        }
        ViewUtils.LoadView("HelpInfoPanel", "HelpInfoPanelAtlas", go =>
        {
            inst = go.AddComponent<HelpInfoPanel>();
            inst.Open(info);
        });
    }

    void Awake()
    {
        txtInfo = Find<UILabel>("txtInfo");
        UIEventListener.Get(Find("btnClose")).onClick = OnClose;
    }

    private void Open(string info)
    {
        txtInfo.text = info;
        Show(true);
    }
}
