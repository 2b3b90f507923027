/*
 * Read access to a skill's id, display text, icon, integer type codes and level. It also offers
 * effect lookups by type and side or among self effects, and a refresh from SkillData.
 */
using System.Collections.Generic;

namespace Battle
{
    public interface ISkillInfo
    {
        int templateId { get; }
        string name { get; }
        int icon { get; }
        string description { get; }
        string effectDescription { get; }
        int type { get; }
        int actionType { get; }
        int hitType { get; }
        int level { get; }
        List<SkillEffect> FindEffect(int[] types, int side);
        List<SkillEffect> FindEffect(int type, int side);
        List<SkillEffect> FindSelfEffect(params int[] types);
        void UpdateData(SkillData data);
    }
}
