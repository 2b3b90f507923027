/*
 * Builds one AI controller per battle member, giving each the member's entry from the action
 * manager and the shared member manager, and stores it keyed by that member.
 */
namespace Battle
{
    public class AIManager : RadioMap<MemberInfo, AIController>
    {
        private MemberManager _memberManager;
        private ActionManager _actionManager;

        public AIManager(MemberManager memberManager, ActionManager actionManager)
        {
            _memberManager = memberManager;
            _actionManager = actionManager;
        }

        public override void Add(MemberInfo memberInfo)
        {
            // A member that already has a controller is skipped, so repeated adds keep the first
            // controller.
            if (Contains(memberInfo) == false)
            {
                AIController aiController = new AIController(memberInfo, _actionManager.GetValue(memberInfo));
                aiController.Config(_memberManager);
                Add(memberInfo, aiController);
            }
        }
    }
}
