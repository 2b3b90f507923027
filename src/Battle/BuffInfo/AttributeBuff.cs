/*
 * Adds attribute layers built from effectRaw to the member and removes them all when the buff
 * ends.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Battle{
		public class AttributeBuff:BuffBase
		{
			/// <summary>
			/// Ids returned by AddAttribute for every layer added, so HandleOver can remove exactly
			/// those.
			/// </summary>
			private List<int> attached;
				public AttributeBuff (MemberInfo memberInfo,ActionController actionController,SkillBuffInfo buffInfo):base(memberInfo,actionController,buffInfo)
				{
					attached=new List<int>();
				}
				
				protected override void HandleAttach ()
				{
						base.HandleAttach ();
						
						// A FIXED buff adds one layer on attach; its single interval tick does
						// nothing here.
						if(buffInfo.buffTemplate.buff_time==BuffEffectTimeType.FIXED){
								BattleAttribute p=new BattleAttribute(memberInfo.attribute.category);
								p.AddRawAttribute(effectRaw,false);
								int id=memberInfo.attribute.AddAttribute(p);
								attached.Add(id);
						}
				}
				
				protected override void HandleInterval ()
				{
						base.HandleInterval ();
						// A GAP buff adds a new layer on each interval, so with three executions
						// up to three layers stack until the buff ends.
						if(buffInfo.buffTemplate.buff_time==BuffEffectTimeType.GAP){
								BattleAttribute p=new BattleAttribute(memberInfo.attribute.category);
								p.AddRawAttribute(effectRaw,true);
								int id=memberInfo.attribute.AddAttribute(p);
								attached.Add(id);
						}
				}
				
				protected override void HandleOver ()
				{
						base.HandleOver ();
						//计算加过多少属性列
						foreach(int p in attached){
							memberInfo.attribute.RemoveAttribute(p);
						}
						attached.Clear();
				}
		}
		
}
