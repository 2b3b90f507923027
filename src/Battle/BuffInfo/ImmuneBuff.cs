/*
 * Grants immunity while attached by raising IMMUNE_HAS_BODY, IMMUNE_BE_SKILL or both, chosen by
 * the first number in effectRaw, and lowers the same counters when it ends.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Battle{
		public class ImmuneBuff:BuffBase{
				protected int immuneRaw;
			  public ImmuneBuff (MemberInfo memberInfo,ActionController actionController,SkillBuffInfo buffInfo):base(memberInfo,actionController,buffInfo)
			  {
			  }
			  
			  protected override void InitBuffDetail ()
					{
							base.InitBuffDetail ();
							List<System.Object> list=TemplateUtil.ParseFiledToObject(effectRaw,2);
							list=list[0] as List<System.Object>;
							immuneRaw=int.Parse(list[0].ToString());//0:技免，霸体，1:霸体，2:技免
					}
					
				protected override void HandleAttach ()
				{
						base.HandleAttach ();
						// 0 raises both counters, 1 only IMMUNE_HAS_BODY and 2 only
						// IMMUNE_BE_SKILL; any other value changes nothing. Counting lets
						// overlapping immune buffs stack, with the property staying raised until
						// the last one ends.
						switch(immuneRaw){
								case 0:
										memberInfo[BattleMemberPropertyType.IMMUNE_HAS_BODY]++;
										memberInfo[BattleMemberPropertyType.IMMUNE_BE_SKILL]++;
										break;
								case 1:
								 		memberInfo[BattleMemberPropertyType.IMMUNE_HAS_BODY]++;
								 		break;
								case 2:
										memberInfo[BattleMemberPropertyType.IMMUNE_BE_SKILL]++;
										break;
						}
				}
				
				protected override void HandleOver ()
				{
						base.HandleOver ();
						switch(immuneRaw){
								case 0:
										memberInfo[BattleMemberPropertyType.IMMUNE_HAS_BODY]--;
										memberInfo[BattleMemberPropertyType.IMMUNE_BE_SKILL]--;
										break;
								case 1:
								 		memberInfo[BattleMemberPropertyType.IMMUNE_HAS_BODY]--;
						 				break;
								 case 2:
										memberInfo[BattleMemberPropertyType.IMMUNE_BE_SKILL]--;
										break;
						}
				}
				
		}

}
