/*
 * Playback timer for an effect. Play accumulates scaled frame time, Suspend pauses it, and Stop
 * pauses it and resets it. Effect reads currTime against overTime to compute progress.
 */
using System;
using UnityEngine;

public class EffectPlayInfo : MonoBehaviour
{
    public float overTime;
    public Action playOverAction;

    private float _currTime;
    private bool _playing;

    public float currTime
    {
        get { return _currTime; }
    }

    public void Play()
    {
        _playing = true;
    }

    public void Suspend()
    {
        _playing = false;
    }

    public void Stop()
    {
        _playing = false;
        _currTime = 0f;
    }

    void Update()
    {
        if (!_playing) return;
        _currTime += Time.deltaTime;
        // With an overTime of 0 or less the timer never ends. Otherwise it stops and fires
        // playOverAction once, keeping the overshot time.
        if (overTime > 0 && _currTime >= overTime)
        {
            _playing = false;
            if (playOverAction != null) playOverAction();
        }
    }
}
