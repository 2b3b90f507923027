/*
 * Forwards roster changes to the BattleModel as UPDATE_MEMBER_INFO events instead of storing
 * views, and records in the static isInBattle flag whether a battle is playing outside the editor.
 */
using Interface.Base;
namespace Battle
{
	public class UIManager : RadioMap<MemberInfo, BattleView>
	{
		private Manager manager;
		private BattleModel model;

		public static bool isInBattle = false;

		public UIManager()
		{
		}

		public void ConfigManager( Manager manager ) { this.manager = manager; }

		internal void ConfigModel( BattleModel _battleModel )
		{
			model = _battleModel;
		}

		public override void Play()
		{
			base.Play();

			if ( playing && Env.type != Env.EDITOR )
			{
				AddBattleView();
			}
		}

		/// <summary>
		/// ConfigModel must have been called first, since Add and Del dispatch on model.
		/// </summary>
		public override void Add( MemberInfo memberInfo )
		{
			model.DispatchEvent( new CustomEvent( BattleModel.UPDATE_MEMBER_INFO, memberInfo ) );
		}

		public override void Del( MemberInfo memberInfo )
		{
			model.DispatchEvent( new CustomEvent( BattleModel.UPDATE_MEMBER_INFO, memberInfo ) );
		}

		private void AddBattleView()
		{
			isInBattle = true;
		}

		public void RemoveBattleView()
		{
			isInBattle = false;
		}
	}
}
