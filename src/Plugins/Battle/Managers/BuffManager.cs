/*
 * Keeps one BuffController per member, built with that member's ActionController, so the member
 * has to be in the ActionManager before Add.
 */
namespace Battle
{
    public class BuffManager: RadioMap<MemberInfo, BuffController>
    {
        private ActionManager _actionManager;

        public BuffManager(ActionManager actionManager)
        {
            _actionManager = actionManager;
        }

        public override void Add(MemberInfo memberInfo)
        {
            if (!Contains(memberInfo))
            {
                base.Add(memberInfo, new BuffController(memberInfo, _actionManager.GetValue(memberInfo)));
            }
        }
    }
}
