/*
 * Client command codes; GATE_LOGIN_CMD is the only member.
 */
namespace Net
{
    public enum ClientCmdCode
    {
        GATE_LOGIN_CMD = 10001,
    }
}
