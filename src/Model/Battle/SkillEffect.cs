/*
 * Base class for parsed skill effects: subclasses override type, and side is the target group the
 * entry was listed under, assigned by SkillInfo after parsing.
 */
namespace Battle
{
    public class SkillEffect
    {
        private int _side;

        public SkillEffect()
        {

        }

        //技能目标类型
        public int side
        {
            get
            {
                return _side;
            }
            set
            {
                _side = value;
            }
        }

        /// <summary>
        ///     效果类型
        /// </summary>
        public virtual int type
        {
            get
            {
                return SkillEffectType.NONE;
            }
        }
    }
}
