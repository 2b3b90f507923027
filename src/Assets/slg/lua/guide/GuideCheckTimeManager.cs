/*
 * Throttles guide checks per panel name. SetLastTime stores Time.time, and IsTimeValid passes once
 * at least 0.15 s have passed since then. ResetLastTime stores 0, so the next check passes as soon
 * as Time.time is 0.15 or more.
 */
using System.Collections.Generic;
using Battle;
using UnityEngine;

public class GuideCheckTimeManager:Singleton<GuideCheckTimeManager>
{
    private const float VALID_INTERVAL = 0.15f;
    public Dictionary<string, float> timeDict = new Dictionary<string, float>();

    public GuideCheckTimeManager()
    {

    }

    public bool IsTimeValid(string panel)
    {
        float lastTime = GetLastTime(panel);
        float currTime = Time.time;
        float delta = currTime - lastTime;
        bool isValid = delta >= VALID_INTERVAL;
        return isValid;
    }

    private float GetLastTime(string panel)
    {
        if (timeDict.ContainsKey(panel))
        {
            return timeDict[panel];
        }
        // An unknown panel reads as 0, the same as a reset one.
        return 0;
    }

    public void SetLastTime(string panel)
    {
        timeDict[panel] = Time.time;
    }

    public void ResetLastTime(string panel)
    {
        timeDict[panel] = 0;
    }

}
