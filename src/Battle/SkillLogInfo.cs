/*
 * Base for skill log entries: holds the caster and skill, and Trigger stamps the entry with a time
 * and appends it to the caster's shared battle log.
 */
namespace Battle
{
	public class SkillLogInfo : LogInfo
	{
		private MemberInfo _caster;
		private ISkillInfo _skillInfo;

		public SkillLogInfo(MemberInfo caster, ISkillInfo skillInfo)
		{
			_caster = caster;
			_skillInfo = skillInfo;
		}

		public MemberInfo caster
		{
			get { return _caster; }
		}

		public ISkillInfo skillInfo
		{
			get { return _skillInfo; }
		}

		public override void Trigger()
		{
			BattleInfo battleInfo = _caster.sharedBattleInfo;
			// 90 minus the remaining battle time, so 30 remaining gives 60.
			timeStamp = 90f - battleInfo.battleRestTime;
			battleInfo.AddLog(this);
		}
	}
}
