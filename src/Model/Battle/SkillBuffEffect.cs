/*
 * Effect that applies the buff template named in an add_buff entry, with its percent already
 * divided by 10000.
 */
namespace Battle
{
    public class SkillBuffEffect : SkillEffect
    {
        public BuffTemplate buffTemplate;
        public float buffPercent;

        public override int type
        {
            get
            {
                return SkillEffectType.BUFF;
            }
        }
    }
}
