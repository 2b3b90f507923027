/*
 * Integer codes for what a collision involves: none, member or effect.
 */
namespace Battle
{
    public class CollisionType
    {
        public const int NONE = 0;

        public const int MEMBER = 1;

        public const int EFFECT = 2;
    }
}
