/*
 * Values of a drains entry, with percent divided by 10000 and numbers kept as written.
 */
namespace Battle
{
    /// <summary>
    /// 技能吸血效果
    /// </summary>
    public class SkillDrainsEffect : SkillEffect
    {
        public float percent;
        public float numbers;

        public override int type
        {
            get
            {
                return SkillEffectType.DRAINS;
            }
        }
    }
}
