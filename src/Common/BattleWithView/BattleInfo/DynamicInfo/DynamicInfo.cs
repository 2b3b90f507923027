/*
 * Default depend source: every lookup returns null and injection does nothing, so subclasses
 * override only what they supply.
 */
namespace Battle
{
    public class DynamicInfo
    {
        public DynamicInfo() { }


        public virtual object FindDepend(ActionDependInfo info) { return null; }
        public virtual object FindRealTimeDepend(ActionDependInfo info, object param = null) { return null; }
        public virtual void InjectDepend(ActionDependInfo info, object depend) { }
    }
}
