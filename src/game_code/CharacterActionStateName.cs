/*
 * Animator state paths on the CommonState layer for character actions.
 */
namespace Battle
{
    public class CharacterActionStateName
    {
        public const string LAYER_NAME = "CommonState";

        /// <summary>
        /// Each name is the layer, a dot and the state, so IDLE is "CommonState.idle"; AT_SK is a
        /// prefix that CharacterActionType appends a number to.
        /// </summary>
        public const string IDLE = LAYER_NAME + ".idle";

        public const string WALK = LAYER_NAME + ".walk";

        public const string WIN = LAYER_NAME + ".win";

        public const string DEAD = LAYER_NAME + ".dead";

        public const string BE_HIT = LAYER_NAME + ".beHit";

        public const string REVIVE = LAYER_NAME + ".revive";

        public const string AT_SK = LAYER_NAME + ".atsk";
    }
}
