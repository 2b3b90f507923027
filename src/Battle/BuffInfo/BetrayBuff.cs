/*
 * On attach, the buff cancels the member's walk, move, attack and burst actions through a kill
 * package and raises the BETRAY counter; HandleOver lowers the counter again.
 */
using UnityEngine;

namespace Battle
{
		public class BetrayBuff:BuffBase
		{
				public BetrayBuff (MemberInfo memberInfo,ActionController actionController,SkillBuffInfo buffInfo):base(memberInfo,actionController,buffInfo)
				{
				}
				
				/// <summary>
				/// All four kill flags are set here, unlike Dizzy, which picks them from its
				/// states.
				/// </summary>
				protected virtual void PlayBuffKill(){
						KillActionPackage pkg=new KillActionPackage(memberInfo);
						pkg.killWalk=true;
						pkg.killMove=true;
						pkg.killAtsk=true;
						pkg.killBurst=true;
						actionController.AddAction(pkg);
				}
				
				protected override void HandleAttach ()
				{
						base.HandleAttach ();
						PlayBuffKill();
						memberInfo[BattleMemberPropertyType.BETRAY]++;
				}
				
				protected override void HandleOver ()
				{
						base.HandleOver ();
						memberInfo[BattleMemberPropertyType.BETRAY]--;
				}
		}
}
