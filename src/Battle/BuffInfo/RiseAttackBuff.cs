/*
 * While attached, the buff's RiseAttackInfo sits in the member's attribute.riseAttackInfos list;
 * HandleOver removes that same instance.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Battle
{
		public class RiseAttackBuff:BuffBase
		{
				RiseAttackInfo _info;
				
				public RiseAttackBuff (MemberInfo memberInfo,ActionController actionController,SkillBuffInfo buffInfo):base(memberInfo,actionController,buffInfo)
				{
				}
				
				protected override void InitBuffDetail ()
				{
						base.InitBuffDetail ();
						List<System.Object> list=TemplateUtil.ParseFiledToObject(effectRaw,2);
						_info=new RiseAttackInfo();
						_info.hitType=int.Parse(list[0].ToString());
						_info.percent=float.Parse((list[1] as List<System.Object>)[0].ToString());
						// Unlike the other buffs here, the inner list gives percent first and
						// number second, and the percent is stored as read, without dividing by
						// 10000.
						_info.numbers=float.Parse((list[1] as List<System.Object>)[1].ToString());
				}
				
				protected override void HandleAttach ()
				{
						base.HandleAttach ();
						memberInfo.attribute.riseAttackInfos.Add(_info);
				}
				
				protected override void HandleOver ()
				{
						base.HandleOver ();
						memberInfo.attribute.riseAttackInfos.Remove(_info);
				}
		}
}
