/*
 * Turns the member into another model while attached: it swaps currentModelId, gives the member a
 * StillAIInfo and raises the attack, auto-attack and active-skill disable counters. HandleOver
 * restores originModelId, clears the AI override and lowers the counters.
 */
using System.Collections.Generic;

namespace Battle{
		public class Transformate:BuffBase{
				private int tranformId;
				
				public Transformate(MemberInfo memberInfo,ActionController actionController,SkillBuffInfo buffInfo):base(memberInfo,actionController,buffInfo){
				}
				
				protected override void InitBuffDetail ()
						{
								base.InitBuffDetail ();
								// Reads the raw buff_effect_value rather than effectRaw, and takes
								// the first number of the first inner list as the model id.
								List<System.Object> list=TemplateUtil.ParseFiledToObject(buffInfo.buffTemplate.buff_effect_value,2);
								tranformId=int.Parse((list[0] as List<System.Object>)[0].ToString());
						}
				
				protected override void HandleAttach ()
						{
								base.HandleAttach ();
								memberInfo.currentModelId=tranformId;
								memberInfo.currentAIInfo=new StillAIInfo();
				memberInfo[BattleMemberPropertyType.DISABLE_ATTACK]++;
				memberInfo[BattleMemberPropertyType.DISABLE_AUTO_ATTACK]++;
				memberInfo[BattleMemberPropertyType.DISABLE_ACTIVE_SKILL]++;
						}
						
						protected override void HandleOver ()
						{
								base.HandleOver ();
								memberInfo.currentModelId=memberInfo.originModelId;
								memberInfo.currentAIInfo=null;
				memberInfo[BattleMemberPropertyType.DISABLE_ATTACK]--;
				memberInfo[BattleMemberPropertyType.DISABLE_AUTO_ATTACK]--;
				memberInfo[BattleMemberPropertyType.DISABLE_ACTIVE_SKILL]--;
						}
		}
}
