/*
 * Throttle on unscaled real time: IsTimeValid returns true at most once per second, including on
 * the first call because lastTime starts one second back. For example, a true at 10.0 means false
 * until 11.0.
 */
using Battle;
using UnityEngine;

public class SceneTimeManager : Singleton<SceneTimeManager>
{
    private const float INTERVAL = 1f;
    private float lastTime = -INTERVAL;

    public bool IsTimeValid()
    {
        if (Time.realtimeSinceStartup - lastTime < INTERVAL)
        {
            return false;
        }
        lastTime = Time.realtimeSinceStartup;
        return true;
    }
}
