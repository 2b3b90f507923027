/*
 * String keys naming buff effect kinds, plus an array that groups five of them.
 */
namespace Battle
{
    public class BuffEffectType
    {
        public const string DIZZY = "dizzy";

        public const string DAMAGE = "damage";

        public const string HEAL = "heal";

        /// <summary>
        /// The FURY constant's value is "change_fury", not "fury".
        /// </summary>
        public const string FURY = "change_fury";

        public const string TRANSFORMATE = "transformate";

        public const string CHANGEATTRIBUTE = "change_attribute";

        public const string IMMUNE = "immune";

        public const string UNDEAD = "undead";

        public const string INCREASE_DAMEGE = "increase_damage";

        public const string REDUCE_DAMEGE = "reduce_damage";

        public const string BETRAY = "betray";

        public const string ABSORB_DAMAGE = "absorb_damage";

        public const string COMBO = "combo";

        public const string VT = "vt";

        public const string EXTRA_DAMAGE = "extra_damage";

        /// <summary>
        /// Lists dizzy, immune, undead, betray and absorb_damage; the other ten keys are left out.
        /// </summary>
        public static readonly string[] INSIST_EFFECT_TYPES = new string[]
        {
            DIZZY,
            IMMUNE,
            UNDEAD,
            BETRAY,
            ABSORB_DAMAGE,
        };
    }
}
