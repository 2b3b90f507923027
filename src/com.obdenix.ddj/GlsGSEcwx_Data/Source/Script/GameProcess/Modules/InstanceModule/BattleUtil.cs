/*
 * Holds the Layer enum, whose one value Effect_UI is 12.
 */
namespace InstanceModule.Helper
{
    public class BattleUtil
    {
        public enum Layer
        {
            Effect_UI = 12,
        }
    }
}
