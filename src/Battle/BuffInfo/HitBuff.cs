/*
 * Applies damage, healing or fury to the member on each interval tick, from a flat number and a
 * percentage read from effectRaw.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Battle
{
	public class HitBuff:BuffBase
		{
				
				//参数
				//初始化
				float effectNumbers;//属性值
				float effectPercent;//百分比
				
				public HitBuff (MemberInfo memberInfo,ActionController actionController,SkillBuffInfo buffInfo):base(memberInfo,actionController,buffInfo)
				{
				}
				
				protected override void InitBuffDetail ()
				{
						base.InitBuffDetail ();
						List<System.Object> list=TemplateUtil.ParseFiledToObject(effectRaw,2);
						list=list[0] as List<System.Object>;
						effectNumbers=float.Parse(list[0].ToString());
						// The percentage is in ten-thousandths: 500 becomes 0.05.
						effectPercent= float.Parse(list[1].ToString()) / 10000f;
				}
				
				protected override void HandleInterval ()
				{
						base.HandleInterval ();
						IEffectInfo effect=null;
						// Damage is the flat value plus a share of the member's own maxHp. Healing
						// uses the caster's magical_attack and heal bonus; for example,
						// magical_attack 1000, percent 0.2, flat 100 and heal 50 give (200 + 100)
						// * 1.5 = 450. Fury is the flat value plus a share of maxFury. All values
						// are truncated to long.
						switch(buffInfo.buffTemplate.buff_effect_type){
								case BuffEffectType.DAMAGE:
										effect=new BuffHitInfo(buffInfo){
												skillEffectRawType=SkillEffectType.DAMAGE,
												hitType=2,
												hitRawValue=(long)(effectNumbers+effectPercent*memberInfo.attribute.maxHp)
										};
										break;
								case BuffEffectType.HEAL:
										effect=new BuffHitInfo(buffInfo){
												skillEffectRawType=SkillEffectType.HEAL,
												hitType=0,
												hitRawValue=(long)((buffInfo.caster.attribute.magical_attack*effectPercent+effectNumbers)*(1f+buffInfo.caster.attribute.heal/100f))
										};
										break;
								case BuffEffectType.FURY:
										effect=new BuffFuryInfo(buffInfo){
												hitValue=(long)(effectNumbers+effectPercent*memberInfo.attribute.maxFury)
										};
										break;
						}
						if(effect!=null){
								effect.CaculateAll();
								memberInfo.HandleEffectInfo(effect,false);
						}
				}
				
		}

}
