using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Battle;
using Interface.Base;
using UnityEngine;
using Utils;
using Xunit;

// The battle's rules, driven through BattleMain as BattleController sets it up (template rows of assets/config/templates/battle.json).
public class BattleTests
{
    class Fight
    {
        public BattleModel model = new BattleModel();
        public BattleInfo info;
        public int frames;
        public List<string> hits = new List<string>();
        public int Attacks(long id) { return hits.Count(h => h.StartsWith(id + ">")); }
    }

    static readonly string[] States = { "CommonState.idle", "CommonState.walk", "CommonState.atsk100", "CommonState.beHit", "CommonState.dead", "CommonState.win" };

    // actionSequence: the heroes learn every skill of their skill_list and loop over these skill types
    static Fight Play(int[] heroTemplates, int monsterGroup, float distance = 6f, Action<Fight> perFrame = null, string actionSequence = null)
    {
        Environment.SetEnvironmentVariable("UNITY_ASSETS", Path.Combine(GameRun.Root, "assets"));
        var roots = new List<GameObject>();
        if (Camera.main == null)
        {
            var camera = new GameObject("Main Camera"); // kept: the battle camera hangs under it for good
            camera.AddComponent<Camera>();
            camera.tag = "MainCamera";
        }
        var driver = new GameObject("Driver");
        roots.Add(driver);
        var manager = new Manager();
        TickManager ticks = driver.AddComponent<TickManager>();
        ticks.Init();
        manager.tickManager = ticks;
        manager.templateManager = new TemplateManager();
        manager.resourceManager = new ResourceManager();
        manager.resourceManager.Setup(ticks);
        var fight = new Fight();
        BattlePool.inst.SetUp();
        TemplateProxy.Config(manager.templateManager);
        fight.model.templateManager = manager.templateManager;
        fight.model.ConfigDamageTemplates(manager.templateManager.GetTemplateList<BattleDamageTemplate>());
        var main = new BattleMain();
        main.ConfigManager(manager);
        main.ConfigModel(fight.model, new SoundModel());

        var heroes = new List<BaseHeroInfo>();
        var sequences = new List<(HeroTemplate, string)>(); // the templates are shared by the tests of this process: put back afterwards
        foreach (int templateId in heroTemplates)
        {
            HeroTemplate template = manager.templateManager.GetTemplate<HeroTemplate>(templateId + "_1");
            var hero = new HeroInfo(heroes.Count + 1, template, 0L);
            string[,] skills = TemplateUtil.ParseFieldTo2DArray(template.skill_list);
            sequences.Add((template, template.action_sequence));
            if (actionSequence != null) template.action_sequence = actionSequence;
            for (int i = 0; i < (actionSequence == null ? 1 : skills.GetLength(0)); i++)
            {
                string skillId = skills[i, 1];
                hero.AddSkillInfo(manager.templateManager.GetTemplate<SkillDescript>(skillId), manager.templateManager.GetTemplate<SkillData>(skillId + "_1"), manager.templateManager.GetTemplate<SkillTemplate>(skillId));
            }
            var attribute = new BattleAttribute(template.category);
            attribute.AddRawAttribute(template.attribute, true);
            hero.baseAttribute = attribute;
            heroes.Add(hero);
        }
        var sceneModel = new SceneModel();
        sceneModel.templateManager = manager.templateManager;
        var members = heroes.Concat(sceneModel.GetMonsterInfoGroup(monsterGroup)).ToList();
        foreach (BaseHeroInfo member in members)
        {
            member.SetupDynamicAttribute();
            var body = new GameObject(member.id.ToString());
            body.AddComponent<Animator>().states = States;
            body.AddComponent<Rigidbody>();
            body.AddComponent<CapsuleCollider>();
            body.AddComponent<CharacterContainer>().ConfigManager(manager.resourceManager);
            body.transform.position = new Vector3(roots.Count, 0, member is MonsterInfo ? distance : 0);
            roots.Add(body);
        }
        fight.info = new BattleInfo(BattleType.PVE, heroes.ToArray(), members.OfType<MonsterInfo>().ToArray());
        fight.model.EnterBattle(fight.info);
        main.Setup();
        manager.tickManager.AddTick(main);
        fight.model.AddEventListener("radio_state_change", e => { if (fight.model.battleRadioState == BattleRadioState.PLAY) main.Play(); else main.Pause(); });
        fight.model.AddEventListener("speed_change", e => main.speed = fight.model.battleSpeed);
        fight.model.battleRadioState = BattleRadioState.PLAY;
        for (; fight.frames < 6000 && fight.model.battleState == BattleState.IN; fight.frames++)
        {
            if (perFrame != null) perFrame(fight);
            PlayerLoop.Step(0.02f);
        }
        fight.hits = fight.info.logs.OfType<SkillHitInfo>().Select(h => h.caster.id + ">" + h.target.id + ":" + h.hitValue).ToList();
        manager.tickManager.RemoveTick(main);
        foreach (GameObject go in roots) UnityEngine.Object.DestroyImmediate(go);
        foreach (var (template, sequence) in sequences) template.action_sequence = sequence;
        return fight;
    }

