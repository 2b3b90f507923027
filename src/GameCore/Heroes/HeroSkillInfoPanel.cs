/*
 * Pops up a tooltip for a battle skill: its plain description, and below it an effect text whose
 * brace placeholders such as {damage,1,0,damageNum} are replaced with values taken from the
 * skill's effect data. UpdateShow sizes and positions the popup around the two labels.
 * GetEffectDescript finds each placeholder and has TemplateUtil split it into tokens; skillInfoStr
 * then picks the effect list, the effect by index and the requested field. A condition placeholder
 * recursively describes the triggered skill, so that skill's whole effect text is inlined.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

public class HeroSkillInfoPanel:PopContainer
{

    UILabel txt_desc;
    UILabel txt_attribute;
    UISprite background;
	
	HeroModel heroModel;
	/// <summary>
	/// Reports the hero model id so that InjectModel receives a HeroModel; any other model type
	/// leaves heroModel null because of the as cast.
	/// </summary>
	public override int ModelId {
		get {
			return (int)EnumModel.Id.hero;
		}
	}

	public override void InjectModel (Interface.Base.IModel modelI)
	{
		heroModel=modelI as HeroModel;
	}
	
    void Awake()
    {
    }
    /// <summary>
    /// Looks the labels and the background sprite up again on every UpdateShow call, so the widgets
    /// are found even though Awake is empty.
    /// </summary>
    void init()
    {
       
        txt_desc = Find<UILabel>("txt_desc");
        txt_attribute = Find<UILabel>("txt_attribute");
        background = Find<UISprite>("GameObject");
    }

    //更新Panel信息
    public void UpdateShow(bool showing, Vector3 vector3 = new Vector3(), Battle.ISkillInfo skillInfo = null)
    {
        init();
        // Hiding needs no skill, but showing dereferences skillInfo, so a non-null skillInfo must
        // be passed whenever showing is true.
        if (!showing)
        {
            Show(false);
        }
        else
        {
            txt_desc.text = skillInfo.description;
            // Places the effect label at the description's x, and at the description's y minus its
            // height minus 5, using the height that results from the text just set.
            txt_attribute.transform.localPosition = new Vector3(txt_desc.transform.localPosition.x,
                                                               txt_desc.transform.localPosition.y - txt_desc.height - 5,
                                                               txt_desc.transform.localPosition.z);
            txt_attribute.text = GetEffectDescript(skillInfo);
             // The background spans both labels plus 30 units. The popup is then shifted 345 units
             // left of the given point and up by half the background height, so a 200-high
             // background at y 0 places the popup at y 100.
             background.height = txt_desc.height + txt_attribute.height +30;
            gameObject.transform.localPosition = new Vector3(vector3.x-345, vector3.y+ background.height/2, vector3.z);
            Show(true);
        }
        
    }
    /// <summary>
    /// 修改技能描述情况
    /// </summary>
    /// <param name="skillInfo">技能属性</param>
    /// <returns>string 技能描述信息</returns>
    private string GetEffectDescript(Battle.ISkillInfo skillInfo)
    {
        string effect = skillInfo.effectDescription;
        
        //获取其中包含的所以带有 {}的字符串
        List<string> body = new List<string>();
        // Captures each brace group from an opening brace up to the first closing brace, so
        // placeholders cannot nest; text outside braces is left untouched.
        MatchCollection matches = Regex.Matches(effect, @"\{[^\}]*\}");
        foreach (Match m in matches)
        {
            body.Add(m.Value);
        }

        for (int i = 0; i < body.Count; i++)
        {
            string[] expr = TemplateUtil.ParseFieldToArray(body[i]);
            // A null result from skillInfoStr becomes an empty string through Convert.ToString, so
            // an unresolved placeholder simply disappears from the text. Replace swaps every copy
            // of the same placeholder at once, so a repeated placeholder is already gone on its
            // later turn.
            string expression = Convert.ToString(skillInfoStr(expr, skillInfo));
            effect = effect.Replace(body[i], expression);
        }
        return effect;
    }
    protected override void ToShow()
    {
        base.ToShow();
        
       
    }

    /// <summary>
    /// 根据 skillInfo数据进行处理传递过来的字符串
    /// </summary>
    /// <param name="skill"> 不同skill中的子字符串，不同技能类型，所以对应不同的形式去解析</param>
    /// <param name="skillInfo"> 一个技能信息类</param>
    /// <returns></returns>
    private object skillInfoStr(string[] skill, Battle.ISkillInfo skillInfo)
    {
        // Token layout: skill[0] is the effect kind and skill[1] a target value; 3 takes the
        // effect list from FindSelfEffect, and anything else is passed to FindEffect. skill[2] is
        // the index into that list and skill[3] the field wanted, and a few kinds also read
        // skill[4] and skill[5]. Each kind queries its own effect type code, for example 1 for
        // damage and 3 for add_buff. skill[2] must lie inside the list, and non-numeric tokens
        // make int.Parse throw.
        string type = skill[0];
      
        List<Battle.SkillEffect> skillEffects = new List<Battle.SkillEffect>();
        switch (type)
        {
            case "damage":
                if (int.Parse(skill[1]) ==3)
                {
                    skillEffects.AddRange(skillInfo.FindSelfEffect(1));
                }
              else
                {
                    skillEffects.AddRange(skillInfo.FindEffect(1, int.Parse(skill[1])));
                }
                // A wrong effect type at that index yields an empty string; an unmatched field
                // name falls through to the final return null.
                Battle.SkillDamageEffect damageEffect = skillEffects[int.Parse(skill[2])] as Battle.SkillDamageEffect;
                if (damageEffect == null) { return string.Empty; }
                if (skill[3] == "damageNum")
                {
                    return damageEffect.damageNumbers;
                }
                else if (skill[3] == "damagePercent")
                {
                    return damageEffect.damagePercent ;
                }
                else if(skill[3]=="attackNumbers")
                {
                    return damageEffect.attackNumbers;
                }
                break;
            case "add_buff":
                if (int.Parse(skill[1]) == 3)
                {
                    skillEffects.AddRange(skillInfo.FindSelfEffect(3));
                }
                else
                {
                    skillEffects.AddRange(skillInfo.FindEffect(3, int.Parse(skill[1])));
                }
                Battle.SkillBuffEffect buffEffect = skillEffects[int.Parse(skill[2])] as Battle.SkillBuffEffect;
                if (buffEffect == null) { return string.Empty; }
                if (skill[3] == "buffTemplate")
                {
                    BuffTemplate buffTemplate = buffEffect.buffTemplate;
                    // The buff template object itself is returned, so its text comes from its
                    // ToString through Convert.ToString.
                    return buffTemplate;
                }
                else if (skill[3] == "buffPercent")
                {
                    return buffEffect.buffPercent;
                }
                else if (skill[3] == "buffLevel") //{add_buff,2,0,buffLevel}
                {

                    // With a buffPercent of 0 the level is raised by 20 for NORMAL skills and by
                    // 40 for ACTIVE skills. An ACTIVE skill at level 5 therefore gives 45, and the
                    // text names level 45 or below; exactly 1 uses the single-level wording.
                    int uselevel = skillInfo.level;

                    if (buffEffect.buffPercent == 0)
                    {
                        if (skillInfo.type == Battle.SkillType.NORMAL)
                        {
                            uselevel = uselevel + 20;
                        }
                        else if (skillInfo.type == Battle.SkillType.ACTIVE)
                        {
                            uselevel = uselevel + 40;
                        }

                    }
                    if (uselevel == 1)
                    {
                        return "对1级敌人必然命中";
                    }
                    else
                    {
                    return "对" + uselevel + "级或以下敌人必然命中";
                    }
                }
                else if (skill[3] == "buff_effect_time") //{add_buff,2,0,buff_effect_time}
                {
                    BuffTemplate template = (BuffTemplate)buffEffect.buffTemplate;
                    // Stored in milliseconds and shown in seconds: 2500 becomes 2.5.
                    return (float)template.buff_effect_time / 1000;
                }
                else if (skill[3] == "buff_effect_value")//{add_buff,2,0,buff_effect_value,damage,0}
                {
                    BuffTemplate template = buffEffect.buffTemplate as BuffTemplate;
                    
                    // skill[4] names the buff kind and skill[5] picks the part, compared as a
                    // string, since 0 + string.Empty is "0". Which elements of the parsed list are
                    // plain strings and which are nested lists depends on the kind, as the casts
                    // below show.
                    List<object> buff_effect_value = TemplateUtil.ParseFiledToObject((template.buff_effect_value), 3);
                    List<object> temp = new List<object>();
                    switch (skill[4])
                    {
                        case "damage":
                            if (buff_effect_value == null)
                            { return string.Empty; }
                            temp = buff_effect_value[1] as List<object>;
                            // Index 0 returns the first element and 1 the first entry of the
                            // nested list; any other index returns its second entry divided by 100
                            // as a percent, so "1500" gives "15%".
                            if (skill[5] == 0 + string.Empty)
                            {
                                return (string)buff_effect_value[0] ;
                            }
                            else if (skill[5] == 1 + string.Empty)
                            {

                                return (string)temp[0];
                            }
                            else
                            {
                                return (float.Parse((string)temp[1]) / 100) + "%" ;
                                
                            }
                        case "heal":
                            if (buff_effect_value == null)
                            { return string.Empty; }
                            temp = buff_effect_value[1] as List<object>;
                            if (skill[5] == 0 + string.Empty)
                            {
                                return (string)buff_effect_value[0] ;
                            }
                            else if (skill[5] == 1 + string.Empty)
                            {

                                return (string)temp[0] ;
                            }
                            else
                            {
                                // Unlike damage, heal returns the second nested entry raw, without
                                // the percent conversion.
                                return (string)temp[1] ;

                            }
                        case "change_attribute":
                            if (buff_effect_value == null)
                            { return string.Empty; }
                            // Here skill[5] selects which nested group to read; entry 1 is the
                            // operator and entry 2 the value, shown as its absolute value. For
                            // example, '*' with -20 gives "0.2%", while '+' with -20 gives 20.
                            temp = buff_effect_value[int.Parse(skill[5])] as List<object>;
                            string attrValue =temp[1].ToString();
                            
                            float value = float.Parse(temp[2].ToString());
                            value = Mathf.Abs(value);
                            if (attrValue == "'*'" || attrValue == "'/'")
                            {
                                return (value / 100) + "%" ;
                            }
                            return  value ;
                        case "change_fury":
                            if (buff_effect_value == null)
                            { return string.Empty; }
                            temp = buff_effect_value[1] as List<object>;
                            // change_fury and increase_damage follow the same index rules as
                            // damage, including the percent on the second nested entry.
                            if (skill[5] == 0 + string.Empty)
                            {
                                return (string)buff_effect_value[0];
                            }
                            else if (skill[5] == 1 + string.Empty)
                            {

                                return (string)temp[0];
                            }
                            else
                            {
                                return float.Parse((string)temp[1]) / 100 + "%";

                            }
                        case "increase_damage": //{add_buff,2,0,buff_effect_value,increase_damage,0}
                            if (buff_effect_value == null)
                            { return string.Empty; }
                            temp = buff_effect_value[1] as List<object>;
                            if (skill[5] == 0 + string.Empty)
                            {
                                return (string)buff_effect_value[0];
                            }
                            else if (skill[5] == 1 + string.Empty)
                            {
                                 return (string)temp[0];
                            }
                            else
                            {
                                return (float.Parse((string)temp[1]) / 100 ) + "%";
                            }
                        case "reduce_damage":
                            if (buff_effect_value == null)
                            { return string.Empty; }
                            // reduce_damage keeps plain strings at elements 0 and 1 and its nested
                            // list at element 2. It therefore accepts indices 0 to 3 and returns
                            // an empty string for any other.
                            temp = buff_effect_value[2] as List<object>;
                            if (skill[5] == 0 + string.Empty)
                            {
                                return (string)buff_effect_value[0];
                            }
                            else if (skill[5] == 1 + string.Empty)
                            {
                                return (string)buff_effect_value[1];
                            }
                            else if (skill[5] == 2 + string.Empty)
                            {
                                return (string)temp[0] ;
                            }
                            else if (skill[5] == 3 + string.Empty)
                            {
                                return float.Parse((string)temp[1]) / 100 + "%";
                            }
                            return string.Empty;
                                

                        // dizzy, transformate and combo contribute no text.
                        case "dizzy"://晕街不用写
                            return string.Empty;
                        case "transformate":
                            return string.Empty;
                        case "immune": //{add_buff,2,0,buff_effect_value,immune,0}
                            if (buff_effect_value == null)
                            { return string.Empty; }
                            // The first element selects the wording: "1" gives physical immunity,
                            // "2" magic immunity, and anything else both.
                            if ((string)buff_effect_value[0] == 1 + string.Empty)
                            {
                                return "物理免疫" ;
                            }
                            else if ((string)buff_effect_value[0] == 2 + string.Empty)
                            {
                                return "魔法免疫";
                            }
                            return "物理魔法免疫";
                        case "combo":
                            return string.Empty;
                        case "extra_damage"://{add_buff,2,0,buff_effect_value,extra_damage,2}
                            if (buff_effect_value == null)
                            { return string.Empty; }
                            temp = buff_effect_value[1] as List<object>;
                            if (skill[5] == 0 + string.Empty)
                            {
                                return (string)buff_effect_value[0];
                            }
                            else if (skill[5] ==  1 + string.Empty)
                            {
                                // Here the percent conversion applies to the first nested entry,
                                // and other indices return the second entry raw.
                                return float.Parse((string)temp[0]) / 100 + "%";
                            }
                            else
                            {
                                return (string)temp[1];
                            }
                            
  
                    }

                }
                // Buff kinds or fields not matched above end here and return null.
                break;
           
            case "fury":
                
                    if (int.Parse(skill[1]) == 3)
                 {

                    skillEffects.AddRange(skillInfo.FindSelfEffect(8));
            }
            else
            {
                skillEffects.AddRange(skillInfo.FindEffect(8, int.Parse(skill[1])));
            }
                Battle.SkillFuryEffect furyEffect = skillEffects[int.Parse(skill[2])] as Battle.SkillFuryEffect;
                // A failed cast here also shows a message through GameUITools.ShowMsg before
                // returning an empty string.
                if (furyEffect == null) {
                    GameUITools.ShowMsg("该技能的skill_data表第二个字段(技能对象)有错误");
                    return string.Empty; }
               if (skill[3] == "furyNumbers")
                {
                    // The sign is dropped, so a fury gain and a fury loss of the same size read
                    // alike.
                    return  Mathf.Abs(furyEffect.furyNumbers);
                }
                break;
            case "heal": //{heal,0,0,healNumbers}
                if (int.Parse(skill[1]) == 3)
                {
                    skillEffects.AddRange(skillInfo.FindSelfEffect(2));
                }
                else
                {
                    skillEffects.AddRange(skillInfo.FindEffect(2, int.Parse(skill[1])));
                }
                Battle.SkillHealEffect healEffect = skillEffects[int.Parse(skill[2])] as Battle.SkillHealEffect;
                if (healEffect == null) { return string.Empty; }
                // healNumbers and healPercent are returned unformatted, unlike the drain and
                // revive percents.
                if (skill[3] == "healNumbers")
                {
                    return healEffect.healNumbers;
                }
                else  if (skill[3] == "healPercent")
                {
                    return healEffect.healPercent;
                }
                break;
              case "summon":
                if (int.Parse(skill[1]) == 3)
                {
                    skillEffects.AddRange(skillInfo.FindSelfEffect(5));
                }
                else
                {
                    skillEffects.AddRange(skillInfo.FindEffect(5, int.Parse(skill[1])));
                }
                Battle.SkillSummonEffect summonEffect = skillEffects[int.Parse(skill[2])] as Battle.SkillSummonEffect;
                if (summonEffect == null) { return string.Empty; }
                if (skill[3] == "summonTime")
                {
                    // Milliseconds to seconds, so 3000 gives 3.
                    return  summonEffect.summonTime/1000f;
                }
                else if(skill[3]== "summonMonster")
                {
                    MonsterTemplate template = summonEffect.monsterTemplate;
                    // Joins the monster's level and name with a connecting character.
                    return template.level+"的"+template.monster_name;
                }
                else if (skill[3]=="summonNums")
                {
                    return summonEffect.summonNums;
                }
                break;
              case "drain": //{drain,0,0,drainNumbers}
                if (int.Parse(skill[1]) == 3)
                {
                    skillEffects.AddRange(skillInfo.FindSelfEffect(12));
                }
                else
                {
                    skillEffects.AddRange(skillInfo.FindEffect(12, int.Parse(skill[1])));
                }
                Battle.SkillDrainsEffect drainEffect = skillEffects[int.Parse(skill[2])] as Battle.SkillDrainsEffect;
                if (drainEffect == null) { return string.Empty; }
                if (skill[3] == "drainNumbers")
                {
                    return drainEffect.numbers;
                }
                else if (skill[3] == "drainPercent")
                {
                    // Divided by 10000 before the percent sign is added, so 2500 shows as "0.25%";
                    // revivePercent below is handled the same way.
                    return (float)drainEffect.percent / 10000 + "%";
                }
                break;
            case "revivePassive": //{revivePassive,0,0,reviveNumber}
                if (int.Parse(skill[1]) == 3)
                {
                    skillEffects.AddRange(skillInfo.FindSelfEffect(9));
                }
                else
                {
                    skillEffects.AddRange(skillInfo.FindEffect(9, int.Parse(skill[1])));
                }
                Battle.SkillRevivePassiveEffect reviveEffect = skillEffects[int.Parse(skill[2])] as Battle.SkillRevivePassiveEffect;
                if (reviveEffect == null) { return string.Empty; }
                if (skill[3] == "reviveNumber")
                {
                    return reviveEffect.reviveNumbers;
                }
                else if (skill[3] == "revivePercent")
                {
                    return reviveEffect.revivePercent / 10000f + "%";
                }
                break;
            case "condition": 
                if (int.Parse(skill[1]) == 3)
                {
                    skillEffects.AddRange(skillInfo.FindSelfEffect(4));
                }
                else
                {
                    skillEffects.AddRange(skillInfo.FindEffect(4, int.Parse(skill[1])));
                }
                // Only the triggerSkill field is supported; anything else, or a wrong effect type,
                // returns an empty string.
                Battle.SkillConditionEffect condition = skillEffects[int.Parse(skill[2])] as Battle.SkillConditionEffect;
                if (condition != null && skill[3] == "triggerSkill")
                {
                    // triggerRaw holds the triggered skill's id and level. The description and
                    // skill templates are looked up by id, and the data by "id_level", e.g.
                    // "1001_3". The built skill is then described through GetEffectDescript,
                    // recursing into its own placeholders.
                    int skillId = int.Parse(condition.triggerRaw[0].ToString());
                    int triggerSkillLevel = int.Parse(condition.triggerRaw[1].ToString());
                    //获取指定的技能信息
                    SkillDescript temp = Battle.TemplateProxy.GetTemplate<SkillDescript>(skillId.ToString());
                    SkillTemplate skill1 = Battle.TemplateProxy.GetTemplate<SkillTemplate>(skillId.ToString());
                    SkillData info = Battle.TemplateProxy.GetTemplate<SkillData>(skillId + "_" + triggerSkillLevel);
                    Battle.ActiveSkillInfo activeSkill = new Battle.ActiveSkillInfo(temp, skill1);
                    activeSkill.UpdateData(info);
                  return GetEffectDescript(activeSkill);
                }
                return string.Empty;
            case "change_attribute"://{change_attribute,0,0,attributeRaw} attributeRaw: 'power', '*', 20
                if (int.Parse(skill[1]) == 3)
                {
                    skillEffects.AddRange(skillInfo.FindSelfEffect(7));
                }
                else
                {
                    skillEffects.AddRange(skillInfo.FindEffect(7, int.Parse(skill[1])));
                }
                Battle.SkillChangeAttributeEffect attribute = skillEffects[int.Parse(skill[2])] as Battle.SkillChangeAttributeEffect;
                string result = string.Empty;
                if (attribute != null && skill[3] == "attributeRaw")
                {
                    // skill[4], when present, picks the row of attributeRaw to read, and row 0 is
                    // used otherwise; columns 1 and 2 hold the quoted operator and the value.
                    int group = skill.Length > 4 ? int.Parse(skill[4]) : 0;
                  
                    List<string[]> attrRaws = TemplateUtil.ParseFieldTo2DList(attribute.attributeRaw);
                    string attrValue = attrRaws[group][1];
                    float value = float.Parse(attrRaws[group][2]);
                    // A negative value flips '+' to '-' and '*' to '/' before the sign is dropped,
                    // so the wording carries the direction. '+' with -30 gives a decrease of 30,
                    // and 'power', '*', 20 gives an increase of 0.2%.
                    if (value<0)
                    {
                        if (attrValue == "'+'")
                        {
                            attrValue = "'-'";
                        }
                        if (attrValue == "'*'")
                        {
                            attrValue = "'/'";
                        }

                    }
                    value = Mathf.Abs(value);
                    if (attrValue =="'+'"|| attrValue=="'*'")
                    {
                        result = "增加";
                    }
                    else
                    {
                        result = "减少";
                    }
                    if (attrValue=="'*'" ||attrValue=="'/'")
                    {
                        result +=value / 100 + "%";
                    }
                    else
                    {
                        result += value ;
                    }
                }
                // A null effect, or any field other than attributeRaw, returns an empty string
                // rather than null.
                return result;
            case "extra_effect"://额外效果
                if (int.Parse(skill[1]) == 3)
                {
                    skillEffects.AddRange(skillInfo.FindSelfEffect(10));
                }
                else
                {
                    skillEffects.AddRange(skillInfo.FindEffect(10, int.Parse(skill[1])));
                }
                Battle.SkillExtraEffect extraEffect = skillEffects[int.Parse(skill[2])] as Battle.SkillExtraEffect;
                if (extraEffect == null) { return string.Empty; }
                if (skill[3] == "conditionType")
                {
                    // Both condition fields are returned as stored, with no formatting.
                    return extraEffect.conditionType;
                }
                else if (skill[3] == "conditionRaw")
                {
                    return extraEffect.conditionRaw;
                }
                break;
        }
        // Null means no value was found; GetEffectDescript turns it into an empty string.
        return null;
    }
}
