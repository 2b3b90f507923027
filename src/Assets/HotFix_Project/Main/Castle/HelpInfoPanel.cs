/*
 * Shows a popup with a text message and runs an optional callback when it closes. The first
 * ShowHelpInfo call loads the view asynchronously and attaches this component. Later calls reuse
 * the same static instance.
 */
using System;
using UnityEngine;

public class HelpInfoPanel : PopContainer
{
    private static HelpInfoPanel inst;
    private UILabel txtInfo;
    /// <summary>
    /// Replaced on every Open, so only the callback from the latest call runs on close.
    /// </summary>
    private Action onClose;

    public static void ShowHelpInfo(string info, Action onClose = null)
    {
        if (inst)
        {
            inst.Open(info, onClose);
            return;
        }
        ViewUtils.LoadView("HelpInfoPanel", "HelpInfoPanelAtlas", go =>
        {
            inst = go.AddComponent<HelpInfoPanel>();
            inst.Open(info, onClose);
        });
    }

    void Awake()
    {
        txtInfo = Find<UILabel>("txtInfo");
        UIEventListener.Get(Find("btnClose")).onClick = OnClose;
    }

    private void Open(string info, Action onClose)
    {
        this.onClose = onClose;
        Show(true);
        txtInfo.text = info;
    }

    protected override void OnClose(GameObject go = null)
    {
        // The base close runs first, then the stored callback.
        base.OnClose(go);
        if (onClose != null)
        {
            onClose();
        }
    }
}