    [Fact]
    public void TheResultComesFromTheMembersAndTheirSkills()
    {
        Fight strong = Play(new[] { 31001, 31002 }, 801);
        Fight weak = Play(new[] { 31002 }, 802);

        Assert.Equal(1, strong.model.lastBattleResult);
        Assert.Equal(0, weak.model.lastBattleResult);
        Assert.Equal(BattleLoseType.NORMAL, weak.model.lastBattleLoseType);
        Assert.NotEqual(strong.hits, weak.hits);
        // both monsters of group 801 (ids 8011, 8012) took the heroes' hits until their hp ran out
        Assert.Contains(strong.hits, h => h.StartsWith("1>801"));
        Assert.Contains(strong.hits, h => h.StartsWith("2>801"));
    }

    [Fact]
    public void AStunBuffOnItsSkillTurnsTheFight()
    {
        Fight plain = Play(new[] { 31002 }, 802);
        Fight stunning = Play(new[] { 31003 }, 802);

        Assert.Equal(0, plain.model.lastBattleResult);
        Assert.Equal(1, stunning.model.lastBattleResult);
        Assert.True(stunning.Attacks(8021) < plain.Attacks(8021));
    }

    // Two 术士 lay their skill's dizzy buff (2001, level 1) on the boss: it carries no more of it at once than BuffOverlap's limit (2), found by id and by id and level.
    [Fact]
    public void ABuffStacksUpToItsOverlapLimit()
    {
        int stacked = 0, atLevel = 0;
        Play(new[] { 31003, 31003 }, 802, 6f, f => { if (f.info.memberInfos.ContainsKey(8021)) { stacked = Math.Max(stacked, f.info.memberInfos[8021].buffInfo.GetBuffsById(2001).Count); atLevel = Math.Max(atLevel, f.info.memberInfos[8021].buffInfo.GetBuffsById(2001, 1).Count); } });

        Assert.Equal(2, stacked);
        Assert.Equal(2, atLevel);
    }

    // A buff of that effect on the member, cast by itself as a skill's add_buff would (a BuffTemplate of the test's own)
    static void AddBuff(MemberInfo member, string effectType, string value, int time)
    {
        var template = new BuffTemplate { buff_id = 9001, buff_level = 1, buff_type = effectType, buff_effect_type = effectType, buff_time = BuffEffectTimeType.FIXED, buff_effect_time = time, buff_effect_value = value };
        member.buffInfo.Add(new SkillBuffInfo(member, member, member.skillInfo.GetActiveSkill(0), new SkillBuffEffect { buffTemplate = template, buffPercent = 1 }));
    }

