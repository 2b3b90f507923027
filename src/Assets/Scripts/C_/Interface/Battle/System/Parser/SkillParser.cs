/*
 * Turns a skill list field into skill info objects, where each row holds an index, a skill id and
 * a level. Each row looks up the skill description by id and the level data by id and level.
 * Action type 3 yields a NegativeSkillInfo; any other type also needs a SkillTemplate and yields
 * an ActiveSkillInfo. Rows lacking a description or level data are skipped without a log, while a
 * missing template is logged.
 */
using System.Collections.Generic;

namespace Battle
{
    public class SkillParser : Singleton<SkillParser>
    {
        /// <summary>
        /// skill_list 格式 (index,skillid,lvl)
        /// </summary>
        public List<ISkillInfo> ParseSkills(string skill_list)
        {
            List<ISkillInfo> skillList = new List<ISkillInfo>();
            string[,] skillArray = TemplateUtil.ParseFieldTo2DArray(skill_list);
            // Length counts every cell of the two-dimensional array, so dividing by three gives
            // the row count when each row has three fields; six cells, for example, give two rows.
            for (int i = 0; i < skillArray.Length / 3; ++i)
            {
                // int.Parse throws on a non-numeric field, which aborts the whole list.
                int index = int.Parse(skillArray[i, 0]);
                int skillId = int.Parse(skillArray[i, 1]);
                int lvl = int.Parse(skillArray[i, 2]);
                SkillDescript sd = TemplateProxy.GetTemplate<SkillDescript>(skillId.ToString());
                // Level data is keyed as id, underscore, level, so skill 101 at level 3 looks up
                // "101_3".
                SkillData data = TemplateProxy.GetTemplate<SkillData>(skillId + "_" + lvl);
                if (sd != null && data != null)
                {
                    if (3 == sd.action_type)
                    {
                        NegativeSkillInfo skill = new NegativeSkillInfo(sd);
                        skill.UpdateData(data);
                        skillList.Add(skill);
                    }
                    else
                    {
                        SkillTemplate skillTemplate = TemplateProxy.GetTemplate<SkillTemplate>(skillId.ToString());
                        if (skillTemplate != null)
                        {
                            ActiveSkillInfo skill = new ActiveSkillInfo(sd, skillTemplate);
                            skill.UpdateData(data);
                            skillList.Add(skill);
                        }
                        else
                        {
                            DebugUtil.LogError("技能" + sd.skill_id + "没有配置skill.csv");
                        }
                    }
                }
            }
            return skillList;
        }
    }
}
