namespace Battle
{
	public class SkillFuryEffect : SkillEffect
	{
		public float furyNumbers;

		public override int type
		{
			get
			{
				return Constant.SKILL_EFFECT_FURY;
			}
		}
	}
}
