/*
 * Holds no data or behavior beyond a public constructor.
 */
namespace Battle
{
    public class DynamicLogInfo
    {
        public DynamicLogInfo() { }
    }
}