    // does that to the member once it has joined the battle
    static Action<Fight> OnJoin(long id, Action<Fight, MemberInfo> act)
    {
        bool done = false;
        return f =>
        {
            if (f.frames == 0) f.model.battleControllType = BattleControllType.AUTO;
            if (!done && f.info.memberInfos.ContainsKey(id)) { done = true; act(f, f.info.memberInfos[id]); }
        };
    }

    static int Casts(Fight fight, int skillId)
    {
        return fight.info.logs.OfType<SkillHitInfo>().Count(h => h.caster.id == 1 && h.skillInfo.templateId == skillId);
    }

    // Hero 31001, its fury full, loops its attack (1001) and skill 1013 and bursts (1012) in auto fight.
    // A burst ban, as the demo puts on its enemies (DIZZY_BURST) or a dizzy buff's command slot, keeps the burst back but not the skill;
    // the dizzy buff's skill slot keeps the skill back but not the burst.
    [Fact]
    public void ABurstBanBlocksTheBurstButNotTheSkills()
    {
        const string loop = "[{-1,1,0,2}]";
        Fight free = Play(new[] { 31001 }, 802, 6f, OnJoin(1, (f, m) => m.fury = m.attribute.maxFury), loop);
        Fight demoBan = Play(new[] { 31001 }, 802, 6f, OnJoin(1, (f, m) => { m.fury = m.attribute.maxFury; m[MemberInfo.DIZZY_BURST]++; }), loop);
        Fight commandBan = Play(new[] { 31001 }, 802, 6f, OnJoin(1, (f, m) => { m.fury = m.attribute.maxFury; AddBuff(m, BuffEffectType.DIZZY, "[{1,1,1,1,0}]", 600000); }), loop);
        Fight skillBan = Play(new[] { 31001 }, 802, 6f, OnJoin(1, (f, m) => { m.fury = m.attribute.maxFury; AddBuff(m, BuffEffectType.DIZZY, "[{1,1,1,0,1}]", 600000); }), loop);

        Assert.True(Casts(free, 1012) > 0 && Casts(free, 1013) > 0, Casts(free, 1012) + " bursts, " + Casts(free, 1013) + " skills");
        foreach (Fight banned in new[] { demoBan, commandBan })
        {
            Assert.Equal(0, Casts(banned, 1012));
            Assert.True(Casts(banned, 1013) > 0);
        }
        Assert.True(Casts(skillBan, 1012) > 0);
        Assert.Equal(0, Casts(skillBan, 1013));
    }

    // An immune buff (0: skill immunity and 霸体) leaves its member to be seen, while no hit hurts it; when it is over, the hits land.
    [Fact]
    public void AnImmuneBuffLeavesItsMemberVisibleAndUnhurt()
    {
        bool alwaysVisible = true;
        int hitsWhileImmune = -1, immuneFrom = -1;
        Action<Fight> immune = OnJoin(8021, (f, m) => { AddBuff(m, BuffEffectType.IMMUNE, "[{0}]", 10000); immuneFrom = f.frames; });
        Fight fight = Play(new[] { 31001, 31002 }, 802, 6f, f =>
        {
            immune(f);
            if (immuneFrom < 0) return;
            alwaysVisible &= f.info.memberInfos[8021].visible;
            if (f.info.memberInfos[8021].buffInfo.GetAllBuffs().Count > 0) hitsWhileImmune = f.info.logs.OfType<SkillHitInfo>().Count(h => h.target.id == 8021 && h.isHit && !h.isImmune);
        });

        Assert.True(alwaysVisible);
        Assert.True(fight.frames > immuneFrom + 100);
        Assert.Equal(0, hitsWhileImmune);
        Assert.Contains(fight.hits, h => h.StartsWith("1>8021"));
        Assert.NotEqual(BattleState.IN, fight.model.battleState); // played to a result (won or lost: a close fight, the dice decide)
    }

