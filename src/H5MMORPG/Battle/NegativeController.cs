/*
 * Runs a member's passive skill effects, each one a Negative kept in NegativeController's list.
 * The controller creates a passive for each SkillNegativeInfo the member holds, both at
 * construction and whenever ADD_NEGATIVE fires, and picks the subclass from the effect type before
 * playing it and adding it to the list. Persistent passives keep a buff or an attribute bonus on a
 * set of targets that is recomputed on every member life change. Conditional passives listen for
 * hit, hp, death or teammate-cast events and then fire a skill built from templates, while two
 * marker passives only set revive data or on-death skill data on the member. DEL_NEGATIVE stops
 * the matching passive, and the next Update removes stopped passives from both the list and the
 * member's negative info.
 */
using Interface.Base;
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Battle
{
    /**
     * 注意此处类继承 Radio
     * Radio不使用单位时间
     * 指定时间播                                                       
     * **/
    public class Negative : Radio
    {
        /// <summary>
        /// _memberInfo is the owner of the passive; _negativeInfo is the entry it was built from,
        /// and FindNegative uses it as the lookup key.
        /// </summary>
        protected MemberInfo _memberInfo;
        protected SkillNegativeInfo _negativeInfo;

        public Negative(MemberInfo memberInfo, SkillNegativeInfo negativeInfo)
        {
            _memberInfo = memberInfo;
            _negativeInfo = negativeInfo;
        }

        public MemberInfo memberInfo
        {
            get { return _memberInfo; }
        }

        public SkillNegativeInfo negativeInfo
        {
            get { return _negativeInfo; }
        }

        /// <summary>
        /// The base class reports NONE. Subclasses override it, and both marker passives below also
        /// report CONDITION, so type alone does not tell them apart from ConditionNegative.
        /// </summary>
        public virtual NegativeType type
        {
            get
            {
                return NegativeType.NONE;
            }
        }
    }

    /// <summary>
    /// Fires a skill from templates when a condition occurs. The constructor subscribes to exactly
    /// one event, chosen by conditionType, and Stop unsubscribes that same one; any other value,
    /// including 3, subscribes to nothing. ConfigManager must be called before a trigger that needs
    /// normal target selection.
    /// </summary>
    public class ConditionNegative : Negative
    {
        private MemberManager _memberManager;
        private ActionController _actionController;

        private SkillConditionEffect _conditionEffect;

        public ConditionNegative(MemberInfo memberInfo, ActionController actionController, SkillNegativeInfo negativeInfo)
            : base(memberInfo, negativeInfo)
        {
            _actionController = actionController;

            SkillConditionEffect conditionEffect = negativeInfo.skillEffect as SkillConditionEffect;
            // The cast result is kept so the handlers can read the condition and trigger data
            // without casting again; it is null if the effect is not a SkillConditionEffect.
            _conditionEffect = conditionEffect;

            // Subscribing happens at construction rather than in Play, so the handlers are live as
            // soon as the object exists.
            AddConditionEvent();
        }

        public void ConfigManager(MemberManager memberManager)
        {
            _memberManager = memberManager;
        }

        private void AddConditionEvent()
        {
            SkillConditionEffect conditionEffect = negativeInfo.skillEffect as SkillConditionEffect;
            switch (conditionEffect.conditionType)
            {
                case 1://自身受击
                    _memberInfo.AddEventListener(MemberInfoEvent.BE_HIT, SelfBeHitHandler);
                    break;
                case 2://自身血量
                    _memberInfo.AddEventListener(MemberInfoEvent.HP_CHANGE, SelfHpChangeHandler);
                    break;
                case 4://友方死亡
                    _memberInfo.sharedBattleInfo.AddEventListener(BattleInfoEvent.MEMBER_LIFE_CHANGE, MemberLifeChangeHandler);
                    break;
                case 5://队友施放技能
                    _memberInfo.sharedBattleInfo.AddEventListener(BattleInfoEvent.MEMBER_CAST_SKILL, MemberCastSkillHandler);
                    break;
            }
        }

        /// <summary>
        /// This has to mirror AddConditionEvent case for case; otherwise a handler would stay
        /// attached after Stop and could keep firing skills.
        /// </summary>
        private void DelConditionEvent()
        {
            SkillConditionEffect conditionEffect = negativeInfo.skillEffect as SkillConditionEffect;
            switch (conditionEffect.conditionType)
            {
                case 1://自身受击
                    _memberInfo.RemoveEventListener(MemberInfoEvent.BE_HIT, SelfBeHitHandler);
                    break;
                case 2://自身血量
                    _memberInfo.RemoveEventListener(MemberInfoEvent.HP_CHANGE, SelfHpChangeHandler);
                    break;
                case 4://友方死亡
                    _memberInfo.sharedBattleInfo.RemoveEventListener(BattleInfoEvent.MEMBER_LIFE_CHANGE, MemberLifeChangeHandler);
                    break;
                case 5://队友施放技能
                    _memberInfo.sharedBattleInfo.RemoveEventListener(BattleInfoEvent.MEMBER_CAST_SKILL, MemberCastSkillHandler);
                    break;
            }
        }

        private void SelfBeHitHandler(IEvent e)
        {
            SkillHitInfo hitInfo = e.eventData as SkillHitInfo;
            // Only hits whose effect type is DAMAGE roll the chance; other kinds of hit and events
            // without hit data are ignored.
            if (hitInfo != null && hitInfo.skillEffectType == SkillEffectType.DAMAGE)
            {
                // conditionRaw[0] is a chance counted in ten-thousandths. For example, 2500 gives
                // a rate of 0.25, so about one damaging hit in four fires the skill, with the
                // attacker passed on as the target.
                float rate = int.Parse(_conditionEffect.conditionRaw[0].ToString()) / (float)10000;
                if (UnityEngine.Random.Range(0f, 1f) < rate)
                {
                    Trigger(hitInfo.caster);
                }
            }
        }

        private void SelfHpChangeHandler(IEvent e)
        {
            // The threshold is a flat amount plus a share of max hp. For example, with raw values
            // 100 and 2000 and max hp 5000, the limit is 100 + 0.2 × 5000 = 1100. Nothing records
            // an earlier trigger, so every hp change that leaves hp below 1100 calls Trigger
            // again.
            float constValue = int.Parse(_conditionEffect.conditionRaw[0].ToString());
            float percentValue = int.Parse(_conditionEffect.conditionRaw[1].ToString()) / (float)10000;

            if (_memberInfo.hp < constValue + percentValue * _memberInfo.attribute.maxHp)
            {
                Trigger(_memberInfo);
            }
        }

        private void MemberLifeChangeHandler(IEvent e)
        {
            MemberInfo member = e.eventData as MemberInfo;
            // Fires for any member other than the owner whose life state is DEAD and whose type is
            // HERO; the reference check keeps the owner's own death from counting.
            if (member != memberInfo && member.lifeState == LifeState.DEAD && member.typeInfo.type == BattleMemberType.HERO)
            {
                Trigger(member);
            }
        }

        private void MemberCastSkillHandler(IEvent e)
        {
            MemberInfo member = e.eventData as MemberInfo;
            // Fires only when the caster's side relation to the owner is TEAM1, and passes the
            // caster on as the target.
            if (_memberInfo.GetSideRelation(member.side) == BattleSide.TEAM1)
            {
                Trigger(member);
            }
        }

        /// <summary>
        /// Only ACTIVE_SKILL triggers do anything. triggerRaw[0] is the skill type id and
        /// triggerRaw[1] is its level; the description and the template are looked up by id, and
        /// the data by id_level, so id 3001 at level 2 uses the key 3001_2. If any of the three
        /// lookups is missing, nothing fires, and a raw entry that is not an integer makes
        /// int.Parse throw.
        /// </summary>
        private void Trigger(object param = null)
        {
            int triggerType = _conditionEffect.triggerType;
            switch (triggerType)
            {
                case ConditionNegativeTrigger.ACTIVE_SKILL://触发技能
                    int typeId = int.Parse(_conditionEffect.triggerRaw[0].ToString());
                    int lv = int.Parse(_conditionEffect.triggerRaw[1].ToString());

                    SkillDescript baseSkillDescript = TemplateProxy.GetTemplate<SkillDescript>(typeId.ToString());
                    SkillTemplate baseSkillTemplate = TemplateProxy.GetTemplate<SkillTemplate>(typeId.ToString());
                    SkillData skillData = TemplateProxy.GetTemplate<SkillData>(typeId + "_" + lv);
                    if (baseSkillDescript != null && baseSkillTemplate != null && skillData != null)
                    {
                        ActiveSkillInfo skillInfo = new ActiveSkillInfo(baseSkillDescript, baseSkillTemplate);
                        skillInfo.UpdateData(skillData);

                        // param is cast to MemberInfo. The hp handler passes the owner, the hit
                        // handler passes the attacker, and the death and cast handlers pass the
                        // other member.
                        TriggerSkill(skillInfo, param as MemberInfo);
                    }
                    break;
            }
        }

        /// <summary>
        /// Casts the triggered skill from the owner, who must be alive. A type 1 skill also needs
        /// full fury, and other types need none. When the target info has type 10, the passed
        /// member alone is the target; any other type runs normal target selection. An empty target
        /// list or a null parse result cancels the cast with no state change.
        /// </summary>
        private void TriggerSkill(IActiveSkillInfo skillInfo, MemberInfo target = null)
        {
            MemberInfo actionMember = _memberInfo;
            bool energyCheck = true;
            if (skillInfo.type == 1) //大招需要检查能量值
            {
                energyCheck = actionMember.fury >= actionMember.attribute.maxFury;
            }

            if (actionMember.lifeState == LifeState.LIVE && energyCheck)//活着才能放技能，触发的要允许大招cd中放技能
            {
                //发动技能随队友全体技能
                //start new skill package
                List<MemberInfo> targetList;

                if (skillInfo.skillTargetInfo.type == 10)
                {
                    // A null target still gives a list with one element, so Count is 1 and the
                    // cast goes ahead.
                    targetList = new List<MemberInfo>();
                    targetList.Add(target);
                }
                else
                {
                    targetList = _memberManager.SelectTarget(_memberInfo, _memberInfo.position, skillInfo.castArea, skillInfo.skillTargetInfo, skillInfo.hitType);
                }

                if (targetList.Count > 0)
                {
                    // The skill's raw action data is parsed again on every trigger; nothing is
                    // cached between casts.
                    ActionInfoRaw actionInfoRaw = SkillActionParser.inst.Parse(skillInfo.raw);
                    if (actionInfoRaw != null)
                    {
                        AtskDynamicInfo dynActionInfo = new AtskDynamicInfo();
                        dynActionInfo.skillInfo = skillInfo;
                        dynActionInfo.caster = actionMember;
                        dynActionInfo.targets = targetList;
                        dynActionInfo.centerProxy = this._memberManager.GetCrowdCenterProxy(true);

                        ActionInfo actionInfo = actionInfoRaw.ParseToAction();
                        ActionPackage actionPackage = new AtskActionPackage(actionMember, actionInfo);
                        actionPackage.SetDynamic(dynActionInfo);
                        // weak is true whenever the owner is already attacking, casting a skill or
                        // casting a burst when the trigger fires.
                        actionPackage.weak = (actionMember.attackState == AttackState.ATTACKING
                            || actionMember.skillState == SkillState.CASTING
                            || actionMember.burstState == BurstState.CASTING);
                        // The package goes through AddMaintainAction, unlike BurstController,
                        // which queues its package with AddAction.
                        _actionController.AddMaintainAction(actionPackage);

                        SkillCastInfo cast = new SkillCastInfo(actionMember, skillInfo);
                        cast.Trigger();

                        // A type 1 skill applies the same CASTING state and the same fury reset to
                        // burstFury as BurstController.CastSkill.
                        if (skillInfo.type == 1)
                        {
                            _memberInfo.burstAction = actionPackage as BurstActionPackage;
                            _memberInfo.burstState = BurstState.CASTING;
                            _memberInfo.fury = _memberInfo.burstFury;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stopping detaches the condition listener; the passive is then removed from
        /// NegativeController's list on its next Update.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            DelConditionEvent();
        }

        public override NegativeType type
        {
            get
            {
                return NegativeType.CONDITION;
            }
        }
    }

    /// <summary>
    /// Keeps revive data on the member while active: Play stores a new ReviveInfo built from the
    /// revive effect, and Stop sets reviveInfo to null. Since this is a single field, a later Play
    /// replaces the data of an earlier one, and any Stop clears whatever is stored.
    /// </summary>
    public class MarkReviveNegative : Negative
    {
        public MarkReviveNegative(MemberInfo memberInfo, SkillNegativeInfo negativeInfo)
            : base(memberInfo, negativeInfo)
        {
        }

        public override void Play()
        {
            base.Play();

            SkillRevivePassiveEffect revive = negativeInfo.skillEffect as SkillRevivePassiveEffect;
            memberInfo.reviveInfo = new ReviveInfo(0, revive);
        }

        public override void Stop()
        {
            base.Stop();
            memberInfo.reviveInfo = null;
        }

        public override NegativeType type
        {
            get
            {
                return NegativeType.CONDITION;
            }
        }
    }

    /// <summary>
    /// Handles condition type 3 without listening for any event. Play resolves the triggered skill
    /// from templates, using the same id and level rules as ConditionNegative.Trigger, and stores
    /// it as the member's deadSkillInfo, which Stop clears. Any other condition type or trigger
    /// type, or a missing template, leaves deadSkillInfo unchanged.
    /// </summary>
    public class MarkSelfDeadNegative : Negative
    {
        public MarkSelfDeadNegative(MemberInfo memberInfo, SkillNegativeInfo negativeInfo)
            : base(memberInfo, negativeInfo)
        {
        }

        public override void Play()
        {
            base.Play();
            SkillConditionEffect conditionEffect = negativeInfo.skillEffect as SkillConditionEffect;
            if (conditionEffect.conditionType == 3)
            {
                int triggerType = conditionEffect.triggerType;
                switch (triggerType)
                {
                    case ConditionNegativeTrigger.ACTIVE_SKILL://触发技能
                        int typeId = int.Parse(conditionEffect.triggerRaw[0].ToString());
                        int lv = int.Parse(conditionEffect.triggerRaw[1].ToString());
                        SkillDescript baseSkillDescript = TemplateProxy.GetTemplate<SkillDescript>(typeId.ToString());
                        SkillTemplate baseSkillTemplate = TemplateProxy.GetTemplate<SkillTemplate>(typeId.ToString());
                        SkillData skillData = TemplateProxy.GetTemplate<SkillData>(typeId + "_" + lv);

                        if (baseSkillDescript != null && baseSkillTemplate != null && skillData != null)
                        {
                            ActiveSkillInfo skillInfo = new ActiveSkillInfo(baseSkillDescript, baseSkillTemplate);
                            skillInfo.UpdateData(skillData);

                            memberInfo.deadSkillInfo = skillInfo;
                        }
                        break;
                }
            }
        }

        public override void Stop()
        {
            base.Stop();
            memberInfo.deadSkillInfo = null;
        }

        public override NegativeType type
        {
            get
            {
                return NegativeType.CONDITION;
            }
        }
    }

    /// <summary>
    /// Keeps one effect per target, keyed by member, so that a passive can follow a changing set of
    /// targets. Subclasses override ApplyEffect to create an effect and return its handle, and
    /// override CancelEffect to undo that effect using the same handle.
    /// </summary>
    public class PresistNegative<T1, T2> : Negative where T1 : MemberInfo
    {
        /// <summary>
        /// Holds exactly the targets currently affected, each with the handle returned by
        /// ApplyEffect.
        /// </summary>
        protected Dictionary<T1, T2> _effectMap;

        public PresistNegative(MemberInfo memberInfo, SkillNegativeInfo negativeInfo)
            : base(memberInfo, negativeInfo)
        {
            _effectMap = new Dictionary<T1, T2>();
        }

        /// <summary>
        /// Compares the map with targets. Keys missing from targets are cancelled and removed, new
        /// targets are applied, and targets already present are left alone, so no target is
        /// affected twice. For example, a map holding A and B with targets B and C cancels A, keeps
        /// B and applies C; a target listed twice is applied only once.
        /// </summary>
        protected void UpdateMembers(List<T1> targets)
        {
            //取消多余效果
            List<T1> removeTargets = new List<T1>(_effectMap.Keys);
            for (int i = removeTargets.Count - 1; i >= 0; i--)
            {
                if (targets.IndexOf(removeTargets[i]) == -1)//列表中不存在则去除
                {
                    CancelEffect(removeTargets[i], _effectMap[removeTargets[i]]);
                    _effectMap.Remove(removeTargets[i]);
                }
            }
            //施加新效果
            foreach (T1 target in targets)
            {
                if (_effectMap.ContainsKey(target) == false)
                {
                    _effectMap[target] = ApplyEffect(target);
                }
            }
        }
        protected virtual T2 ApplyEffect(T1 target)
        {
            return default(T2);
        }
        protected virtual void CancelEffect(T1 target, T2 effect)
        {
        }

        /// <summary>
        /// Comparing against an empty list cancels every remaining effect and leaves the map empty.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            UpdateMembers(new List<T1>());
        }
    }

    /// <summary>
    /// Keeps a buff either on the owner or on the live members of one side. The target set is
    /// recomputed on every MEMBER_LIFE_CHANGE, so members who become live gain the buff and members
    /// who are no longer live lose it.
    /// </summary>
    public class AddBuffNegative : PresistNegative<MemberInfo, SkillBuffInfo>
    {
        private MemberManager _memberManager;

        public AddBuffNegative(MemberInfo memberInfo, SkillNegativeInfo negativeInfo)
            : base(memberInfo, negativeInfo)
        {
            // Listening starts in the constructor, but the first targets are applied in Play.
            // Unless side is 3, ConfigManager must run before Play, because the side lookup uses
            // the member manager.
            AddMemberInfoEvent();
        }

        public void ConfigManager(MemberManager memberManager)
        {
            _memberManager = memberManager;
        }

        public override void Play()
        {
            base.Play();

            MemberChangeHandler(null);
        }

        private void AddMemberInfoEvent()
        {
            _memberInfo.sharedBattleInfo.AddEventListener(BattleInfoEvent.MEMBER_LIFE_CHANGE, MemberChangeHandler);
        }
        private void DelMemberInfoEvent()
        {
            _memberInfo.sharedBattleInfo.RemoveEventListener(BattleInfoEvent.MEMBER_LIFE_CHANGE, MemberChangeHandler);
        }

        private void MemberChangeHandler(IEvent e)
        {
            List<MemberInfo> members;
            // Side 3 targets the owner alone. Any other value is converted with GetRelativeSide,
            // and only LIVE members of that side are taken.
            if (negativeInfo.skillEffect.side == 3)//自己
            {
                List<MemberInfo> ms = new List<MemberInfo>();
                ms.Add(_memberInfo);
                members = ms;
            }
            else
            {
                members = _memberManager.GetMemberInfoList(_memberInfo.GetRelativeSide(negativeInfo.skillEffect.side), LifeState.LIVE);
            }
            UpdateMembers(members);
        }

        protected override SkillBuffInfo ApplyEffect(MemberInfo target)
        {
            //创建buff
            SkillBuffInfo buffInfo = new SkillBuffInfo(_memberInfo, target, negativeInfo.skillInfo, negativeInfo.skillEffect as SkillBuffEffect);
            // The same SkillBuffInfo instance that is flagged and added is returned, so that
            // CancelEffect can delete exactly this buff from the target.
            buffInfo.negative = true;
            target.buffInfo.Add(buffInfo);
            return buffInfo;
        }

        protected override void CancelEffect(MemberInfo target, SkillBuffInfo buffInfo)
        {
            target.buffInfo.Del(buffInfo);
        }

        public override void Stop()
        {
            base.Stop();
            // base.Stop has already cancelled every buff, and detaching the listener afterwards
            // keeps later life changes from reapplying them.
            DelMemberInfoEvent();
        }

        public override NegativeType type
        {
            get
            {
                return NegativeType.BUFF;
            }
        }
    }

    /// <summary>
    /// Uses the same target tracking as AddBuffNegative, but the effect is an attribute bonus.
    /// ApplyEffect builds a BattleAttribute in the target's category from the effect's raw data,
    /// adds it to the target and keeps the returned id, which CancelEffect passes back to remove
    /// it.
    /// </summary>
    public class AttributeNegative : PresistNegative<MemberInfo, int>
    {
        private MemberManager _memberManager;

        public AttributeNegative(MemberInfo memberInfo, SkillNegativeInfo negativeInfo)
            : base(memberInfo, negativeInfo)
        {
            AddMemberInfoEvent();
        }

        public void ConfigManager(MemberManager memberManager)
        {
            _memberManager = memberManager;
        }

        public override void Play()
        {
            base.Play();

            MemberChangeHandler(null);
        }

        private void AddMemberInfoEvent()
        {
            _memberInfo.sharedBattleInfo.AddEventListener(BattleInfoEvent.MEMBER_LIFE_CHANGE, MemberChangeHandler);
        }
        private void DelMemberInfoEvent()
        {
            _memberInfo.sharedBattleInfo.RemoveEventListener(BattleInfoEvent.MEMBER_LIFE_CHANGE, MemberChangeHandler);
        }

        private void MemberChangeHandler(IEvent e)
        {
            List<MemberInfo> members;
            if (negativeInfo.skillEffect.side == 3)//自己
            {
                List<MemberInfo> ms = new List<MemberInfo>();
                ms.Add(_memberInfo);
                members = ms;
            }
            else
            {
                members = _memberManager.GetMemberInfoList(_memberInfo.GetRelativeSide(negativeInfo.skillEffect.side), LifeState.LIVE);
            }
            UpdateMembers(members);
        }

        protected override int ApplyEffect(MemberInfo target)
        {
            SkillChangeAttributeEffect effectInfo = negativeInfo.skillEffect as SkillChangeAttributeEffect;

            BattleAttribute attribute = new BattleAttribute(target.attribute.category);
            attribute.AddRawAttribute(effectInfo.attributeRaw, false);

            // The int stored in the map is the id returned by AddAttribute; removing the bonus
            // depends on it.
            return target.attribute.AddAttribute(attribute);
        }

        protected override void CancelEffect(MemberInfo target, int attributeId)
        {
            target.attribute.RemoveAttribute(attributeId);
        }

        public override void Stop()
        {
            base.Stop();
            // Detaching comes after base.Stop has removed every bonus, so no later life change can
            // add one back.
            DelMemberInfoEvent();
        }

        public override NegativeType type
        {
            get
            {
                return NegativeType.CHANGE_ATTRIBUTE;
            }
        }
    }

    /// <summary>
    /// Owns the running passives of one member and keeps them in step with the member's negative
    /// info. Entries present at construction start at once, ADD_NEGATIVE starts new ones,
    /// DEL_NEGATIVE stops them, and Update drops stopped ones from both the list and the member's
    /// info.
    /// </summary>
    public class NegativeController : RadioList<Negative>
    {
        private MemberInfo _memberInfo;

        private ActionController _actionController;
        private MemberManager _memberManager;

        public NegativeController(MemberInfo memberInfo, ActionController actionController, MemberManager memberManager)
        {
            _memberInfo = memberInfo;
            _actionController = actionController;
            _memberManager = memberManager;
            // InitNegatives runs before the listeners are attached, so entries held now are
            // started once by that loop, and later additions arrive only through events.
            InitNegatives();
            AddMemberInfoEvent();
        }

        public void InitNegatives()
        {
            foreach (SkillNegativeInfo negativeInfo in _memberInfo.negativeInfo.GetAll())
            {
                AddNegative(negativeInfo);
            }
        }

        private void AddMemberInfoEvent()
        {
            _memberInfo.negativeInfo.AddEventListener(MemberNegativeEvent.ADD_NEGATIVE, AddNegativeEffectHandler);
            _memberInfo.negativeInfo.AddEventListener(MemberNegativeEvent.DEL_NEGATIVE, DelNegativeEffectHandler);
        }
        private void DelMemberInfoEvent()
        {
            _memberInfo.negativeInfo.RemoveEventListener(MemberNegativeEvent.ADD_NEGATIVE, AddNegativeEffectHandler);
            _memberInfo.negativeInfo.RemoveEventListener(MemberNegativeEvent.DEL_NEGATIVE, DelNegativeEffectHandler);
        }

        private void AddNegativeEffectHandler(IEvent e)
        {
            SkillNegativeInfo negativeInfo = e.eventData as SkillNegativeInfo;
            AddNegative(negativeInfo);
        }

        private void DelNegativeEffectHandler(IEvent e)
        {
            SkillNegativeInfo negativeInfo = e.eventData as SkillNegativeInfo;
            DelNegative(negativeInfo);
        }

        private void AddNegative(SkillNegativeInfo negativeInfo)
        {
            Negative negative = null;
            // A passive is created only when the member still holds the info and no passive exists
            // for it yet, so a repeated ADD_NEGATIVE, or one for an entry InitNegatives already
            // started, is ignored.
            if (_memberInfo.negativeInfo.Contains(negativeInfo) && FindNegative(negativeInfo) == null)
            {
                // An effect type not listed here leaves negative null, and nothing is played or
                // added.
                switch (negativeInfo.skillEffect.type)
                {
                    case SkillEffectType.CHANGE_ATTRIBUTE://修改属性
                        AttributeNegative ca = new AttributeNegative(_memberInfo, negativeInfo);
                        ca.ConfigManager(_memberManager);
                        negative = ca;
                        break;
                    case SkillEffectType.BUFF://产生buff
                        AddBuffNegative ab = new AddBuffNegative(_memberInfo, negativeInfo);
                        ab.ConfigManager(_memberManager);
                        negative = ab;
                        break;
                    case SkillEffectType.REVIVE_PASSIVE://复活buff
                        MarkReviveNegative revive = new MarkReviveNegative(_memberInfo, negativeInfo);
                        negative = revive;
                        break;
                    case SkillEffectType.CONDITION://条件触发
                        SkillConditionEffect conditionEffect = negativeInfo.skillEffect as SkillConditionEffect;
                        // Condition type 3 becomes a marker that stores an on-death skill; every
                        // other condition type gets the event-driven ConditionNegative.
                        if (conditionEffect.conditionType == 3)
                        {
                            MarkSelfDeadNegative markSelfDead = new MarkSelfDeadNegative(_memberInfo, negativeInfo);
                            negative = markSelfDead;
                        }
                        else
                        {
                            ConditionNegative condition = new ConditionNegative(_memberInfo, _actionController, negativeInfo);
                            condition.ConfigManager(_memberManager);
                            negative = condition;
                        }
                        break;
                }

                if (negative != null)
                {
                    // Play runs before Add, and the persistent passives apply their first buffs or
                    // bonuses inside Play.
                    negative.Play();
                    Add(negative);
                }
            }
        }

        /// <summary>
        /// Only stops the passive; it is removed from the list and from the member's negative info
        /// on the next Update, when it reports stoping. Info with no matching passive is ignored.
        /// </summary>
        private void DelNegative(SkillNegativeInfo negativeInfo)
        {
            Negative negative = FindNegative(negativeInfo);
            if (negative != null)
            {
                negative.Stop();
            }
        }

        private Negative FindNegative(SkillNegativeInfo negativeInfo)
        {
            // Matching is by reference on the SkillNegativeInfo, so only the exact instance a
            // passive was built from is found.
            return _list.Find((Negative nega) => { return nega.negativeInfo == negativeInfo; });
        }

        public override void Update(int count, float deltaTime)
        {
            base.Update(count, deltaTime);
            // Walking backwards lets stopped passives be removed without skipping the entry after
            // each one.
            for (int i = _list.Count - 1; i >= 0; i--)
            {
                Negative negative = _list[i];
                if (negative.stoping == true)
                {
                    _list.Remove(negative);
                    // The entry is also removed from the member's negative info, so a passive that
                    // stopped, by DEL_NEGATIVE or otherwise, no longer appears in the member's
                    // data.
                    _memberInfo.negativeInfo.Del(negative.negativeInfo);
                }
            }
        }

        /// <summary>
        /// Stopping the controller detaches its add and delete listeners, so later changes to the
        /// member's negative info no longer start or stop passives.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            DelMemberInfoEvent();
        }
    }
}
