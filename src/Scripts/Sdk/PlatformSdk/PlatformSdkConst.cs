/// <summary>
/// 平台SDK登录返回值的键
/// </summary>
public class PlatformSdkConst
{
    /// <summary>
    /// Each key string is spelled the same as its constant's name.
    /// </summary>
    public const string username = "username";
    public const string suid = "suid";
    public const string signStr = "signStr";
    public const string timestamp = "timestamp";
    public const string targetServerId = "targetServerId";
}
