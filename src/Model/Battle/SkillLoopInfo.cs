/*
 * Drives a repeating skill rotation parsed from brace groups, each giving a repeat count, an
 * interval and skill ids. Current reports the id at the cursor. Next advances the cursor and
 * returns the group's interval when a pass through its ids ends, and 0 otherwise. Groups are used
 * in order, and Next decrements their repeat counts in place, so a parsed instance is used up as
 * it runs.
 */
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;

namespace Battle
{
    public class SkillLoopInfo
    {
        private List<SkillLoop> loops;
        private int mLoopIndex;
        private int mIndex;

        public sealed class SkillLoop
        {
            public int loopTimes;
            public float interval;
            public List<int> loopTypes;
            public SkillLoop(string info, int[] activeSkills)
            {
                // Example: "{2,1.5,101,102}" gives loopTimes 2, interval 1.5 and ids 101 and 102,
                // each kept only if it is present in activeSkills.
                string[] s = info.Substring(1, info.Length - 2).Split(',');
                loopTimes = int.Parse(s[0]);
                interval = float.Parse(s[1]);
                loopTypes = new List<int>();
                for (int i = 2; i < s.Length; ++i)
                {
                    int skill = int.Parse(s[i]);
                    if (Array.IndexOf(activeSkills, skill) != -1)
                    {
                        loopTypes.Add(skill);
                    }
                    else
                    {
                        //比如配了3个技能，但只学了一个
                        loopTypes.Add(0);
                    }
                }
            }
        }
        private static Regex regExp = new Regex(@"\{([^\}]*)\}");
        public void Parse(string info, int[] activeSkills)
        {
            MatchCollection results = regExp.Matches(info);
            loops = new List<SkillLoop>();
            foreach (Match r in results)
            {
                SkillLoop loop = new SkillLoop(r.Value, activeSkills);
                //SkillLoop中定义为0表示未学习
                if (loop.loopTypes.Count > 0)
                {
                    loops.Add(loop);
                }
            }
        }

        public float Next()
        {
            float next = 0;
            if (loops != null && mLoopIndex < loops.Count)
            {
                mIndex++;
                SkillLoop loop = loops[mLoopIndex];
                // Trace with two ids and loopTimes 2: Next returns 0, then 1.5 as the pass wraps
                // (loopTimes 1), then 0, then 1.5 with loopTimes 0, which moves on to the next
                // group. A loopTimes of -1 is never decremented and never ends, so that group
                // repeats forever.
                if (mIndex >= loop.loopTypes.Count)
                {
                    mIndex = 0;
                    if (loop.loopTimes > 0)
                    {
                        loop.loopTimes--;
                    }
                    next = loop.interval;
                }
                if (loop.loopTimes < -1 || loop.loopTimes == 0)
                {
                    mLoopIndex++;
                    mIndex = 0;
                }
            }
            return next;
        }

        public int Current()
        {
            if (loops != null && mLoopIndex < loops.Count && mIndex < loops[mLoopIndex].loopTypes.Count)
            {
                return loops[mLoopIndex].loopTypes[mIndex];
            }
            // -1 means no group remains or Parse has not run.
            return -1;
        }
    }
}
