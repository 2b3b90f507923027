/*
 * Turns reconnect actions into events. Two methods request the wait panel or the fail panel by
 * sending a new ViewInfo as the payload of one shared open event. Two more announce a reconnect
 * attempt and a restored connection, with no payload.
 */
using UnityEngine;
using Interface.Base;

public class ReconnectModel : EventDispatcher, IModel
{
    public const string EVENT_OPEN_RECONNECT_VIEW = "EVENT_OPEN_RECONNECT_VIEW";

    public const string EVENT_RECONNECT = "EVENT_RECONNECT";
    public const string EVENT_CONNECTED = "EVENT_CONNECTED";

    public int Id
    {
        get { return (int)EnumModel.Id.reconnect; }
    }

    /// <summary>
    /// Listeners read the panel kind from the payload's viewType.
    /// </summary>
    public void OpenReconnectWaitPanel()
    {
        ViewInfo viewInfo = new ViewInfo();
        viewInfo.viewType = "reconnectWaitPanel";
        this.DispatchEvent(new CustomEvent(EVENT_OPEN_RECONNECT_VIEW, viewInfo));
    }

    public void OpenReconnectFailPanel()
    {
        ViewInfo viewInfo = new ViewInfo();
        viewInfo.viewType = "reconnectFailPanel";
        this.DispatchEvent(new CustomEvent(EVENT_OPEN_RECONNECT_VIEW, viewInfo));
    }

    public void Reconnect()
    {
        this.DispatchEvent(new CustomEvent(EVENT_RECONNECT));
    }

    public void OnConnected()
    {
        this.DispatchEvent(new CustomEvent(EVENT_CONNECTED));
    }
}
