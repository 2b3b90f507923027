/// <summary>
/// Load request for a sound by id, tagged SOUND.
/// </summary>
public class SoundLoadInfo : LoadInfo
{
    public int id;

    public SoundLoadInfo()
    {
        type = LoadType.SOUND;
    }
}
