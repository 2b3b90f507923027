/*
 * Pairs each MemberInfo with one NegativeController, built from the member's entry in the
 * ActionManager and the shared MemberManager; a repeated Add for the same info is ignored.
 */
namespace Battle
{
	public class NegativeManager : RadioMap<MemberInfo, NegativeController>
	{
		private MemberManager _memberManager;

		private ActionManager _actionManager;

		public NegativeManager( MemberManager memberManager, ActionManager actionManager )
		{
			_memberManager = memberManager;

			_actionManager = actionManager;
		}

		public override void Add( MemberInfo memberInfo )
		{
			if ( Contains( memberInfo ) == false )
			{
				NegativeController negativeCtrl = new NegativeController( memberInfo, _actionManager.GetValue( memberInfo ), _memberManager );

				Add( memberInfo, negativeCtrl );
			}
		}
	}
}
