/*
 * Holds one battle member's active buffs and raises a MemberBuffEvent named "add_buff" or
 * "del_buff" whenever one is stored or removed. Add admits a buff only if it has a template, its
 * target is alive, it is not already held, the mutex rules allow it and its id's stack limit is
 * not reached. It then calculates the buff and stores it only if it hit and was not immune. Del
 * and Clear share one removal path, so each removal raises an event, and the query methods filter
 * the current list.
 */
using Interface.Base;
using System.Collections.Generic;
using System;

namespace Battle
{
    public class MemberBuffInfo : EventDispatcher
    {
        private List<SkillBuffInfo> _buffList;

        public MemberBuffInfo()
        {
            _buffList = new List<SkillBuffInfo>();
        }

        /// <summary>
        /// Returns true when the buff may be added. Negative buffs always pass. For a non-negative
        /// buff, the key is "newType_oldType", read from TemplateProxy.buffMutexRules against each
        /// held non-negative buff. First every held buff whose key maps to "replace" is removed,
        /// then the new buff is rejected if any remaining key maps to "stay".
        /// </summary>
        private bool HandleBuffMutex(SkillBuffInfo buffInfo)
        {
            bool result = false;
            if (!buffInfo.negative)
            {
                // Runs backwards because Del removes entries from _buffList inside the loop.
                for (int i = _buffList.Count - 1; i >= 0; i--)
                {
                    if (!_buffList[i].negative)
                    {
                        // 互斥效果
                        string key = buffInfo.buffTemplate.buff_type + "_" + _buffList[i].buffTemplate.buff_type;
                        if (TemplateProxy.buffMutexRules.ContainsKey(key) && TemplateProxy.buffMutexRules[key] == "replace")
                        {
                            Del(_buffList[i]);
                        }
                    }
                }

                foreach (SkillBuffInfo info in _buffList)
                {
                    if (!info.negative)
                    {
                        // 互斥效果
                        string key = buffInfo.buffTemplate.buff_type + "_" + info.buffTemplate.buff_type;
                        if (TemplateProxy.buffMutexRules.ContainsKey(key) && TemplateProxy.buffMutexRules[key] == "stay")
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
            return !result;
        }

        private bool HandleOverlap(SkillBuffInfo buffInfo)
        {
            bool result = true;
            // A missing overlap template or a buff_limit of zero or less means no limit. With a
            // limit of 3 and three held buffs of that id, at any level, the fourth is refused.
            BuffOverlap overlapInfo = TemplateProxy.GetTemplate<BuffOverlap>(buffInfo.buffTemplate.buff_id.ToString());
            if (overlapInfo != null)
            {
                if (overlapInfo.buff_limit > 0)
                {
                    if (overlapInfo.buff_limit <= GetBuffsById(buffInfo.buffTemplate.buff_id).Count)
                    {
                        result = false;
                    }
                }
            }

            return result;
        }

        public void Add(SkillBuffInfo buffInfo)
        {
            if (buffInfo.buffTemplate != null && buffInfo.target.lifeState == LifeState.LIVE && !Contains(buffInfo) && HandleBuffMutex(buffInfo) && HandleOverlap(buffInfo))
            {
                // The hit and immunity check runs after CaculateAll, so a buff that misses is
                // still calculated but is neither stored nor announced.
                buffInfo.CaculateAll();
                if (!buffInfo.isImmune && buffInfo.isHit)
                {
                    _buffList.Add(buffInfo);
                    DispatchEvent(new MemberBuffEvent("add_buff", buffInfo));
                }
            }
        }

        public void Del(SkillBuffInfo buffInfo)
        {
            if (Contains(buffInfo))
            {
                _buffList.Remove(buffInfo);
                DispatchEvent(new MemberBuffEvent("del_buff", buffInfo));
            }
        }

        public bool Contains(SkillBuffInfo buffInfo)
        {
            return _buffList.IndexOf(buffInfo) != -1;
        }

        public void Clear()
        {
            // Walks backwards because each Del removes an entry and raises its own "del_buff"
            // event.
            for (int i = _buffList.Count - 1; i >= 0; i--)
            {
                Del(_buffList[i]);
            }
        }

        public List<SkillBuffInfo> GetBuffsById(int buffId, int buffLv = 0)
        {
            return _buffList.FindAll((SkillBuffInfo buffInfo) =>
            {
                // A buffLv of 0 matches every level.
                return buffInfo.buffTemplate.buff_id == buffId && (buffLv == 0 || buffInfo.buffTemplate.buff_level == buffLv);
            });
        }

        public List<SkillBuffInfo> GetBuffsByType(string buffType)
        {
            return _buffList.FindAll((SkillBuffInfo buffInfo) =>
            {
                return buffInfo.buffTemplate.buff_type == buffType;
            });
        }

        public List<SkillBuffInfo> GetBuffsByEffectType(string buffEffectType)
        {
            return _buffList.FindAll((SkillBuffInfo buffInfo) =>
            {
                return buffInfo.buffTemplate.buff_effect_type == buffEffectType;
            });
        }

        public List<SkillBuffInfo> GetAllBuffs()
        {
            // Returns the internal list itself, so changes made through it raise no events.
            return _buffList;
        }

    }
}
