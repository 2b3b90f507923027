/*
 * Keeps one AttackController per member, built around that member's ActionController from the
 * ActionManager and configured with the MemberManager. Because Add reads the ActionManager, a
 * member needs to be added there first.
 */
namespace Battle
{
    public class AttackManager: RadioMap<MemberInfo, AttackController>
    {
        private MemberManager _memberManager;
        private ActionManager _actionManager;

        public AttackManager(MemberManager memberManager, ActionManager actionManager)
        {
            _memberManager = memberManager;
            _actionManager = actionManager;
        }

        public override void Add(MemberInfo memberInfo)
        {
            if (!Contains(memberInfo))
            {
                AttackController attackController = new AttackController(memberInfo, _actionManager.GetValue(memberInfo));
                attackController.Config(_memberManager);
                base.Add(memberInfo, attackController);
            }
        }
    }
}
