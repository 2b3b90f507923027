/*
 * Names the animator parameter "state" as a shared constant.
 */
namespace Battle
{
    public class AnimatorParamName
    {
        public const string STATE = "state";
    }
}
