/*
 * Registers a combo on the member's attribute when attached and uses the combo's time as the tick
 * interval. On end, it removes the combo only if the stored one still carries this buff's
 * timeStamp, so an entry renewed by a later AddCombo is kept.
 */
using UnityEngine;

namespace Battle{
	public class ComboBuff:BuffBase
	{
		
		float timeStamp;
		
		public ComboBuff (MemberInfo memberInfo,ActionController actionController,SkillBuffInfo buffInfo):base(memberInfo,actionController,buffInfo)
		{
		}
			
		protected override void HandleAttach ()
		{
			base.HandleAttach ();
			ComboInfo comboInfo=memberInfo.attribute.AddCombo(buffInfo.buffTemplate);
			gapTime=comboInfo.time;
			timeStamp=comboInfo.timeStamp;
		}
		
		protected override void HandleOver ()
		{
			base.HandleOver ();
			ComboInfo comboInfo=memberInfo.attribute.GetCombo(buffInfo.buffTemplate);
			if(comboInfo!=null && comboInfo.timeStamp==timeStamp){
				memberInfo.attribute.DelCombo(buffInfo.buffTemplate);
			}
		}
	}
}
