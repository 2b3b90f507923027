/// <summary>
/// Load request for a character by id, tagged CHARACTER.
/// </summary>
public class CharacterLoadInfo : LoadInfo
{
    public int id;

    public CharacterLoadInfo()
    {
        type = LoadType.CHARACTER;
    }
}
