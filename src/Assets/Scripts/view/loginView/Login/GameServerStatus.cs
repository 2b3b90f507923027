/// <summary>
/// 服务器列表中的开放状态(server_open)
/// </summary>
public enum GameServerStatus
{
    Stop = 0,
}
