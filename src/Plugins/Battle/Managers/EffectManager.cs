/*
 * Keeps one EffectController per member, built from the member's entry in the MemberManager and
 * configured with the shared Manager. ConfigManager needs to run before members are added, since
 * Add passes the stored Manager to each new controller.
 */
using Interface.Base;
namespace Battle
{
    public class EffectManager: RadioMap<MemberInfo, EffectController>
    {
        private Manager _manager;
        private MemberManager _memberManager;

        public EffectManager(MemberManager memberManager)
        {
            _memberManager = memberManager;
        }

        public void ConfigManager(Manager manager)
        {
            _manager = manager;
        }

        public override void Add(MemberInfo memberInfo)
        {
            if (!Contains(memberInfo))
            {
                EffectController controller = new EffectController(memberInfo, _memberManager.GetValue(memberInfo));
                controller.Config(_manager);
                base.Add(memberInfo, controller);
            }
        }
    }
}
