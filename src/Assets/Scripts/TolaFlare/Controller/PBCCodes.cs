/// <summary>
/// Two message codes whose values repeat the digits in their names.
/// </summary>
public enum PBCCodes
{
    CS_13015 = 13015,
    CS_13016 = 13016,
}
