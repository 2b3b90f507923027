/*
 * Holds the fury amount from a current_fury entry, unscaled.
 */
namespace Battle
{
	public class SkillFuryEffect : SkillEffect
	{
		public float furyNumbers;

		public override int type
		{
			get
			{
				return SkillEffectType.FURY;
			}
		}
	}
}
