/*
 * Listeners read eventData as the sender chose, for example a bool or an int.
 */
namespace Interface.Base
{
    /// <summary>
    /// 事件：类型、数据、派发者
    /// </summary>
    public interface IEvent
    {
        string type { get; }
        object eventData { get; }
        object target { get; set; }
    }
}
