/// <summary>
/// Enum of socket command codes, holding CSTIME only.
/// </summary>
public enum SocketCmd
{
    CSTIME = 10004,
}
