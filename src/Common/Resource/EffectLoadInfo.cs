/// <summary>
/// Load request for an effect by id, tagged EFFECT.
/// </summary>
public class EffectLoadInfo : LoadInfo
{
    public int id;

    public EffectLoadInfo()
    {
        type = LoadType.EFFECT;
    }
}
