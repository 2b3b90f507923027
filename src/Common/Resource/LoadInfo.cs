/// <summary>
/// 批量加载的资源信息
/// </summary>
public class LoadInfo
{
    public LoadType type;
}
