/*
 * Builds and launches a scripted demo battle from demo templates rather than from the player's own
 * heroes. Wiring runs in three steps: the own model, then the other models in the order
 * OtherModelId lists, then the manager. InjectManager copies the template manager and two template
 * maps into the model and subscribes to the go-to-demo event, so it needs the model already
 * injected. The handler also uses guideModel, heroModel and the other models. When the event
 * fires, both teams' HeroInfo lists are rebuilt from the demo battle hero entries and the troop
 * type and battle state are set. Preload info for heroes and battle UI is then collected, and the
 * scene id is assigned last.
 */
using System.Collections.Generic;
using pb;
using System;
using Interface.Base;

public class DemoController : Interface.Base.IController
{
    // model
    private DemoModel model;
    private UserModel userModel;
    private SceneModel sceneModel;
    private InstanceModel instanceModel;
    private HeroModel heroModel;
    private BagModel bagModel;
    private BattleModel battleModel;
    private SystemModel systemModel;
    private RankMatchModel rankMatchModel;
    private CastleModel castleModel;
    private GuideModel guideModel;

    // other
    private MyUserInfo myUserInfo;
    private Manager manager;

    public System.Int32 ModelId 
    {
        get { return (int)EnumModel.Id.demo; } 
    }

    public void InjectModel(Interface.Base.IModel modelI)
    {
        model = modelI as DemoModel;
    }

    /// <summary>
    /// The index of each id here is the index InjectOtherModels reads, e.g. user is slot 0 and
    /// guide is slot 9; bag comes before hero, unlike the field order, so both lists must change
    /// together.
    /// </summary>
    public int[] OtherModelId 
    {
        get
		{
			return new int[]{ (int)EnumModel.Id.user, 
				(int)EnumModel.Id.scene, 
				(int)EnumModel.Id.bag, 
				(int)EnumModel.Id.hero, 
				(int)EnumModel.Id.instance, 
				(int)EnumModel.Id.system,
				(int)EnumModel.Id.battle,
                (int)EnumModel.Id.rankMatch,
                (int)EnumModel.Id.castle,
                (int)EnumModel.Id.guide };
        } 
    }

    public void InjectOtherModels(System.Collections.Generic.List<Interface.Base.IModel> modelsI)
    {
        // Each slot is cast with `as`, so a model of the wrong type leaves its field null instead
        // of throwing; userModel must be non-null because myUserInfo is read from it at the end.
        userModel = modelsI[0] as UserModel;
        sceneModel = modelsI[1] as SceneModel;
        bagModel = modelsI[2] as BagModel;
        heroModel = modelsI[3] as HeroModel;
        instanceModel = modelsI[4] as InstanceModel;
        systemModel = modelsI[5] as SystemModel;
        battleModel = modelsI[6] as BattleModel;
        rankMatchModel = modelsI[7] as RankMatchModel;
        castleModel = modelsI[8] as CastleModel;
        guideModel = modelsI[9] as GuideModel;
        myUserInfo = userModel.myUserInfo;
    }

    public void InjectManager(Interface.Base.IManager managerI)
    {
        manager = managerI as Manager;
        // Needs InjectModel to have run first, since these writes go straight into model.
        model.templateManager = manager.templateManager;
        model.demoBattleHeroTemplateDict = manager.templateManager.GetTemplateMap<DemoBattleHeroTemplate>();
        model.demoHeroTemplateDict = manager.templateManager.GetTemplateMap<DemoHeroTemplate>();
        AddGlobalEventListener();
    }

    public void AddGlobalEventListener()
    {
        model.AddEventListener(DemoModel.EVENT_GO_TO_DEMO_SCENE, OnGoToDemoScene);
    }

    private void RemoveGlobalEventListener()
    {
        model.RemoveEventListener(DemoModel.EVENT_GO_TO_DEMO_SCENE, OnGoToDemoScene);
    }

