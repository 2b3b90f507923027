namespace Battle
{
	public class AbsorbDamageBuff:BuffBase
	{
		public AbsorbDamageBuff (MemberInfo memberInfo,ActionController actionController,SkillBuffInfo buffInfo):base(memberInfo,actionController,buffInfo)
		{
			
		}
		
		protected override void HandleAttach ()
		{
			base.HandleAttach ();
			memberInfo[MemberState.ABSORB_DAMAGE]++;
		}
		
		protected override void HandleOver ()
		{
			base.HandleOver ();
			memberInfo[MemberState.ABSORB_DAMAGE]--;
		}
	}
}
