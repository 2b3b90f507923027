/*
 * Shows one skill slot as an icon, a name and a frame sprite chosen by skill type. The slot can be
 * filled from either a hero skill record or a battle skill record. Awake caches the three child
 * widgets by name. Each UpdateShow overload stores the record it receives, or reuses the last
 * stored one when passed null, and then redraws the slot.
 */
using UnityEngine;

public class HeroGatherSkill : UIContainer
{
    //武将技能信息
    public HeroSkillInfo skillInfo;

    public HeroInfo HeroInfo;
    public HeroTemplate heroTemplate;
    public Battle.SkillInfo skill;

    //技能图片
    UISprite skillIconSprite;

    //技能框
    UISprite skillFrameSprite;

    //技能名字
    UILabel skilllLabel;

    private void Awake()
    {
        skillIconSprite = this.Find<UISprite>("head");
        skillFrameSprite = this.Find<UISprite>("icon");
        skilllLabel = this.Find<UILabel>("skillName");
    }

    /// <summary>
    /// 更新显示
    /// </summary>
    public void UpdateShow(HeroSkillInfo info = null)
    {
        if (info != null)
        {
            skillInfo = info;
            // HeroInfo must already be assigned when a non-null info is passed, because its
            // template is read here.
            heroTemplate = HeroInfo.heroTemplate;//得到武将的信息
        }
        IconUtils.LoadIcon(skillIconSprite,skillInfo.icon);//图片
        // The frame sprite name is looked up by skill type, so a skill of type 3 reads the entry
        // keyed "color_3".
        skillFrameSprite.spriteName = ResConst.COMMON_NAME_DIC["color_" + skillInfo.type];
        skilllLabel.text = skillInfo.name;
    }

    public void UpdateShow(Battle.SkillInfo skillInfos = null)
    {
        if (skillInfos != null)
        {
            // Passing null redraws from the previously stored battle skill, so one must have been
            // set by an earlier call.
            skill = skillInfos;
        }
        IconUtils.LoadIcon(skillIconSprite,skill.icon);
        skilllLabel.text = skill.name;
        skillFrameSprite.spriteName = ResConst.COMMON_NAME_DIC["color_" + skill.type];
    }
}
