/*
 * Extends skill info with pre-roll time, cast area, targeting info, a raw string and play speed,
 * and returns the battle resources to load.
 */
using Battle;
using System.Collections.Generic;
namespace Battle
{
    public interface IActiveSkillInfo : ISkillInfo
    {
        float beforeRollTime { get; set; }
        float castArea { get; set; }
        SkillTargetInfo skillTargetInfo { set; get; }
        List<LoadInfo> GetBattleLoadInfo();
        string raw { set; get; }
        float playSpeed { set; get; }
    }
}
