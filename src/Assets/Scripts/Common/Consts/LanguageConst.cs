/// <summary>
/// Empty class with only a public parameterless constructor; it defines no constants.
/// </summary>
public class LanguageConst
{
    public LanguageConst()
    {
    }
}
