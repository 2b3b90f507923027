/*
 * Integer codes for sort order: none, ascending, descending or random.
 */
namespace Battle
{
    public class SortOrderType
    {
        public const int NONE = 0;

        public const int ASCENDING = 1;

        public const int DESCENDING = 2;

        public const int RANDOM = 3;
    }
}
