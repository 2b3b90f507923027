/*
 * Integer codes for comparison modes, with a helper that inverts one of them.
 */
namespace Battle
{
    public class AIConditionMode
    {
        public const int NONE = 0;

        public const int Greater = 1;

        public const int Less = 2;

        public const int Equal = 3;

        public const int NotEqual = 4;

        /// <summary>
        /// Swaps Equal with NotEqual and Greater with Less, so Not(1) gives 2; NONE or any unknown
        /// code falls through to 0.
        /// </summary>
        public static int Not(int mode)
        {
            int result = 0;
            switch (mode)
            {
                case Equal:
                    result = NotEqual;
                    break;

                case NotEqual:
                    result = Equal;
                    break;

                case Greater:
                    result = Less;
                    break;

                case Less:
                    result = Greater;
                    break;
            }
            return result;
        }
    }
}
