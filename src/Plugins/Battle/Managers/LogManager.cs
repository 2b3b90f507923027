/*
 * Writes battle logs to the NGUI debug output. Membership changes are logged at once with the
 * member's name, and Update prints every log entry appended to the battle model since the last
 * call. ConfigModel must run before Update.
 */
using System.Collections.Generic;

namespace Battle
{
    public class LogManager
    {
        private BattleModel _battleModel;
        /// <summary>
        /// Index of the next unprinted log. It only grows, so each entry prints once: with 5 logs
        /// and index 3, Update prints entries 3 and 4 and leaves the index at 5.
        /// </summary>
        private int _printIndex;

        public LogManager()
        {
            _printIndex = 0;
        }

        public void ConfigModel(BattleModel battleModel)
        {
            _battleModel = battleModel;
        }

        public void Add(MemberInfo info)
        {
            NGUIDebug.Log(info.name + "加入了战斗");
        }

        public void Del(MemberInfo info)
        {
            NGUIDebug.Log(info.name + "离开了战斗");
        }

        public void Update(int count, float deltaTime)
        {
            List<LogInfo> logs = _battleModel.battleInfo.logs;
            while (_printIndex < logs.Count)
            {
                NGUIDebug.Log(logs[_printIndex]);
                _printIndex++;
            }
        }
    }
}
