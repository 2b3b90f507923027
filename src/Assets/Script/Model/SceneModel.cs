/*
 * Keeps the current scene id and ready flag, plus registries of hero and monster infos keyed by
 * their ids, and fires an event on each successful add, remove, id change or ready change. It also
 * builds monster and hero info arrays from templates. The template manager must be assigned
 * through templateManager before any GetMonsterInfoGroup or GetPirateMonsterInfoGroup call, since
 * each of them dereferences it. Changing sceneId clears the ready flag, so sceneReady has to be
 * set again once the new scene is prepared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Interface.Base;

//场景数据模型
public class SceneModel : EventDispatcher, IModel
{
    public const string EVENT_ADD_HERO_INFO = "eventAddRoleInfo";
    public const string EVENT_DELETE_HERO_INFO = "eventDeleteRoleInfo";
    public const string EVENT_SCENE_ID_CHANGE = "eventSceneIdChange";
    public const string EVENT_ADD_MONSTER_INFO = "eventAddMonsterInfo";
    public const string EVENT_DELETE_MONSTER_INFO = "eventRemoveMonsterInfo";
    public const string EVENT_SCENE_READY_CHANGE = "eventSceneReadyChange";

    private int mSceneId;                                                                           // 场景id
    private TemplateManager _templateManager;
    private IDictionary<long, HeroInfo> heroInfoMap = new Dictionary<long, HeroInfo>();
    private IDictionary<long, MonsterInfo> monsterInfoMap = new Dictionary<long, MonsterInfo>();
    private bool mSceneReady;
    public List<LoadInfo> preLoadInfos;

    public int Id
    {
        get { return (int)EnumModel.Id.scene; }
    }

    /// <summary>
    /// Returns false and fires nothing when info is null or a hero with the same id is already
    /// registered, so the first info for an id stays and is never replaced here.
    /// </summary>
    public bool AddPlayerInfo(HeroInfo info)
    {
        bool result = false;
        if (info != null && !heroInfoMap.ContainsKey(info.id))
        {
            heroInfoMap.Add(info.id, info);
            DispatchEvent(new CustomEvent(EVENT_ADD_HERO_INFO));
            result = true;
        }
        return result;
    }

    /// <summary>
    /// An unknown id is ignored without an event.
    /// </summary>
    public void RemovePlayerInfo(long heroId)
    {
        if (heroInfoMap.ContainsKey(heroId))
        {
            heroInfoMap.Remove(heroId);
            DispatchEvent(new CustomEvent(EVENT_DELETE_HERO_INFO));
        }
    }

    public bool AddMonsterInfo(MonsterInfo info)
    {
        bool result = false;
        if (info != null && !monsterInfoMap.ContainsKey(info.id))
        {
            monsterInfoMap.Add(info.id, info);
            DispatchEvent(new CustomEvent(EVENT_ADD_MONSTER_INFO));
            result = true;
        }
        return result;
    }

    public void RemoveMonsterInfo(long monsterId)
    {
        if (monsterInfoMap.ContainsKey(monsterId))
        {
            monsterInfoMap.Remove(monsterId);
            DispatchEvent(new CustomEvent(EVENT_DELETE_MONSTER_INFO));
        }
    }

    public int sceneId
    {
        set
        {
            // Assigning the current id does nothing. On a change, mSceneReady is cleared through
            // the field, so that reset fires no EVENT_SCENE_READY_CHANGE and only
            // EVENT_SCENE_ID_CHANGE goes out.
            if (mSceneId != value)
            {
                mSceneId = value;
                mSceneReady = false;
                DispatchEvent(new CustomEvent(EVENT_SCENE_ID_CHANGE));
            }
        }
        get
        {
            return mSceneId;
        }
    }

    public MonsterInfo GetMonsterInfo(long id)
    {
        return monsterInfoMap.ContainsKey(id) ? monsterInfoMap[id] : null;
    }

    public HeroInfo GetHeroInfo(long id)
    {
        return heroInfoMap.ContainsKey(id) ? heroInfoMap[id] : null;
    }

    public TemplateManager templateManager
    {
        set
        {
            _templateManager = value;
        }
    }

    /// <summary>
    /// Each row of monster_list is read with column 0 as the slot position and column 1 as the
    /// monster template id. The result has one info per row, in row order.
    /// </summary>
    public MonsterInfo[] GetMonsterInfoGroup(int groupId)
    {
        string groupIdStr = groupId.ToString();
        MonsterGroupTemplate monsterGroupTemplate = _templateManager.GetTemplate<MonsterGroupTemplate>(groupIdStr);

        string[,] templateInfos = TemplateUtil.ParseFieldTo2DArray(monsterGroupTemplate.monster_list);
        MonsterInfo[] monsterInfos = new MonsterInfo[templateInfos.GetLength(0)];
        for (int i = 0; i < templateInfos.GetLength(0); i++)
        {
            MonsterTemplate monsterTemplate = _templateManager.GetTemplate<MonsterTemplate>(templateInfos[i, 1]);

            MonsterInfo info = new MonsterInfo();
            // The id joins the group id and the position as text and parses the result. For
            // example, group 12 and position "3" give "123", which parses to 123.
            info.id = long.Parse(groupId.ToString() + templateInfos[i, 0]);
            info.group = groupId;
            info.position = int.Parse(templateInfos[i, 0]);
            info.monsterTemplate = monsterTemplate;

            BattleAttribute monsterAttribute = new BattleAttribute(monsterTemplate.category);

            monsterAttribute.AddRawAttribute(monsterTemplate.attribute, true);

            info.battleAttribute = monsterAttribute;

            monsterInfos[i] = info;
        }

        return monsterInfos;
    }

    /// <summary>
    /// Resolves the monster group through the instance template first. It returns null when the
    /// instance id has no template or when no row of monster_group_list has column 0 equal to
    /// groupId. Otherwise the first matching row's column 1 names the monster group template.
    /// </summary>
    public MonsterInfo[] GetMonsterInfoGroup(int instanceId, int groupId)
    {
        InstanceTemplate instanceTemplate = _templateManager.GetTemplate<InstanceTemplate>(instanceId + "");
        if (instanceTemplate == null)
            return null;

        string[,] groupIds = TemplateUtil.ParseFieldTo2DArray(instanceTemplate.monster_group_list);
        string monsterGroupId = null;
        for (int i = 0; i < groupIds.GetLength(0); i++)
        {
            if(groupIds[i, 0] == groupId + "")
            {
                monsterGroupId = groupIds[i, 1];
                break;
            }
        }
        if (monsterGroupId == null)
            return null;

        MonsterGroupTemplate monsterGroupTemplate = _templateManager.GetTemplate<MonsterGroupTemplate>(monsterGroupId );

        string[,] templateInfos = TemplateUtil.ParseFieldTo2DArray(monsterGroupTemplate.monster_list);
        MonsterInfo[] monsterInfos = new MonsterInfo[templateInfos.GetLength(0)];
        for(int i = 0; i < templateInfos.GetLength(0); i ++)
        {
            MonsterTemplate monsterTemplate = _templateManager.GetTemplate<MonsterTemplate>(templateInfos[i, 1]);

            MonsterInfo info = new MonsterInfo();
            // The id and group still come from the groupId argument, not from the resolved monster
            // group id. For example, groupId 2 and position "1" give id 21.
            info.id = long.Parse(groupId.ToString() + templateInfos[i, 0]);
            info.group = groupId;
            info.position = int.Parse(templateInfos[i, 0]);
            info.monsterTemplate = monsterTemplate;

            BattleAttribute monsterAttribute = new BattleAttribute(monsterTemplate.category);

            monsterAttribute.AddRawAttribute(monsterTemplate.attribute, true);

            info.battleAttribute = monsterAttribute;

            monsterInfos[i] = info;
        }

        return monsterInfos;
    }

    /// <summary>
    /// Builds one HeroInfo per battle element and keeps the list order. An empty list gives an
    /// empty array, and a null list throws in the foreach.
    /// </summary>
    public HeroInfo[] GetPirateMonsterInfoGroup(List<pb.battle_element> battleElements, int groupId)
    {
        List<HeroInfo> result = new List<HeroInfo>();
        foreach (pb.battle_element elm in battleElements)
        {
            // Hero templates are keyed by template id and star level. For example, hero_tmplID
            // 1001 with star_lv 3 looks up "1001_3".
            HeroTemplate monsterTemplate = _templateManager.GetTemplate<HeroTemplate>(elm.hero_tmplID + "_" + elm.star_lv);
            
            pb.battle_attribute attr = elm.attr;

            HeroInfo info = new HeroInfo(monsterTemplate.template_id, monsterTemplate, 0 );
            info.id = elm.hero_id;
            info.currentFury = elm.attr.current_fury;
            info.currentHp = elm.attr.current_hp;
            info.level = elm.hero_lv; //英雄等级
            // An element counts as alive only when its dead field is exactly 0.
            info.live = elm.dead == 0;
            // 填加技能
            foreach (pb.skill_infos skill in elm.skill_list)
            {
                SkillDescript skillDesc = _templateManager.GetTemplate<SkillDescript>(skill.skill_id + "");
                SkillTemplate skillTemp = _templateManager.GetTemplate<SkillTemplate>(skill.skill_id + "");
                // Skill data is the only skill lookup also keyed by level, so skill 501 at level 2
                // reads "501_2". The description and template lookups use the bare skill id.
                SkillData skillData = _templateManager.GetTemplate<SkillData>(skill.skill_id + "_" + skill.lv);
                info.AddSkillInfo(skillDesc, skillData, skillTemp);
            }

            info.battleAttribute.Set(attr);

            result.Add(info);
        }

        return result.ToArray();
    }

    public bool sceneReady
    {
        set
        {
            // Fires on every assignment, unlike sceneId, which fires only on a change.
            mSceneReady = value;
            DispatchEvent(new CustomEvent(EVENT_SCENE_READY_CHANGE));
        }
        get
        {
            return mSceneReady;
        }
    }
}
