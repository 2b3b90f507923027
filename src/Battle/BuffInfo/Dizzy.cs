/*
 * Disables parts of the member's behaviour from a list of flags in effectRaw, where 0 disables and
 * 1 allows. On attach, the buff kills the matching running actions and raises the DISABLE_*
 * counters by 1 - flag. HandleOver subtracts the same amounts, so the counters return to their
 * earlier values.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Battle{
		public class Dizzy:BuffBase
		{
				private List<int> states;
				public Dizzy (MemberInfo memberInfo,ActionController actionController,SkillBuffInfo buffInfo):base(memberInfo,actionController,buffInfo)
				{
				}
				
				protected override void InitBuffDetail ()
				{
						base.InitBuffDetail ();
						List<System.Object> list=TemplateUtil.ParseFiledToObject(effectRaw,2);
						
						// Parses the first inner list into ints; PlayBuffKill reads indices 0 to
						// 3, so the list needs at least four entries.
						states=(list[0] as List<System.Object>).ConvertAll<int>(delegate(System.Object value) {
		return int.Parse(value.ToString());
		});
				}
				
				protected virtual void PlayBuffKill(){
						KillActionPackage pkg=new KillActionPackage(memberInfo);
						if(states[0]==0){
								pkg.killWalk=true;
						}
						if(states[1]==0){
								pkg.killMove=true;
						}
						if(states[2]==0){
								pkg.killAtsk=true;
						}
						if(states[3]==0){
								pkg.killBurst=true;
						}
						actionController.AddAction(pkg);
				}
				
				protected override void HandleAttach ()
				{
						base.HandleAttach ();
						PlayBuffKill();
						// Example: states [0,1,0,1,1] adds 1 to DISABLE_MOVE, DISABLE_ATTACK and
						// DISABLE_AUTO_ATTACK and 0 to turning, active skill and command; index 4
						// has no kill flag and only affects DISABLE_COMMAND.
						for(int i=0;i<states.Count;i++){
								switch(i){
										case 0:
												memberInfo[BattleMemberPropertyType.DISABLE_MOVE]+=1-states[i];
												break;
										case 1:
												memberInfo[BattleMemberPropertyType.DISABLE_TURN]+=1-states[i];
												break;
										case 2:
												memberInfo[BattleMemberPropertyType.DISABLE_ATTACK]+=1-states[i];
												memberInfo[BattleMemberPropertyType.DISABLE_AUTO_ATTACK]+=1-states[i];
												break;
										case 3:
												memberInfo[BattleMemberPropertyType.DISABLE_ACTIVE_SKILL]+=1-states[i];
												break;
										case 4:
							 	 	 	 	memberInfo[BattleMemberPropertyType.DISABLE_COMMAND]+=1-states[i];
												break;
								}
						}
				}
				
				protected override void HandleOver ()
				{
						base.HandleOver ();
						for(int i=0;i<states.Count;i++){
								switch(i){
										case 0:
												memberInfo[BattleMemberPropertyType.DISABLE_MOVE]-=1-states[i];
												break;
										case 1:
												memberInfo[BattleMemberPropertyType.DISABLE_TURN]-=1-states[i];
												break;
										case 2:
												memberInfo[BattleMemberPropertyType.DISABLE_ATTACK]-=1-states[i];
												memberInfo[BattleMemberPropertyType.DISABLE_AUTO_ATTACK]-=1-states[i];
												break;
										case 3:
												memberInfo[BattleMemberPropertyType.DISABLE_ACTIVE_SKILL]-=1-states[i];
												break;
										case 4:
							 	 	 	 memberInfo[BattleMemberPropertyType.DISABLE_COMMAND]-=1-states[i];
												break;
								}
						}
				}
		}

}
