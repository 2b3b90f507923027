/// <summary>
/// Resource categories a file load can target, with NONE as the zero value.
/// </summary>
public enum LoadType
{
    NONE,
    CHARACTER,
    EFFECT,
    UI,
    SOUND,
    FONT,
}
