/// <summary>
/// Playback states for a sound: playing, paused or stopped.
/// </summary>
public enum SoundState
{
    Play,
    Pause,
    Stop
}
