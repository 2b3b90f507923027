/*
 * String keys for fixed-time and gap-time buff effect timing.
 */
namespace Battle
{
    public class BuffEffectTimeType
    {
        public const string FIXED = "fixed_time";

        public const string GAP = "gap_time";
    }
}