    [Fact]
    public void TheSkillsTargetRuleChoosesWhomToHit()
    {
        // group 803: the boss (8031, hp 1500) and an imp (8032, hp 600); the skills pick by hp, lowest or highest first
        Fight lowest = Play(new[] { 31004 }, 803);
        Fight highest = Play(new[] { 31005 }, 803);

        Assert.StartsWith("1>8032", lowest.hits.First(h => h.StartsWith("1>")));
        Assert.StartsWith("1>8031", highest.hits.First(h => h.StartsWith("1>")));
    }

    [Fact]
    public void PauseHoldsThePlayAndAutoFightHastensIt()
    {
        int logsAtPause = 0;
        float restAtPause = 0;
        Fight paused = Play(new[] { 31001, 31002 }, 801, 6f, f =>
        {
            if (f.frames == 100) { f.model.battleRadioState = BattleRadioState.PAUSE; logsAtPause = f.info.logs.Count; restAtPause = f.info.battleRestTime; }
            if (f.frames == 300)
            {
                Assert.Equal(logsAtPause, f.info.logs.Count);
                Assert.Equal(restAtPause, f.info.battleRestTime);
                f.model.battleRadioState = BattleRadioState.PLAY;
            }
        });
        Fight auto = Play(new[] { 31001, 31002 }, 801, 6f, f => { if (f.frames == 0) f.model.battleControllType = BattleControllType.AUTO; });

        Assert.Equal(1, paused.model.lastBattleResult);
        Assert.Equal(1, auto.model.lastBattleResult);
        float normalRate = (90 - paused.info.battleRestTime) / (paused.frames - 200);
        float autoRate = (90 - auto.info.battleRestTime) / auto.frames;
        Assert.True(autoRate > normalRate * 1.3f, autoRate + " vs " + normalRate);
    }

    [Fact]
    public void EnemiesOutOfReachEndTheBattleLostByTimeOut()
    {
        Fight fight = Play(new[] { 31001 }, 802, 2000f);

        Assert.Equal(0, fight.model.lastBattleResult);
        Assert.Equal(BattleLoseType.TIMEOUT, fight.model.lastBattleLoseType);
        Assert.Empty(fight.hits);
    }

    // The first login (login_count 1) plays the demo battle from DemoBattleHeroTemplate rows: at its talk time 圣骑士 pauses the battle
    // for the DemoTalk1 guide's talks, a click goes on; the ranger's cast time brings the CastDemoSpell tip over its skill glow, a click
    // on it goes on; the battle ends and the castle follows.
    [Fact]
    public void FirstLoginPlaysTheDemoBattleThenEntersTheCastle()
    {
        const string b = "UI Root/ui_battle/ui/BattleMainView/mainPanel/heroPanel", talk = "UI Root/ui_battle/ui/TalkView", tip = "UI Root/message/GuideView/GuideDescPanel";
        string output = GameRun.Play("assets/scenarios/demo.json", CastleTests.Start(
            "wait " + talk + " 1000", "dump " + b, "frames 60", "dump " + b, "dump " + talk, "click UI Root/ui_battle/ui/coverPanel", "frames 60",
            "click UI Root/ui_battle/ui/coverPanel", "wait " + tip + "/glow 1000", "frames 5", "dump " + tip, "click " + tip + "/glow",
            "wait UI Root/ui_battle/ui/MainView/MainPanel/TopLeft 3000", "dump UI Root/ui_battle/ui/MainView/MainPanel/TopLeft"));
        string[] battle = output.Split("heroPanel\n");
        Assert.Equal(2, battle[1].Split("lv \"10\"").Length - 1);
        Assert.Matches(@"hp \(0\.\d+\)", battle[1]);
        Assert.Equal(battle[1], battle[2].Substring(0, battle[2].IndexOf("TalkView")));
        Assert.Contains("talkLabel \"骷髅大军来袭，守住这里！\"\n  talkName \"狂战士\"", output);
        Assert.Contains("dialogTxt \"大招准备好了，点这里释放\"\n      model\n  glow", output);
        Assert.Contains("txt_name \"player1\"", output);
    }
}
