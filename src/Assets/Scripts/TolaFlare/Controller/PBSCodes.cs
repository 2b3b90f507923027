/// <summary>
/// Two codes sharing their values, 13015 and 13016, with PBCCodes.
/// </summary>
public enum PBSCodes
{
    SC_13015 = 13015,
    SC_13016 = 13016,
}
