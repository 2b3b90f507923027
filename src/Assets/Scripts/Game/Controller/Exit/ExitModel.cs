/*
 * Stateless model registered under the exit ID, with event support inherited from EventDispatcher.
 */
using Interface.Base;

/// <summary>
/// 退出游戏模块
/// </summary>
public class ExitModel : EventDispatcher, IModel
{
    public int Id
    {
        get { return (int)EnumModel.Id.exit; }
    }
}
