/*
 * Holds the unparsed attribute text of a change_attribute entry and reports type CHANGE_ATTRIBUTE.
 */
namespace Battle
{
    /// <summary>
    /// 技能改变属性效果信息
    /// </summary>
	public class SkillChangeAttributeEffect : SkillEffect
	{
		public string attributeRaw;

		public override int type
		{
			get
			{
                return SkillEffectType.CHANGE_ATTRIBUTE;
			}
		}
	}
}
