/*
 * Demo model that raises the event for entering the demo scene and resolves demo hero data. Battle
 * hero templates come from demoBattleHeroTemplateDict. Hero templates, skill ids and model lookups
 * go through the TemplateManager given via templateManager, which must be assigned before those
 * calls. Hero templates are found by trying star levels 1 to 5 under keys of the form id_star and
 * taking the first hit.
 */
using System.Collections.Generic;
using Interface.Base;

public class DemoModel : EventDispatcher, IModel
{
    #region 常量

    public static string EVENT_GO_TO_DEMO_SCENE = "EVENT_GO_TO_DEMO_SCENE";

    #endregion
    #region 变量

    public List<HeroInfo> myInfos = new List<HeroInfo>();
    public List<HeroInfo> enemyInfos = new List<HeroInfo>();

    public Dictionary<string, object> demoBattleHeroTemplateDict;
    public Dictionary<string, object> demoHeroTemplateDict;

    public int battleState = 0;

    TemplateManager _templateManager;

    #endregion
    #region 构造函数
    public DemoModel()
    {
    }
    #endregion
    #region 方法

    public int Id
    {
        get { return (int)EnumModel.Id.demo; }
    }

    #endregion
    public void GotoDemoScene()
    {
        DispatchEvent(new CustomEvent(EVENT_GO_TO_DEMO_SCENE));
    }

    /// <summary>
    /// 获取demo专用英雄战斗数据
    /// </summary>
    /// <param name="heroId"></param>
    /// <returns></returns>
    public DemoBattleHeroTemplate GetDemoBattleHeroTemplate(int heroId)
    {
        // A missing dictionary and a missing id both give null.
        if (demoBattleHeroTemplateDict != null && demoBattleHeroTemplateDict.ContainsKey(heroId.ToString()))
        {
            return (DemoBattleHeroTemplate)demoBattleHeroTemplateDict[heroId.ToString()];
        }
        return null;
    }

    public TemplateManager templateManager
    {
        set
        {
            // Each assignment replaces the manager, including with null.
            _templateManager = value;
        }
    }

    /// <summary>
    /// demo英雄模板数据
    /// </summary>
    /// <param name="templateId"></param>
    /// <returns></returns>
    public DemoHeroTemplate GetDemoHeroTemplate(int templateId)
    {
        DemoHeroTemplate heroTemplate = null;
        // Tries templateId_1 up to templateId_5, for example 101_1 then 101_2, and returns the
        // first template found, or null if all five miss.
        for (int i = 1; i <= 5; i++)
        {
            heroTemplate = GetHeroTemplate(templateId, i);
            if (heroTemplate != null)
            {
                return heroTemplate;
            }
        }
        return heroTemplate;
    }
    public DemoHeroTemplate GetHeroTemplate(int templateId, int starLv)
    {
        return _templateManager.GetTemplate<DemoHeroTemplate>(templateId + "_" + starLv);
    }

    public int GetHeroSkillId(int heroTemplateId, int type)
    {
        DemoHeroTemplate demoHeroTemplate = this.GetDemoHeroTemplate(heroTemplateId);
        // Each row pairs a type in column 0 with a skill id in column 1; the first row whose type
        // text matches wins, and 0 means no row matched. The hero template must exist, because its
        // skill_list is read directly.
        string[,] skill_list = TemplateUtil.ParseFieldTo2DArray(demoHeroTemplate.skill_list);
        for (int i = 0; i < skill_list.GetLength(0); i++)
        {
            if (skill_list[i, 0] == type + string.Empty)
            {
                return int.Parse(skill_list[i, 1]);
            }
        }
        return 0;
    }

    public DemoHeroTemplate GetHeroTemplate(int templateId)
    {
        DemoHeroTemplate heroTemplate = null;
        for (int i = 1; i <= 5; i++)
        {
            heroTemplate = GetHeroTemplate(templateId, i);
            if (heroTemplate != null)
            {
                return heroTemplate;
            }
        }
        return heroTemplate;
    }

    public DemoHeroTemplate GetHeroTemplateByModelId(int modelId)
    {
        Dictionary<string, object> all = _templateManager.GetTemplateMap<DemoHeroTemplate>();
        // Scans every template linearly and returns the first one whose model matches, in the
        // dictionary's enumeration order.
        foreach (KeyValuePair<string, object> pair in all)
        {
            DemoHeroTemplate template = (DemoHeroTemplate)pair.Value;
            if (template.model == modelId)
            {
                return template;
            }
        }
        return null;
    }
}
