/*
 * Adds an IncreaseDamageInfo, read from effectRaw, to the member's attribute while attached and
 * removes it on end. Besides the normal timing, the buff ends early once that info's damagePool is
 * zero or below.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Battle
{
	public class IncreaseDamageBuff:BuffBase
	{
		IncreaseDamageInfo _info;
		
		public IncreaseDamageBuff (MemberInfo memberInfo,ActionController actionController,SkillBuffInfo buffInfo):base(memberInfo,actionController,buffInfo)
		{
		}
		
		protected override void InitBuffDetail ()
		{
			base.InitBuffDetail ();
			List<System.Object> list=TemplateUtil.ParseFiledToObject(effectRaw,2);
			_info=new IncreaseDamageInfo();
			_info.total=float.Parse(list[0].ToString());
			_info.numbers=float.Parse((list[1] as List<System.Object>)[0].ToString());
			// effectRaw holds total, then an inner list of flat number and percent; the percent is
			// in ten-thousandths, so 2500 becomes 0.25.
			_info.percent=float.Parse((list[1] as List<System.Object>)[1].ToString())/10000f;
		}
		
		protected override void HandleAttach ()
		{
			base.HandleAttach ();
			memberInfo.attribute.AddDamageInfo(_info);
		}
		
		protected override void HandleOver ()
		{
			base.HandleOver ();
			memberInfo.attribute.DelDamageInfo(_info);
		}
		
		public override void Update (int count, float deltaTime)
		{
			base.Update (count, deltaTime);
			if(playing && _info.damagePool<=0){
				Stop();
			}
		}
		
	}
}