    private void OnGoToDemoScene(IEvent obj)
    {
        // Guide group state is queried before the battle data is rebuilt.
        guideModel.QueryGroupState();
        GoToDemoScene();
    }

    /// <summary>
    /// 跳转演示战斗场景
    /// </summary>
    private void GoToDemoScene()
    {
        // 必要参数赋值
        model.enemyInfos.Clear();
        model.myInfos.Clear();

        // Team 1 entries become the enemy side and team 0 entries become the player's side; the
        // old lists are cleared first and then replaced by new list objects.
        model.enemyInfos = CreateHeroInfoList(1);
        model.myInfos = CreateHeroInfoList(0);

        // One chained assignment gives the hero model and the instance model the same troop type.
        heroModel.troopType = instanceModel.troopType = 9;
        instanceModel.ClearSceneCastle();
        model.battleState = 1;

        // 载入战斗场景
        var loadInfos = new List<LoadInfo>();

        // The player's heroes are added before the enemies, and hero load info comes before battle
        // UI load info in the preload list.
        var heroInfos = new List<HeroInfo>();
        heroInfos.AddRange(model.myInfos);
        heroInfos.AddRange(model.enemyInfos);
        loadInfos.AddRange(battleModel.GetBattleHeroLoadInfo(heroInfos));
        loadInfos.AddRange(battleModel.GetBattleUILoadInfo());
        sceneModel.preLoadInfos = loadInfos;

        sceneModel.sceneId = 45003;
    }

    private List<HeroInfo> CreateHeroInfoList(int team)
    {
        var list = new List<HeroInfo>();

        // Every demo battle hero entry is visited and only those whose team equals the argument
        // are kept, so a team with no entries yields an empty list.
        foreach (var item in model.demoBattleHeroTemplateDict)
        {
            var battleHeroTemplate = (DemoBattleHeroTemplate)item.Value;
            if (battleHeroTemplate.team == team)
            {
                var demoHeroTemplate = model.GetDemoHeroTemplate(battleHeroTemplate.template_id);
                // The demo hero template is converted into a regular HeroTemplate so HeroInfo can
                // be built the same way as for normal heroes.
                var heroTemplate = DemoHeroTemplateCopy.ToHeroTtemplate(demoHeroTemplate);
                var heroInfo = new HeroInfo(battleHeroTemplate.hero_id, heroTemplate, 0L);
                heroInfo.level = battleHeroTemplate.hero_level;
                heroInfo.qualityLv = battleHeroTemplate.quality_level;
                heroInfo.starLv = heroTemplate.star_level;

                // Skill level is fixed at 1, so template keys are the skill id alone and the id
                // joined with "_1", e.g. skill 1001 looks up "1001" for description and template
                // and "1001_1" for level data.
                int skillLevel = 1;
                for (int i = 0, length = HeroConst.SKILL_TYPE.Length; i < length; i++)
                {
                    int skillType = HeroConst.SKILL_TYPE[i];
                    int skillId = model.GetHeroSkillId(battleHeroTemplate.template_id, skillType);
                    var skillDescript = manager.templateManager.GetTemplate<SkillDescript>(skillId + "");
                    var skillTemplate = manager.templateManager.GetTemplate<SkillTemplate>(skillId + "");
                    SkillData skillData = null;
                    skillData = manager.templateManager.GetTemplate<SkillData>(skillId + "_" + skillLevel);
                    heroInfo.AddSkillInfo(skillDescript, skillData, skillTemplate);
                }

                // Attributes are built in this order: skill attributes, dynamic attribute setup,
                // then base attributes.
                heroModel.BuildSkillAttribute(heroInfo);
                heroInfo.SetupDynamicAttribute();
                heroModel.BuildBaseAttribute(heroInfo);

                list.Add(heroInfo);
            }
        }

        return list;
    }

    public void Dispose()
    {
    }

    public void handleSocketMsg(int cmdCode, object proto)
    {
        // No command has a case, so every message reaches default and is ignored.
        switch (cmdCode)
        {
            default:
                break;
        }
    }
}
