namespace Interface.Base
{
    /// <summary>
    /// 每帧（Update）驱动，与ITick同一入口
    /// </summary>
    public interface IRenderTick : ITick
    {
    }
}
