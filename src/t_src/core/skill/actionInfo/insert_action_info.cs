/*
 * Runtime be-hit trigger that builds a BeHitActionPackage for its target on first request and
 * returns the same package afterwards.
 */
using System.Collections.Generic;

namespace Battle
{
	public class InsertBeHitActionInfo : InsertActionInfo
	{
		public InsertBeHitActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}

		/// <summary>
		/// Fetches the target's hit infos and effect infos through _dynamicInfo, and a null hit
		/// list throws. Each hit runs CaculatePre, even after weak is settled, because ForEach
		/// visits every hit. weak stays true unless some damage hit's negated hitValue exceeds 10%
		/// of maxHp. Example: with maxHp 1000, a hitValue of -150 gives 150 &gt; 100 and clears
		/// weak, while -80 keeps it.
		/// </summary>
		public override ActionPackage GetInsertAction()
		{
			if (_actionPackage == null)
			{
				List<SkillHitInfo> hitInfos = _dynamicInfo.FindRealTimeDepend(new ActionDependInfo(8), target) as List<SkillHitInfo>;
				bool weak = true;
				hitInfos.ForEach(delegate(SkillHitInfo hitInfo)
				{
					hitInfo.CaculatePre();
					if (weak && hitInfo.skillEffectType == SkillEffectType.DAMAGE && - hitInfo.hitValue > hitInfo.target.attribute.maxHp * 0.1f)
					{
						weak = false;
					}
				});
				List<IEffectInfo> effectInfos = _dynamicInfo.FindRealTimeDepend(new ActionDependInfo(32), target) as List<IEffectInfo>;
				BeHitActionInfo beHitActionInfo = new BeHitActionInfo();
				beHitActionInfo.hitInfos = hitInfos.ConvertAll<IHitInfo>((SkillHitInfo each) => each);
				beHitActionInfo.effectInfos = effectInfos;
				beHitActionInfo.weak = weak;
				_actionPackage = new BeHitActionPackage(target, beHitActionInfo);
				_actionPackage.weak = beHitActionInfo.weak;
			}
			return _actionPackage;
		}

		public override int type
		{
			get
			{
				return ActionType.TRIGGER;
			}
		}

		public override int detailType
		{
			get
			{
				return TriggerActionType.BEHIT;
			}
		}
	}
}
