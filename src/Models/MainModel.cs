/*
 * Main-screen model that only reports its id and names its open-view event, with no state or
 * actions of its own.
 */
using Interface.Base;

public class MainModel : EventDispatcher, IModel
{
    #region 常量
    public const string EVENT_OPEN_VIEW = "eventOpenView";
    #endregion
    #region 变量
    #endregion
    #region 构造函数
    public MainModel()
    {
    }
    #endregion
    #region 方法

    public int Id
    {
        get { return (int)EnumModel.Id.main; }
    }

    #endregion
}
