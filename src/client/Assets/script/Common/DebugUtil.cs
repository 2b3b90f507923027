/*
 * Static pass-throughs to Unity's Debug.Log, LogWarning and LogError, one per severity, forwarding
 * the message unchanged.
 */
using UnityEngine;

/// <summary>
/// 日志输出
/// </summary>
public class DebugUtil
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }

    public static void LogWarning(object message)
    {
        Debug.LogWarning(message);
    }

    public static void LogError(object message)
    {
        Debug.LogError(message);
    }
}
