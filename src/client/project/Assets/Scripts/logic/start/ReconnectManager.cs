/*
 * Singleton holding two reconnect flags; the reconnect controller clears isLogin before each login
 * attempt and stops its checks while isClose is set.
 */
using Battle;

public class ReconnectManager : Singleton<ReconnectManager>
{
    /// <summary>
    /// 重连登录
    /// </summary>
    public bool isLogin;

    public bool isClose;
}
