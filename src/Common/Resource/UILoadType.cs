/// <summary>
/// NONE is 0, the value of any unset UILoadType field.
/// </summary>
public enum UILoadType
{
    NONE = 0,
    VIEW = 1,
    ATLAS = 2,
}
