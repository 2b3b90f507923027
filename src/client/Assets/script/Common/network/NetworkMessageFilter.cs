/*
 * isFilter searches the shared static list linearly; the list starts empty, so nothing is filtered
 * until codes are added.
 */
using System.Collections.Generic;

namespace Utils
{
    /// <summary>
    /// 不打日志的协议号
    /// </summary>
    public class NetworkMessageFilter
    {
        public static List<int> filterCmds = new List<int>();

        public static bool isFilter(int cmd)
        {
            return filterCmds.Contains(cmd);
        }
    }
}
