/*
 * Models sounds as SoundInfo objects, each with its own state and mute flag, collected in a
 * SoundModel that also holds the overall and background volume and mute settings. SoundModel fires
 * ADD_SOUND or DEL_SOUND with the info as payload when the list changes. Every volume and mute
 * setter fires only on a real change. Setting the overall mute pushes the value onto each listed
 * SoundInfo, whose own mute event then fires, while the model itself fires no event for it.
 */
using System;
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;

public class SoundInfo : EventDispatcher
{
    public const string SOUND_STATE_CHANGE = "sound_state_change";
    public const string SOUND_MUTE_CHANGE = "sound_mute_change";

    private int _id;
    private SoundState _state;
    private bool _loop;
    private bool _mute;
    private bool _isInit;
    private float _duration;
    private float _time;

    /// <summary>
    /// State defaults to Play. A sound built in Stop can never change state afterwards.
    /// </summary>
    public SoundInfo(int id, bool loop, SoundState state = SoundState.Play)
    {
        _id = id;
        _loop = loop;
        _state = state;
        _mute = false;
        _isInit = false;
        _duration = 0;
    }

    public int id
    {
        get
        {
            return _id;
        }
    }

    // 播放时长（秒）
    public float duration
    {
        set
        {
            _duration = value;
        }
        get
        {
            return _duration;
        }
    }

    // 当前播放时间
    public float time
    {
        set
        {
            _time = value;
        }
        get
        {
            return _time;
        }
    }

    // 循环
    public bool loop
    {
        get
        {
            return _loop;
        }
    }

    // 当前声音播放状态
    public SoundState state
    {
        set
        {
            // Stop is final: once the state is Stop, later assignments are ignored, and assigning
            // the current state fires nothing. For example, Play to Stop fires, and a later Stop
            // to Play is ignored.
            if (_state != SoundState.Stop && _state != value)
            {
                _state = value;
                DispatchEvent(new CustomEvent(SOUND_STATE_CHANGE));
            }
        }
        get
        {
            return _state;
        }
    }

    // 声音是否静音
    public bool mute
    {
        set
        {
            if (_mute != value)
            {
                _mute = value;
                DispatchEvent(new CustomEvent(SOUND_MUTE_CHANGE));
            }
        }
        get
        {
            return _mute;
        }
    }
}

public class SoundModel : EventDispatcher, IModel
{
    public const string ADD_SOUND = "add_sound";
    public const string DEL_SOUND = "del_sound";
    public const string VOLUME_CHANGE = "volume_change";
    public const string BG_VOLUME_CHANGE = "bg_volumn_change";
    public const string BG_MUTE_CHANGE = "bg_mute_change";

    private List<SoundInfo> _soundList;
    private float _volume;
    private float _bgVolume;
    private bool _mute;
    private bool _bgMute;

    public SoundModel()
    {
        _soundList = new List<SoundInfo>();
        _bgVolume = _volume = 1f;
        _mute = false;
        _bgMute = false;
    }

    public void AddSound(SoundInfo info)
    {
        // IndexOf uses the list's equality check, so adding the same info twice is ignored. The
        // added info keeps its own mute flag, because the model's mute is pushed only when mute
        // changes.
        if (_soundList.IndexOf(info) == -1)
        {
            _soundList.Add(info);
            DispatchEvent(new CustomEvent(ADD_SOUND, info));
        }
    }

    public void DelSound(SoundInfo info)
    {
        if (_soundList.IndexOf(info) != -1)
        {
            _soundList.Remove(info);
            DispatchEvent(new CustomEvent(DEL_SOUND, info));
        }
    }

    public float volume
    {
        get
        {
            return _volume;
        }
        set
        {
            // The value is clamped to 0..1 before the comparison, so 1.5 becomes 1, and setting
            // 1.5 when the volume is already 1 fires no event.
            value = Mathf.Clamp01(value);
            if (_volume != value)
            {
                _volume = value;
                DispatchEvent(new CustomEvent(VOLUME_CHANGE));
            }
        }
    }

    public float bgVolume
    {
        get
        {
            return _bgVolume;
        }
        set
        {
            value = Mathf.Clamp01(value);
            if (_bgVolume != value)
            {
                _bgVolume = value;
                DispatchEvent(new CustomEvent(BG_VOLUME_CHANGE));
            }
        }
    }

    public bool mute
    {
        set
        {
            if (_mute != value)
            {
                _mute = value;

                // Only sounds in the list at the time of the change are updated.
                foreach (SoundInfo info in _soundList)
                {
                    info.mute = _mute;
                }
            }
        }
        get
        {
            return _mute;
        }
    }

    public bool bgMute
    {
        set
        {
            if (_bgMute != value)
            {
                _bgMute = value;
                DispatchEvent(new CustomEvent(BG_MUTE_CHANGE));
            }
        }
        get
        {
            return _bgMute;
        }
    }

    public int Id
    {
        get { return (int)EnumModel.Id.sound; }
    }
}
