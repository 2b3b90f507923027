/*
 * While attached, the buff raises the member's ABSORB_DAMAGE_ENABLE counter by one and lowers it
 * when it ends, so overlapping buffs keep it above zero until the last one is over.
 */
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
			memberInfo[BattleMemberPropertyType.ABSORB_DAMAGE_ENABLE]++;
		}
		
		protected override void HandleOver ()
		{
			base.HandleOver ();
			memberInfo[BattleMemberPropertyType.ABSORB_DAMAGE_ENABLE]--;
		}
	}
}
