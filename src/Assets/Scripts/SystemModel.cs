/*
 * Holds the last server time and the network state, and tells listeners about changes through
 * events. UpdateServerTime stores the time and raises UPDATE_SERVER_TIME on every call. It raises
 * UPDATE_SERVER_TIME_FULL, with the hour, only when the local hour changes. UpdateNetWorkState
 * polls Unity's reachability and raises UPDATE_NETWORK_STATE only when the value flips.
 * CloseLogoView and RequestServerTime only raise events for others to act on.
 */
using Interface.Base;
using UnityEngine;

/// <summary>
/// 系统数据
/// </summary>
public class SystemModel : EventDispatcher, IModel
{
    public int serverTime = 0;
    public ViewInfo viewInfo = new ViewInfo();
    public static string EVENT_CLOSE_LOGOVIEW = "EVENT_CLOSE_LOGOVIEW";
    public static string EVENT_REQUEST_SERVER_TIME = "EVENT_REQUEST_SERVER_TIME";
    public static string UPDATE_SERVER_TIME = "UPDATE_SERVER_TIME";
    public static string UPDATE_SERVER_TIME_FULL = "UPDATE_SERVER_TIME_FULL";
    public static string UPDATE_NETWORK_STATE = "UPDATE_NETWORK_STATE";
    public bool netWorkState = true;
    /// <summary>
    /// -1 means no hour has been seen yet, so the first update records the hour without raising the
    /// hour-change event.
    /// </summary>
    private int currHour = -1;
    public int Id
    {
        get { return (int)EnumModel.Id.system; }
    }

    public void CloseLogoView()
    {
        DispatchEvent(new CustomEvent(EVENT_CLOSE_LOGOVIEW));
    }

	public void RequestServerTime()
	{
		DispatchEvent(new CustomEvent(EVENT_REQUEST_SERVER_TIME));
	}

	internal void UpdateServerTime(int serverTime)
	{
		this.serverTime = serverTime;
		DispatchEvent(new CustomEvent(UPDATE_SERVER_TIME));

		int localTime = serverTime + TimeUtils.gapTime;

		// Seconds into the day divided by 3600 gives the hour. For example, localTime 90000 gives
		// 90000 % 86400 = 3600, which is hour 1.
		int hour = localTime % 86400 / 3600;

        if (currHour == -1)
            currHour = hour;

        if (currHour != hour)
        {
            currHour = hour;
            DispatchEvent(new CustomEvent(UPDATE_SERVER_TIME_FULL, hour));
        }
    }

    public void UpdateNetWorkState()
    {
        bool state = GetNetWorkState();
        // Only a real change raises the event, so repeated polling while the state stays the same
        // is silent.
        if (state != netWorkState)
        {
            netWorkState = state;
            DispatchEvent(new CustomEvent(UPDATE_NETWORK_STATE));
        }

        netWorkState = state;
    }
    public static bool GetNetWorkState()
    {
        return Application.internetReachability == NetworkReachability.NotReachable ? false : true;
    }
}
