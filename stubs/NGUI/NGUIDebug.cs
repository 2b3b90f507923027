// Stand-in for NGUI NGUIDebug (plain: logs through Debug.Log).
using UnityEngine;

public static class NGUIDebug
{
    public static void Log(params object[] objs) { Debug.Log(string.Join(", ", objs)); }
}
