/// <summary>
/// Two socket codes, 15200 and 15201, as int constants.
/// </summary>
public class SocketResponseIdConstant
{
    public const int cs_15200 = 15200;
    public const int cs_15201 = 15201;
}
