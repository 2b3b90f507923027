/// <summary>
/// Load request for a font by name, tagged FONT.
/// </summary>
public class FontLoadInfo : LoadInfo
{
    public string name;

    public FontLoadInfo()
    {
        type = LoadType.FONT;
    }
}
