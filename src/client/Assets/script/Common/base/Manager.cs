/*
 * Container for the socket, resource, template and tick managers; Driver.Boot assigns all four
 * before controllers receive it.
 */
using Utils;

namespace Interface.Base
{
    /// <summary>
    /// 控制器通过manager取得各管理器
    /// </summary>
    public class Manager : IManager
    {
        public SocketManager socketManager;
        public ResourceManager resourceManager;
        public TemplateManager templateManager;
        public ITickManager tickManager;
    }
}
