// Stand-in for NGUI RealTime (plain: the unscaled time of the player loop).
using UnityEngine;

public static class RealTime
{
    public static float time => Time.unscaledTime;
}
