/*
 * Runs one battle: it owns a MemberManager and the per-concern managers built around it, loads
 * members gradually across frames, advances everything on a fixed 0.04-second step, and settles
 * the result. Update first parses one member per call from battleInfo into _cacheList1, then hands
 * one cached member per call to _memberManager, then places both sides with SetupStands, and only
 * after that ticks the managers while playing. Members reach the other managers through the
 * "add_member" and "del_memeber" listeners on _memberManager, and each member's own "life_change",
 * "life_cycle_change" and "skill_summon" events drive deaths, battle results, teardown and
 * summons. Play, Pause, Stop and speed are forwarded to the managers, and ConfigManager and
 * ConfigModel must run before the first Update, which reads _battleModel straight away.
 */
using Interface.Base;
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace Battle
{
    public class BattleMain : Radio, Interface.Base.ITick
    {
        /// <summary>
        /// Set through ConfigManager; passed on to the member, action, effect and UI managers, and
        /// used directly here only to load summon models.
        /// </summary>
        private Manager _manager;

        /// <summary>
        /// Supplies battleInfo (member parsing, rest time, result and lose type) and receives
        /// EndBattle; must be set through ConfigModel before Update runs.
        /// </summary>
        private BattleModel _battleModel;
        private SoundModel _soundModel;

        /// <summary>
        /// Most managers are built on _memberManager, and the buff manager only on _actionManager;
        /// audio and UI take neither.
        /// </summary>
        private MemberManager _memberManager;
        private ActionManager _actionManager;
        private BurstManager _burstManager;
        private AttackManager _attackManager;
        private NegativeManager _negativeManager;
        private AIManager _aiManager;
        private EffectManager _effectManager;
        private BuffManager _buffManager;
        private UIManager _uiManager;
        private AudioManager _audioManager;

        /// <summary>
        /// _initialized1 becomes true once ParseNext yields null, _initialized2 once every cached
        /// member has been added and stands are placed; together they select the phase Update runs.
        /// </summary>
        private bool _initialized1;
        private bool _initialized2;
        /// <summary>
        /// Members parsed but not yet added: filled during the first loading phase and drained from
        /// the front, one per Update, in the second.
        /// </summary>
        private List<MemberInfo> _cacheList1;

        /// <summary>
        /// Frame time gathered toward the next 0.04-second step; it is reset to zero rather than
        /// reduced, so any time over 0.04 is dropped.
        /// </summary>
        private float _tick;

        /// <summary>
        /// Builds the managers in dependency order: the action manager before those that take it,
        /// and the burst manager last because it takes five of the others.
        /// </summary>
        public BattleMain()
        {
            _memberManager = new MemberManager();
            _actionManager = new ActionManager(_memberManager);
            _effectManager = new EffectManager(_memberManager);
            _aiManager = new AIManager(_memberManager, _actionManager);
            _attackManager = new AttackManager(_memberManager, _actionManager);
            _negativeManager = new NegativeManager(_memberManager, _actionManager);
            _buffManager = new BuffManager(_actionManager);

            _burstManager = new BurstManager(_memberManager, _actionManager, _effectManager,
                _aiManager, _attackManager, _buffManager);

            _audioManager = new AudioManager();
            _uiManager = new UIManager();

            _cacheList1 = new List<MemberInfo>();

            // Camera.main must exist when a BattleMain is constructed, as both camera helpers are
            // bound to its transform here.
            CameraHelper.inst.Config(Camera.main.transform);
            BattleCamera.inst.Config(Camera.main.transform);

            // Listeners are attached before any member can be added, so no add or delete event
            // from _memberManager goes unheard.
            AddInitialEvent();
        }

        #region config

        /// <summary>
        /// In this class only these four sub-managers receive the manager; the rest never get it.
        /// </summary>
        public void ConfigManager(Manager manager)
        {
            _manager = manager;
            _memberManager.ConfigManager(_manager);
            _actionManager.ConfigManager(_manager);
            _effectManager.ConfigManager(_manager);
            _uiManager.ConfigManager(_manager);
        }

        /// <summary>
        /// Only the UI manager gets the battle model and only the audio manager gets the sound
        /// model.
        /// </summary>
        public void ConfigModel(BattleModel battleModel, SoundModel soundModel)
        {
            _battleModel = battleModel;
            _soundModel = soundModel;
            _uiManager.ConfigModel(_battleModel);
            _audioManager.ConfigModel(_soundModel);
        }

        #endregion

        /// <summary>
        /// Resets the loading phases and the step timer for a new battle; it does not clear members
        /// already held by the managers. forceStatic stays set until loading finishes, silentMode
        /// until RemoveAll.
        /// </summary>
        public void Setup()
        {
            _initialized1 = false;
            _initialized2 = false;
            _cacheList1.Clear();

            _tick = 0;

            UIPanel.forceStatic = true;
            UIPanel.silentMode = true;
        }

        private void SetupStands(int side)
        {
            // Members are ordered by stand before placement, and each one's index in this order
            // becomes its new stand below.
            List<MemberInfo> list = _memberManager.GetMemberInfoList(side);
            list.Sort(MemberInfo.sort_by_stand(true));
            // The leader is the member whose id equals its leaderId; its index in the sorted list
            // is the anchor row for the formation.
            MemberInfo leaderInfo = list.Find((MemberInfo info) => { return info.id == info.leaderId; });
            int leaderStand = list.IndexOf(leaderInfo);
            Vector3 leaderLoc = leaderInfo.position;
            Vector3 leaderDir = leaderInfo.dir;
            // offsetDir is the horizontal perpendicular to the leader's facing: with leaderDir
            // (0,0,1), Cross gives (-1,0,0) and the negation gives (1,0,0).
            Vector3 offsetDir = -Vector3.Cross(leaderDir, Vector3.up).normalized;
            float lineRange = 3f;
            float stepRange = 2f;

            // start is chosen so the formula below puts index leaderStand exactly on leaderLoc for
            // side 1, because the leaderStand*stepRange term and the odd-index sideways shift
            // cancel. Example: leader at index 1 at the origin facing (0,0,1) gives start
            // (-3,0,2); index 0 lands at (-3,0,2), index 1 at (0,0,0), index 2 at (-3,0,-2).
            Vector3 start = leaderLoc + leaderDir*leaderStand*stepRange -
                            (leaderStand%2 == 1 ? offsetDir : Vector3.zero)*lineRange;
            for (int i = 0; i < list.Count; i++)
            {
                // A member with stand -1 keeps its current position instead of taking a slot,
                // though its stand is still overwritten with its sorted index below.
                if (list[i].stand != -1)
                {
                    // Rows step backward along the leader's facing 2 units apart, with odd indices
                    // shifted 3 units along offsetDir; side 2 is shifted a further 3 units the
                    // other way, so its leader ends 3 units from its own position. Each slot is
                    // then snapped to the nearest walkable point.
                    Vector3 stand = start - leaderDir*i*stepRange +
                                    (i%2 == 1 ? offsetDir : Vector3.zero)*lineRange -
                                    (side == 2 ? offsetDir*lineRange : Vector3.zero);
                    list[i].standLoc = SceneStepManager.inst.GetClosestWalkablePoint(stand);
                }
                else
                {
                    list[i].standLoc = list[i].position;
                }
                list[i].stand = i;
                list[i].position = list[i].standLoc;
                list[i].rotation = Quaternion.LookRotation(list[i].dir, Vector3.up);
                // Only members with lifeCycle set have their view moved and are marked ready; the
                // others get the new position and rotation on their info alone.
                if (list[i].lifeCycle)
                {
                    Member member = _memberManager.GetValue(list[i]);
                    if (member != null)
                    {
                        GameObject go = member.view;
                        if (go != null)
                        {
                            go.transform.position = list[i].position;
                            go.transform.rotation = list[i].rotation;
                        }
                    }
                    list[i].ready = true;
                }
            }
        }

        /// <summary>
        /// Each call does at most one unit of work: during loading a single parse or a single add,
        /// so a long roster is spread over many frames before the battle starts ticking.
        /// </summary>
        public override void Update(int count, float deltaTime)
        {
            if (!_initialized1)
            {
                // Parsing continues one member per call until ParseNext returns null.
                MemberInfo memberInfo = _battleModel.battleInfo.ParseNext();
                if (memberInfo != null)
                {
                    _cacheList1.Add(memberInfo);
                }
                else
                {
                    _initialized1 = true;
                }
            }
            else if (!_initialized2)
            {
                if (_cacheList1.Count > 0)
                {
                    // Only _memberManager is given the member here; AddMember, the "add_member"
                    // listener, is what registers it with the other managers.
                    _memberManager.Add(_cacheList1[0]);
                    _cacheList1.RemoveAt(0);
                }
                else
                {
                    // Stands are placed only after every cached member has been added, so both
                    // sides' lists are complete; forceStatic is released at the same point.
                    _initialized2 = true;
                    SetupStands(1);
                    SetupStands(2);
                    UIPanel.forceStatic = false;
                }
            }
            else if (playing)
            {
                // The simulation always steps by a fixed 0.04 seconds and at most once per call:
                // with frames of about 0.0167 s a step fires every third call and about 0.008 s is
                // discarded each time. Speed is applied through each manager's speed, not by
                // scaling the step.
                _tick += deltaTime;
                if (_tick >= 0.04f)
                {
                    _tick = 0;
                    // The rest timer only counts down while positive, so a battle starting at 0 or
                    // below never times out. It drops by 0.04*speed per step, for example 0.08 at
                    // speed 2; on reaching 0 it is clamped, TimeOutQuit runs and this step's
                    // manager updates are skipped.
                    if (_battleModel.battleInfo.battleRestTime > 0)
                    {
                        _battleModel.battleInfo.battleRestTime -= 0.04f*speed;
                        if (_battleModel.battleInfo.battleRestTime <= 0)
                        {
                            _battleModel.battleInfo.battleRestTime = 0;
                            TimeOutQuit();
                            return;
                        }
                    }
                    // Order within a step: members, then AI, actions, effects, attacks, bursts,
                    // negative skills, buffs and audio; the UI manager is not ticked here.
                    _memberManager.Update(count, 0.04f);
                    _aiManager.Update(count, 0.04f);
                    _actionManager.Update(count, 0.04f);
                    _effectManager.Update(count, 0.04f);
                    _attackManager.Update(count, 0.04f);
                    _burstManager.Update(count, 0.04f);
                    _negativeManager.Update(count, 0.04f);
                    _buffManager.Update(count, 0.04f);

                    _audioManager.Update(count, 0.04f);
                }
            }
        }

        /// <summary>
        /// Only the setter is overridden and the getter is Radio's; the new value is copied to
        /// every manager except the UI manager.
        /// </summary>
        public override float speed
        {
            set
            {
                base.speed = value;
                _memberManager.speed = base.speed;
                _aiManager.speed = base.speed;
                _actionManager.speed = base.speed;
                _effectManager.speed = base.speed;
                _attackManager.speed = base.speed;
                _burstManager.speed = base.speed;
                _negativeManager.speed = base.speed;
                _buffManager.speed = base.speed;
                _audioManager.speed = base.speed;
            }
        }

        /// <summary>
        /// base.Play sets playing only when Radio's pause count falls to zero, so after two Pause
        /// calls a single Play leaves everything paused; the managers are played only once the
        /// battle itself is playing.
        /// </summary>
        public override void Play()
        {
            base.Play();
            if (playing)
            {
                _memberManager.Play();
                _aiManager.Play();
                _actionManager.Play();
                _effectManager.Play();
                _attackManager.Play();
                _burstManager.Play();
                _negativeManager.Play();
                _uiManager.Play();
                _buffManager.Play();
                _audioManager.Play();
            }
        }

        /// <summary>
        /// Managers are paused only if the pause took effect; after Stop, Radio ignores Pause, so
        /// pausing stays false and nothing is forwarded.
        /// </summary>
        public override void Pause()
        {
            base.Pause();
            if (pausing)
            {
                _memberManager.Pause();
                _aiManager.Pause();
                _actionManager.Pause();
                _effectManager.Pause();
                _attackManager.Pause();
                _burstManager.Pause();
                _negativeManager.Pause();
                _uiManager.Pause();
                _buffManager.Pause();
                _audioManager.Pause();
            }
        }

        /// <summary>
        /// Stops the per-concern managers first and _memberManager last, and removes the battle
        /// view instead of stopping the UI manager. RemoveAll calls this at teardown.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            _aiManager.Stop();
            _actionManager.Stop();
            _burstManager.Stop();
            _attackManager.Stop();
            _negativeManager.Stop();
            _effectManager.Stop();
            _buffManager.Stop();
            _audioManager.Stop();
            _memberManager.Stop();
            _uiManager.RemoveBattleView();
        }

        #region 事件

        /// <summary>
        /// The strings must match the event names _memberManager dispatches, including the
        /// "del_memeber" spelling, and RemoveInitialEvent uses the same pair.
        /// </summary>
        private void AddInitialEvent()
        {
            _memberManager.AddEventListener("add_member", AddMemberHandler);
            _memberManager.AddEventListener("del_memeber", DelMemberHandler);
        }

        private void RemoveInitialEvent()
        {
            _memberManager.RemoveEventListener("add_member", AddMemberHandler);
            _memberManager.RemoveEventListener("del_memeber", DelMemberHandler);
        }

        /// <summary>
        /// eventData is cast with as, so a payload that is not a MemberInfo reaches AddMember as
        /// null.
        /// </summary>
        private void AddMemberHandler(Interface.Base.IEvent e)
        {
            AddMember(e.eventData as MemberInfo);
        }

        /// <summary>
        /// Registers a member _memberManager has just taken: records it in battleInfo, creates its
        /// entry in every other manager, starts those entries if the battle is already playing, and
        /// subscribes to its events. The Member and burst controller may be absent and are
        /// null-checked; the action, effect, AI, attack, negative and buff entries are used without
        /// a check.
        /// </summary>
        private void AddMember(MemberInfo memberInfo)
        {
            _battleModel.battleInfo.AddMemberInfo(memberInfo);
            _actionManager.Add(memberInfo);
            _effectManager.Add(memberInfo);
            _aiManager.Add(memberInfo);
            _attackManager.Add(memberInfo);
            _burstManager.Add(memberInfo);
            _negativeManager.Add(memberInfo);
            _buffManager.Add(memberInfo);
            _audioManager.Add(memberInfo);
            _uiManager.Add(memberInfo);
            if (playing)
            {
                Member member = _memberManager.GetValue(memberInfo);
                if (member != null)
                {
                    member.Play();
                }
                _actionManager.GetValue(memberInfo).Play();
                _effectManager.GetValue(memberInfo).Play();
                _aiManager.GetValue(memberInfo).Play();
                _attackManager.GetValue(memberInfo).Play();
                BurstController burstController = _burstManager.GetValue(memberInfo);
                if (burstController != null)
                {
                    burstController.Play();
                }
                _negativeManager.GetValue(memberInfo).Play();
                _buffManager.GetValue(memberInfo).Play();
            }
            AddMemberInfoEvent(memberInfo);

            //加入的时候，战斗已经结束了
            if (_battleModel.battleInfo.battleResult != -1)
            {
                // battleResult is -1 while undecided; CheckBattleResult, ForceQuit and TimeOutQuit
                // set 0 or 1, so a member joining afterwards is settled at once.
                memberInfo.HandleEnd();
                //活着的强制进入结算状态，不准自己死掉，避免死了就不显示了
                if (memberInfo.lifeState != LifeState.DEAD)
                {
                    memberInfo.lifeCycle = false;
                }
            }
        }

        /// <summary>
        /// Tears a member down in the reverse of AddMember's order, ending with the action manager,
        /// then checks whether any member remains; battleInfo is not told of the removal here.
        /// </summary>
        private void DelMemberHandler(Interface.Base.IEvent e)
        {
            MemberInfo memberInfo = e.eventData as MemberInfo;
            DelMemberInfoEvent(memberInfo);
            _uiManager.Del(memberInfo);
            _audioManager.Del(memberInfo);
            _buffManager.Del(memberInfo);
            _burstManager.Del(memberInfo);
            _attackManager.Del(memberInfo);
            _negativeManager.Del(memberInfo);
            _aiManager.Del(memberInfo);
            _effectManager.Del(memberInfo);
            _actionManager.Del(memberInfo);

            CheckBattleEnd();
        }

        /// <summary>
        /// Each handler added here is removed by DelMemberInfoEvent, so the two lists must stay in
        /// step.
        /// </summary>
        private void AddMemberInfoEvent(MemberInfo memberInfo)
        {
            memberInfo.AddEventListener("life_change", MemberLifeChangeHandler);
            memberInfo.AddEventListener("life_cycle_change", LifeCycleChangeHandler);

            memberInfo.AddEventListener("skill_summon", SkillSummonHandler);
        }

        private void DelMemberInfoEvent(MemberInfo memberInfo)
        {
            memberInfo.RemoveEventListener("life_change", MemberLifeChangeHandler);
            memberInfo.RemoveEventListener("life_cycle_change", LifeCycleChangeHandler);

            memberInfo.RemoveEventListener("skill_summon", SkillSummonHandler);
        }

        #endregion

        #region 人物管理

        /// <summary>
        /// Same registration as AddMember but without recording the member in battleInfo and
        /// without settling a member that joins after the result; _memberManager is not given the
        /// member here.
        /// </summary>
        public void PupleAddMember(MemberInfo memberInfo)
        {
            _actionManager.Add(memberInfo);
            _effectManager.Add(memberInfo);
            _aiManager.Add(memberInfo);
            _attackManager.Add(memberInfo);
            _burstManager.Add(memberInfo);
            _negativeManager.Add(memberInfo);
            _buffManager.Add(memberInfo);
            _audioManager.Add(memberInfo);
            _uiManager.Add(memberInfo);
            if (playing)
            {
                Member member = _memberManager.GetValue(memberInfo);
                if (member != null)
                {
                    member.Play();
                }
                _actionManager.GetValue(memberInfo).Play();
                _effectManager.GetValue(memberInfo).Play();
                _aiManager.GetValue(memberInfo).Play();
                _attackManager.GetValue(memberInfo).Play();
                BurstController burstController = _burstManager.GetValue(memberInfo);
                if (burstController != null)
                {
                    burstController.Play();
                }
                _negativeManager.GetValue(memberInfo).Play();
                _buffManager.GetValue(memberInfo).Play();
            }
            AddMemberInfoEvent(memberInfo);
        }

        /// <summary>
        /// Same teardown as DelMemberHandler without the end-of-battle check that follows it there.
        /// </summary>
        public void PupleDelMember(MemberInfo memberInfo)
        {
            DelMemberInfoEvent(memberInfo);
            _uiManager.Del(memberInfo);
            _audioManager.Del(memberInfo);
            _buffManager.Del(memberInfo);
            _burstManager.Del(memberInfo);
            _attackManager.Del(memberInfo);
            _negativeManager.Del(memberInfo);
            _aiManager.Del(memberInfo);
            _effectManager.Del(memberInfo);
            _actionManager.Del(memberInfo);
        }

        #region 召唤系统

        /// <summary>
        /// Handles a cast's summon list in order: types 2 and 1 build a base info and queue it
        /// summonNums times for model loading, type 4 reshapes the caster in place and loads
        /// nothing, other types do nothing. Each entry's Trigger runs right after its loads are
        /// requested, and the whole action is marked over without waiting for the loads.
        /// </summary>
        private void SkillSummonHandler(Interface.Base.IEvent e)
        {
            SummonActionInfo info = e.eventData as SummonActionInfo;

            List<SkillSummonInfo> summonInfos = info.summonInfos;
            foreach (var skillSummonInfo in summonInfos)
            {
                SkillSummonEffect summonEffect = skillSummonInfo.summonEffect;

                //召唤对象
                List<BaseHeroInfo> objs = new List<BaseHeroInfo>();

                switch (summonEffect.summonType)
                {
                    case 2:
                        //召唤怪物
                        MonsterInfo monsterInfo = new MonsterInfo();
                        monsterInfo.id = skillSummonInfo.summonObjectId;
                        monsterInfo.monsterTemplate = summonEffect.monsterTemplate;
                        // The summoned monster's attributes come from its template alone, using
                        // the template's category, and its dynamic attributes are derived from
                        // them.
                        BattleAttribute attri1 = new BattleAttribute(monsterInfo.monsterTemplate.category);
                        attri1.AddRawAttribute(monsterInfo.monsterTemplate.attribute, true);
                        monsterInfo.battleAttribute = attri1;
                        monsterInfo.SetupDynamicAttribute();

                        // The same MonsterInfo instance is queued summonNums times, so every copy
                        // shares one id; a summonNums of 0 or less queues none.
                        for (int i = summonEffect.summonNums - 1; i >= 0; i--)
                        {
                            objs.Add(monsterInfo);
                        }
                        break;
                    case 1:
                        //召唤影子
                        BaseHeroInfo shadow = info.caster.typeInfo.baseInfo;
                        // A shadow copies the caster's own base info, so a caster without one
                        // summons nothing.
                        if (shadow != null)
                        {
                            BaseHeroInfo shadowHeroInfo = null;
                            switch (shadow.type)
                            {
                                case RoleConst.Type.Player:
                                    HeroInfo heroInfo = shadow as HeroInfo;
                                    // The shadow gets the summon id, the hero's template and
                                    // level, and a clone of the hero's attributes.
                                    HeroInfo shadowInfo1 = new HeroInfo(skillSummonInfo.summonObjectId,
                                        heroInfo.heroTemplate, 0);

                                    shadowInfo1.id = skillSummonInfo.summonObjectId;
                                    shadowInfo1.level = heroInfo.level;
                                    shadowInfo1.battleAttribute = heroInfo.battleAttribute.Clone();
                                    // hp and both attacks are scaled by shadowAttrubuteNumber; for
                                    // example 0.5 on a hero with 2000 hp gives a 1000-hp shadow.
                                    // Other attributes are copied unchanged.
                                    shadowInfo1.battleAttribute.hp *= summonEffect.shadowAttrubuteNumber;
                                    shadowInfo1.battleAttribute.physical_attack *= summonEffect.shadowAttrubuteNumber;
                                    shadowInfo1.battleAttribute.magical_attack *= summonEffect.shadowAttrubuteNumber;
                                    shadowInfo1.SetupDynamicAttribute();

                                    // Skill entries are copied key by key into the shadow's own
                                    // map, so the hero's map object is not shared.
                                    foreach (KeyValuePair<int, HeroSkillInfo> valuePair in heroInfo.skillMap)
                                    {
                                        shadowInfo1.skillMap[valuePair.Key] = valuePair.Value;
                                    }

                                    shadowHeroInfo = shadowInfo1;
                                    break;
                                case RoleConst.Type.Monster:
                                    MonsterInfo parentInfo = shadow as MonsterInfo;
                                    MonsterInfo monster = new MonsterInfo();
                                    monster.id = skillSummonInfo.summonObjectId;
                                    monster.monsterTemplate = parentInfo.monsterTemplate;
                                    monster.battleAttribute = parentInfo.battleAttribute.Clone();
                                    monster.battleAttribute.hp *= summonEffect.shadowAttrubuteNumber;
                                    monster.battleAttribute.physical_attack *= summonEffect.shadowAttrubuteNumber;
                                    monster.battleAttribute.magical_attack *= summonEffect.shadowAttrubuteNumber;
                                    monster.SetupDynamicAttribute();

                                    shadowHeroInfo = monster;
                                    break;
                            }

                            // A base info of any other type leaves shadowHeroInfo null and summons
                            // nothing; otherwise the one instance is queued summonNums times, as
                            // in case 2.
                            if(shadowHeroInfo!=null)
                            for (int i = summonEffect.summonNums - 1; i >= 0; i--)
                            {
                                objs.Add(shadowHeroInfo);
                            }
                        }
                        break;
                    // Type 4 changes the caster instead of creating a member: each property it
                    // replaces is first saved into memberShapeShiftInfo, and objs stays empty so
                    // no model is loaded.
                    case 4:
                        MemberInfo hero = info.caster;
                        HeroTemplate heroTemplate = summonEffect.heroTemplate;

                        MemberShapeShiftInfo memberShapeShiftInfo = new MemberShapeShiftInfo();
                        memberShapeShiftInfo.furySpeed = summonEffect.furySpeed;
                        //变形
                        memberShapeShiftInfo.modelId = hero.originModelId;
                        // Both the original and current model ids now point at the template model;
                        // the pre-shift original survives only in memberShapeShiftInfo.modelId.
                        hero.currentModelId = hero.originModelId = heroTemplate.model;

                        //技能变形
                        memberShapeShiftInfo.activeSkills = hero.skillInfo.GetActiveSkills();
                        memberShapeShiftInfo.negativeSkills = hero.skillInfo.GetNegativeSkills();
                        // The skill set is replaced outright: existing skills are saved and
                        // cleared, then the template's skill_list is parsed, actionType 3 going in
                        // as a negative skill and everything else as active. The "add_skill" event
                        // is sent once after the whole swap.
                        hero.skillInfo.Clear();
                        List<ISkillInfo> hisSkillInfos = Singleton<SkillParser>.inst.ParseSkills(heroTemplate.skill_list);
                        foreach (ISkillInfo hisSkillInfo in hisSkillInfos)
                        {
                            if (hisSkillInfo.actionType == 3)
                            {
                                hero.skillInfo.AddSkill(hisSkillInfo as INegativeSkillInfo);
                            }
                            else
                            {
                                hero.skillInfo.AddSkill(hisSkillInfo as IActiveSkillInfo);
                            }
                        }
                        hero.skillInfo.DispatchEvent(new MemberSkillEvent("add_skill", null));

                        //技能循环
                        memberShapeShiftInfo.loopInfo = hero.loopInfo;
                        // The new loop is parsed from the template's action_sequence limited to
                        // the active skill types just added, so it must come after the skill swap.
                        hero.loopInfo = new SkillLoopInfo();
                        hero.loopInfo.Parse(heroTemplate.action_sequence, hero.skillInfo.GetActiveSkillTypes().ToArray());

                        //攻击距离
                        memberShapeShiftInfo.attackDistance = hero.attackDistance;
                        // attack_distance is stored scaled by 10000; for example 25000 becomes
                        // 2.5.
                        hero.attackDistance = heroTemplate.attack_distance/10000f;

                        //属性
                        BattleAttribute attri = new BattleAttribute(hero.attribute.category);
                        // The shift's stats are added as an extra attribute layer rather than
                        // replacing the base, and the code AddAttribute returns is kept with the
                        // shift info.
                        attri.AddRawAttribute(summonEffect.attributeRaw, true);
                        int attributeCode = hero.attribute.AddAttribute(attri);
                        memberShapeShiftInfo.attributeCode = attributeCode;

                        //AI切换
                        memberShapeShiftInfo.originAIInfo = hero.originAiInfo;
                        // The new AI carries a ShapeShiftTickHandler under MemberAIInfo.shapeShift
                        // and becomes both current and origin AI; the previous origin is kept in
                        // originAIInfo.
                        IMemberAIInfo shapeShiftAi = AICreator.CreateAIInfo(summonEffect.summonAI);
                        //添加变身恢复状态
                        shapeShiftAi.common_solid.Add(MemberAIInfo.shapeShift, new ShapeShiftTickHandler());
                        hero.currentAIInfo = hero.originAiInfo = shapeShiftAi;

                        // Fury is set to 1000 as part of the transformation.
                        hero.fury = 1000f;
                        hero.shapeShiftInfo = memberShapeShiftInfo;
                        break;
                    default:
                        break;
                }

                //构造召唤对象
                foreach (BaseHeroInfo monsterInfo1 in objs)
                {
                    // The model id range picks the loader: 30000 and above load as a character,
                    // 10000 to 29999 as an effect, and lower ids are logged and skipped. The
                    // callback captures info.to and the caster's rotation as they are at request
                    // time.
                    if (monsterInfo1.modelId >= 30000)
                    {
                        _manager.resourceManager.GetCharactor(monsterInfo1.modelId,
                            SummonLoadCallBack(summonEffect, info.caster, monsterInfo1, info.to,
                                info.caster.rotation));
                    }
                    else if (monsterInfo1.modelId >= 10000)
                    {
                        _manager.resourceManager.GetEffect(monsterInfo1.modelId, SummonLoadCallBack(
                                summonEffect, info.caster, monsterInfo1, info.to,
                                info.caster.rotation));
                    }
                    else
                    {
                        DebugUtil.LogError("Model id not exist: Summon load model id is not exist, " + monsterInfo1.modelId);
                    }
                }

                // Trigger runs whether or not any load was started for this entry.
                skillSummonInfo.Trigger();
            }

            // Marks the summon action finished without waiting for pending loads.
            info.SetStateOver();
        }

        /// <summary>
        /// 召唤加载回调方法
        /// </summary>
        private GameObjectLoadHandler SummonLoadCallBack(SkillSummonEffect summonEffect,
            MemberInfo master, BaseHeroInfo monsterInfo, Vector3 position, Quaternion rotation)
        {
            // The returned handler runs once the model is loaded and turns it into a member of the
            // caster's team, with the same leaderId and side and master set to the caster.
            // masterOffset is measured from where the caster stands when the load finishes, which
            // may differ from when it was requested.
            return delegate(GameObject gameObject)
                       {
                           gameObject.SetActive(true);
                           gameObject.name = monsterInfo.id.ToString();
                           gameObject.transform.position = position;
                           gameObject.transform.rotation = rotation;

                           MemberInfo info = _battleModel.battleInfo.ParseBaseInfo(monsterInfo, master.leaderId, master.side);
                           // Summons never go through the stand placement done during loading and
                           // are marked ready immediately.
                           info.allReadyDelay = info.ready = true;
                           info.master = master;

                           info.masterOffset = position - master.position;

                           SummonTypeInfo stInfo = new SummonTypeInfo(monsterInfo, summonEffect.summonType);

                           // A summonTime of 0 means no time limit, stored as float.MaxValue;
                           // duration and lifeTime start at the same value.
                           float t = summonEffect.summonTime == 0 ? float.MaxValue : summonEffect.summonTime;
                           stInfo.duration = stInfo.lifeTime = t;
                           info.typeInfo = stInfo;

                           //AI切换
                           IMemberAIInfo summonAi = AICreator.CreateAIInfo(summonEffect.summonAI);
                           // Each summon gets a fresh AI built from summonAI with a
                           // SummonTickHandler under MemberAIInfo.summonType, set as both origin
                           // and current AI.
                           summonAi.common_solid.Add(MemberAIInfo.summonType, new SummonTickHandler());
                           info.originAiInfo = info.currentAIInfo = summonAi;

                           switch (stInfo.summonType)
                           {
                                // Shadows (type 1) are drawn with a blue tint at alpha 0.8; other
                                // types keep their default shader.
                                case 1:
                                    //变色
                                    UnlitTintAlphaShaderInfo shaderInfo = new UnlitTintAlphaShaderInfo();
                                    shaderInfo.color = new Color(40f / 255, 40f / 255, 1f, .8f);
                                    info.currentShaderInfo = info.originShaderInfo = shaderInfo;

                                    //隐式
                                    info[4]++;
                                    info[5]++;
                                    break;
                           }
                           // The summon joins through _memberManager.Add, the same call Update
                           // uses for loaded members.
                           _memberManager.Add(info);

                           return;
                       };
        }

        #endregion

        #endregion

        #region 战斗结算

        /// <summary>
        /// Reacts to a member's lifeState change: CORPSE queues a death action carrying its revive
        /// action, DEAD plays any last-breath skill, then the death, then checks the result; LIVE
        /// does nothing.
        /// </summary>
        private void MemberLifeChangeHandler(Interface.Base.IEvent e)
        {
            MemberInfo memberInfo = e.target as MemberInfo;
            switch (memberInfo.lifeState)
            {
                case LifeState.LIVE:
                    break;
                case LifeState.CORPSE:
                    //以死亡的动作出现
                    ActionController actionController = _actionManager.GetValue(memberInfo);
                    actionController.AddAction(new DeadActionPackage(memberInfo,
                        memberInfo.reviveInfo.GetReviveAction(memberInfo)));
                    break;
                case LifeState.DEAD:
                    //临终释放的动作行为
                    AtskActionPackage atskActionPackage = null;
                    IActiveSkillInfo deadSkillInfo = memberInfo.deadSkillInfo;
                    if (deadSkillInfo != null)
                    {
                        List<MemberInfo> targets;
                        // Target type 10 hits only the dying member; any other type selects
                        // targets around its position within the skill's cast area.
                        if (deadSkillInfo.skillTargetInfo.type == 10)
                        {
                            targets = new List<MemberInfo> {memberInfo};
                        }
                        else
                        {
                            targets = _memberManager.SelectTarget(memberInfo,
                                memberInfo.position, deadSkillInfo.castArea,
                                deadSkillInfo.skillTargetInfo, deadSkillInfo.hitType);
                        }

                        // The dead skill is cast only if it has at least one target and its raw
                        // data parses; otherwise only the death action is queued.
                        if (targets.Count > 0)
                        {
                            ActionInfoRaw actionInfoRaw =
                                Singleton<SkillActionParser>.inst.Parse(deadSkillInfo.raw);
                            if (actionInfoRaw != null)
                            {
                                AtskDynamicInfo dynamicInfo = new AtskDynamicInfo();
                                dynamicInfo.skillInfo = deadSkillInfo;
                                dynamicInfo.caster = memberInfo;
                                dynamicInfo.targets = targets;
                                dynamicInfo.centerProxy = _memberManager.GetCrowdCenterProxy();
                                ActionInfo actionInfo = actionInfoRaw.ParseToAction();
                                atskActionPackage = new AtskActionPackage(memberInfo, actionInfo);

                                atskActionPackage.SetDynamic(dynamicInfo);
                                atskActionPackage.weak = true;

                                // The cast is announced through SkillCastInfo.Trigger as soon as
                                // the package is built, before it is queued.
                                SkillCastInfo skillCastInfo = new SkillCastInfo(memberInfo, deadSkillInfo);
                                skillCastInfo.Trigger();
                            }
                        }
                    }

                    DeadActionPackage deadActionPackage = new DeadActionPackage(memberInfo);
                    ActionController controller = _actionManager.GetValue(memberInfo);
                    if (atskActionPackage != null)
                    {
                        // The death action is chained to follow the skill package; without a skill
                        // it is queued directly.
                        atskActionPackage.PushNextPackage(deadActionPackage);
                        controller.AddAction(atskActionPackage);
                    }
                    else
                    {
                        controller.AddAction(deadActionPackage);
                    }
                    //清除临终技能
                    memberInfo.deadSkillInfo = null;

                    // Every DEAD change rechecks the result, so the death that first leaves a side
                    // with no one alive decides the battle.
                    CheckBattleResult(memberInfo);
                    break;
            }
        }

        /// <summary>
        /// Any member's lifecycle change triggers this check, and RemoveAll runs when
        /// GetTeamLifeCycleStatus(0) reports false.
        /// </summary>
        private void LifeCycleChangeHandler(Interface.Base.IEvent e)
        {
            bool status0 = _memberManager.GetTeamLifeCycleStatus(0);
            if (!status0)
            {
                RemoveAll();
            }
        }

        /// <summary>
        /// Derives the outcome from the two sides' alive status: both alive leaves result -1; only
        /// side 1 alive gives result 1 and side 1 wins; every other case, including both sides
        /// down, gives result 0, side 2 wins and the lose type is NORMAL.
        /// </summary>
        private void CheckBattleResult(MemberInfo deadInfo)
        {
            bool alive1 = _memberManager.GetTeamAliveStatus(1);
            bool alive2 = _memberManager.GetTeamAliveStatus(2);

            int result = -1;
            int winSide = 0;
            BattleLoseType type = BattleLoseType.NONE;
            if (alive1 && alive2)
            {

            }
            else if (alive1 && !alive2)
            {
                //team1 win
                result = 1;
                winSide = 1;
                // The camera plays its last-death shot on the member that just died, and only when
                // side 1 wins.
                Member member = _memberManager.GetValue(deadInfo);
                CameraHelper.inst.DoLastDeadAction(member.view.transform);
            }
            else
            {
                //team2 win
                result = 0;
                winSide = 2;
                type = BattleLoseType.NORMAL;
            }

            if (result != -1)
            {
                _battleModel.battleInfo.battleResult = result;
                _battleModel.battleInfo.battleLoseType = type;

                // Side 0 here spans both sides, which is why winners are picked by side below;
                // every living or corpse member is settled, and winners other than summons also
                // get a win action through AddShiftAction.
                List<MemberInfo> list = _memberManager.GetMemberInfoList(
                    0, LifeState.LIVE, LifeState.CORPSE);
                foreach (MemberInfo memberInfo in list)
                {
                    memberInfo.HandleEnd();
                    if (memberInfo.side == winSide && memberInfo.typeInfo.type != BattleMemberType.SUMMON)
                    {
                        _actionManager.GetValue(memberInfo).AddShiftAction(new WinActionPackage(memberInfo));
                    }
                }
            }
        }

        /// <summary>
        /// Tears the battle down: restores the UIPanel flags, clears the cache, stops all managers,
        /// moves the winning team onto reachable ground, then settles, disposes and deletes every
        /// member.
        /// </summary>
        private void RemoveAll()
        {
            UIPanel.silentMode = false;
            UIPanel.forceStatic = false;
            UIPanel.mUpdateFrame = -1;

            _cacheList1.Clear();

            Stop();
            // Team 1 is chosen only for result 1; result 0 or -1 picks team 2.
            int team = _battleModel.battleInfo.battleResult == 1 ? 1 : 2;
            List<MemberInfo> list = _memberManager.GetMemberInfoList(team);
            MemberInfo leader = _memberManager.GetLeader(team);
            Member member = _memberManager.GetValue(leader);
            // Nothing is repositioned when the leader has no Member, but the settlement below
            // still runs.
            if (member != null)
            {
                //获取一个离领袖最近的地点
                Vector3 winLocation =
                    SceneStepManager.inst.GetClosestWalkablePoint(leader.position);

                //让领袖移动到能走到的点上
                if (leader.lifeState == LifeState.LIVE)
                {
                    // The leader is moved only while LIVE; teammates are moved only when alive and
                    // unable to walk to winLocation, and then onto that same point.
                    member.view.transform.position = winLocation;
                }

                //让余下的队员移动到走得到的点上
                foreach (MemberInfo info in list)
                {
                    if (info.lifeState == LifeState.LIVE)
                    {
                        if (!SceneStepManager.inst.IsWalkable(info.position, winLocation))
                        {
                            Member m = _memberManager.GetValue(info);
                            if (m != null)
                            {
                                m.view.transform.position = winLocation;
                            }
                        }
                    }
                }
            }

            List<MemberInfo> all = _memberManager.GetMemberInfoList(
                0);
            foreach (MemberInfo memberInfo in all)
            {
                // Every member on both sides is settled, its Member disposed when present, and
                // removed from _memberManager; if that removal raises "del_memeber",
                // DelMemberHandler runs and the last removal ends the battle through
                // CheckBattleEnd.
                memberInfo.SettleAll();
                Member mf = _memberManager.GetValue(memberInfo);
                if (mf != null)
                {
                    mf.Dispose();
                }
                _memberManager.Del(memberInfo);
            }
        }

        /// <summary>
        /// Ends the battle through the model only when the list for side 0, spanning all members,
        /// is empty.
        /// </summary>
        private void CheckBattleEnd()
        {
            List<MemberInfo> all = _memberManager.GetMemberInfoList(
                0);
            if (all.Count == 0)
            {
                _battleModel.EndBattle();
            }
        }

        #endregion

        #region 撤退战斗

        /// <summary>
        /// A forced quit counts as a loss for side 1: result 0 with lose type FORCE_QUIT.
        /// </summary>
        public void ForceQuit()
        {
            _battleModel.battleInfo.battleResult = 0;
            _battleModel.battleInfo.battleLoseType = BattleLoseType.FORCE_QUIT;
            ActiveQuit();
        }

        /// <summary>
        /// Called from Update when the rest timer runs out; also a side-1 loss, with lose type
        /// TIMEOUT.
        /// </summary>
        public void TimeOutQuit()
        {
            _battleModel.battleInfo.battleResult = 0;
            _battleModel.battleInfo.battleLoseType = BattleLoseType.TIMEOUT;
            ActiveQuit();
        }

        /// <summary>
        /// Shared end of both quits: battleRadioState is set to PLAY and every living or corpse
        /// member is settled in place; unlike CheckBattleResult, no win actions are queued.
        /// </summary>
        private void ActiveQuit()
        {
            _battleModel.battleRadioState = BattleRadioState.PLAY;
            List<MemberInfo> list = _memberManager.GetMemberInfoList(
                0, LifeState.LIVE, LifeState.CORPSE);
            foreach (MemberInfo memberInfo in list)
            {
                memberInfo.HandleEnd();
                if (memberInfo.lifeState != LifeState.DEAD)
                {
                    //活着的强制进入结算状态，不准自己死掉，避免死了就不显示了
                    memberInfo.lifeCycle = false;
                }
            }
        }

        #endregion
    }
}
