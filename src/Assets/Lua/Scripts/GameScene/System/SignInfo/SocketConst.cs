/// <summary>
/// Three consecutive socket command codes, 12101 to 12103, as int constants.
/// </summary>
public class SocketConst
{
    public const int SIGN_MAIN = 12101;
    public const int SIGN_ADD = 12102;
    public const int SIGN_UPDATE = 12103;
}
