/*
 * While attached, the buff raises the member's UNDEAD counter by one and lowers it when it ends,
 * so overlapping buffs keep it raised until the last one ends.
 */
namespace Battle
{
	public class UndeadBuff:BuffBase
	{
		public UndeadBuff (MemberInfo memberInfo,ActionController actionController,SkillBuffInfo buffInfo):base(memberInfo,actionController,buffInfo)
		{
		}
		
		protected override void HandleAttach ()
		{
			base.HandleAttach ();
			memberInfo[BattleMemberPropertyType.UNDEAD]++;
		}
		
		protected override void HandleOver ()
		{
			base.HandleOver ();
			memberInfo[BattleMemberPropertyType.UNDEAD]--;
		}
	}
}
