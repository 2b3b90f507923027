/*
 * String keys for buff mutex rules: replace or stay.
 */
namespace Battle
{
    public class BuffMutexRuleType
    {
        public const string REPLACE = "replace";//替换

        public const string STAY = "stay";//保持
    }
}
