/*
 * Function-menu model raising two payload-free events: one opens its own view under the literal
 * "eventOpenView", and the other opens the packet view.
 */
using Interface.Base;

public class FuncModel : EventDispatcher, IModel
{
    #region 常量
    public const string SEND_TEST_PACKET = "SEND_TEST_PACKET";
    public const string EVENT_OPEN_PACKET_VIEW = "EVENT_OPEN_PACKET_VIEW";
    #endregion
    #region 变量
    #endregion
    #region 构造函数
    public FuncModel()
    {
    }
    #endregion
    #region 方法

    public int Id
    {
        get { return (int)EnumModel.Id.func; }
    }

    public void OpenView()
    {
        DispatchEvent(new CustomEvent("eventOpenView"));
    }

    /// <summary>
    /// 打开背包
    /// </summary>
    public void OpenPacketView()
    {
        DispatchEvent(new CustomEvent(EVENT_OPEN_PACKET_VIEW));
    }
    #endregion
}
