/*
 * Holds the per-battle state of one combatant and turns changes to that state into events. Many
 * setters compare against the stored value and dispatch a named MemberInfoEvent only on a real
 * change, so other code can listen instead of polling. Counters inherited from MemberState, read
 * through the indexer, gate burst, skill, attack, walk and move. The constructor raises three of
 * these counters until the shared BattleInfo reports allReady, and HandleEnd, run when the member
 * dies, raises them again. Incoming hits flow from DoCharacterAction through HandleActionInfo into
 * HandleEffectInfo, which changes the target's hp and fury and recurses into drains and extra
 * hits; static comparison factories sort members, and the collision part tracks which floors the
 * member touches.
 */
using Interface.Base;
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Battle
{
    /// <summary>
    /// Each instance is bound for life to the BattleInfo given to its constructor, and the
    /// skill-list listeners it registers are removed only through HandleEnd.
    /// </summary>
    public class MemberInfo : MemberState, ICollisionInfo
    {
        public long id;
        public string name;
        public long leaderId;
        public int level;
        public int originModelId;
        public IMemberTypeInfo typeInfo;
        public IMemberAIInfo originAiInfo;
        
        public int side;
        /// <summary>
        /// Defaults to -1; sort_by_stand compares the raw value, so an unset member ranks below
        /// every member with a non-negative stand.
        /// </summary>
        public int stand = -1;
        public Vector3 standLoc;
        public Vector3 dir;
        public float radius;
        public float height;
        public float rotateSpeed = 8.0f;
        public float cautionArea = 15f;
        public float attackDistance = 2f;

        public Vector3 position;
        public Quaternion rotation;
        public Vector3 originScale;
        public Vector3 currentScale;
        public SkillLoopInfo loopInfo;
        public MemberInfo master;
        public Vector3 masterOffset;

        public IShaderInfo originShaderInfo;
        
        private BattleInfo _sharedBattleInfo;

        private IMemberAIInfo _currentAIInfo;
        MemberAttribute _attribute;
        private ReviveInfo _reviveInfo;
        private LifeState _lifeState;
        private bool _lifeCycle;
        private bool _ready;
        private bool _allReadyDelay;
        private int _layer;
        private bool _burstTargetEnable;
        BurstState _burstState;
        BurstActionPackage _burstAction;
        SkillState _skillState;
        AttackState _attackState;
        private int _walkState;
        private int _moveState;
        private Vector3 _lastBlinkPoint;
        private Quaternion _lastBlinkRotation;
        private int _currentModelId;
        private IShaderInfo _currentShaderInfo;
        MemberSkillInfo _skillInfo;
        MemberBuffInfo _buffInfo;
        MemberNegativeInfo _negativeInfo;
        private IActiveSkillInfo _deadSkillInfo;
        private MemberShapeShiftInfo _shapeShiftInfo;

        /// <summary>
        /// Ids of the floors currently in contact, kept without duplicates by CollisionEnterFloor;
        /// standOnFloor is true while this list is non-empty.
        /// </summary>
        private List<int> _standFloors;

        /// <summary>
        /// Sub-objects are created before AddMemberInfoEvent subscribes to _skillInfo, and the gate
        /// counters are raised before any listener can run.
        /// </summary>
        public MemberInfo(BattleInfo battleInfo)
        {
            _sharedBattleInfo = battleInfo;

            _skillInfo = new MemberSkillInfo();
            _buffInfo = new MemberBuffInfo();
            _negativeInfo = new MemberNegativeInfo();

            _lifeState = LifeState.LIVE;
			_lifeCycle = true;
            _ready = false;
            _allReadyDelay = false;
            _layer = 21;

            _burstTargetEnable = false;
            _burstState = BurstState.CD;
            _attackState = AttackState.CD;
            _skillState = SkillState.CD;
            _walkState = 0;
            _moveState = 0;

            _standFloors = new List<int>();

            // Before the whole battle is ready the member cannot attack, cast skills or burst:
            // each raised counter keeps attackEnable, skillEnable or burstEnable false until
            // AllReadyChangeHandler lowers it by exactly one.
            if (!_sharedBattleInfo.allReady)
            {
                this[MEMBER_INFO.MALICIOUS]++;
                this[MEMBER_INFO.ENCHANT]++;
                this[MEMBER_INFO.FREEZE]++;
            }

            AddMemberInfoEvent();
        }

        /// <summary>
        /// The all_ready_change subscription is made only while it can still matter; if allReady is
        /// already true the counters were never raised, so there is nothing to undo.
        /// </summary>
        private void AddMemberInfoEvent()
        {
            if (!_sharedBattleInfo.allReady)
            {
                _sharedBattleInfo.AddEventListener("all_ready_change", AllReadyChangeHandler);
            }
            _skillInfo.AddEventListener("add_skill", SkillChangeHandler);
            _skillInfo.AddEventListener("del_skill", SkillChangeHandler);
        }

        /// <summary>
        /// Mirrors AddMemberInfoEvent so HandleEnd can detach this member from the shared battle
        /// info and from its own skill list.
        /// </summary>
        private void DelMemberInfoEvent()
        {
            if (!_sharedBattleInfo.allReady)
            {
                _sharedBattleInfo.RemoveEventListener("all_ready_change", AllReadyChangeHandler);
            }
            _skillInfo.RemoveEventListener("add_skill", SkillChangeHandler);
            _skillInfo.RemoveEventListener("del_skill", SkillChangeHandler);
        }

        /// <summary>
        /// Ignores all_ready_change events that leave allReady false; on the first true one it
        /// unsubscribes before lowering, so the three counters drop exactly once.
        /// </summary>
        private void AllReadyChangeHandler(IEvent e)
        {
            if (_sharedBattleInfo.allReady)
            {
                _sharedBattleInfo.RemoveEventListener("all_ready_change", AllReadyChangeHandler);
                this[MEMBER_INFO.MALICIOUS]--;
                this[MEMBER_INFO.ENCHANT]--;
                this[MEMBER_INFO.FREEZE]--;
            }
        }

        /// <summary>
        /// Rebuilds the negative info from scratch on each add_skill or del_skill, so it always
        /// reflects the current skill set; typeInfo must already be set when a skill changes,
        /// because it is dereferenced here.
        /// </summary>
        private void SkillChangeHandler(IEvent e)
        {
            _negativeInfo.Clear();

            foreach (NegativeSkillInfo skillInfo in _skillInfo.GetNegativeSkills())
            {
                List<SkillEffect> sesList = new List<SkillEffect>();
                // handle all enermies
                // handle not self Body countermeasure
                if (typeInfo.type != BattleMemberType.HERO)
                {
                    sesList.AddRange(skillInfo.FindAllEffect(SKILL_EFFECT_TYPE.ENEMY_COUNTERMEASURE));
                }
                else
                {
                    sesList.AddRange(skillInfo.FindNotSelfEffect(SKILL_EFFECT_TYPE.ENEMY_COUNTERMEASURE));
                }

                // handle all target
                sesList.AddRange(skillInfo.FindAllEffect(SKILL_EFFECT_TYPE.TARGETS_COUNTERMEASURE));

                // handle self
                sesList.AddRange(skillInfo.FindSelfEffect(SKILL_EFFECT_TYPE.SELF_COUNTERMEASURE, SKILL_EFFECT_TYPE.ENTER_ENCHANT));

                foreach (SkillEffect effect in sesList)
                {
                    // Each matching effect becomes its own entry, tied to this member and to the
                    // skill it came from.
                    _negativeInfo.Add(new SkillNegativeInfo(this, skillInfo, effect));
                }
            }

            // Active skills contribute only their self-targeted SELF_COUNTERMEASURE effects,
            // appended after all entries from negative skills.
            foreach (ActiveSkillInfo skillInfo in _skillInfo.GetActiveSkills())
            {
                List<SkillEffect> sesList = new List<SkillEffect>();

                // handle self
                sesList.AddRange(skillInfo.FindSelfEffect(SKILL_EFFECT_TYPE.SELF_COUNTERMEASURE));

                foreach (SkillEffect effect in sesList)
                {
                    _negativeInfo.Add(new SkillNegativeInfo(this, skillInfo, effect));
                }
            }
        }

        public bool standOnFloor { get { return _standFloors.Count > 0; } }
        public bool shapeShifting { get { return _shapeShiftInfo != null; } }
        /// <summary>
        /// Classifies by id range: 30000 and above is CHARACTER, 10000 to 29999 is EFFECT, and
        /// anything lower, including 0 before a model is set, is NONE; for example 12000 gives
        /// EFFECT.
        /// </summary>
        public BattleModelType currentModelType
        {
            get
            {
                if (currentModelId >= 30000)
                {
                    return BattleModelType.CHARACTER;
                }
                else if (currentModelId >= 10000)
                {
                    return BattleModelType.EFFECT;
                }
                return BattleModelType.NONE;
            }
        }
        public MemberSkillInfo skillInfo { get { return _skillInfo; } }
        public MemberBuffInfo buffInfo { get { return _buffInfo; } }
        public MemberNegativeInfo negativeInfo { get { return _negativeInfo; } }
        /// <summary>
        /// Each gate below is true only while every counter it reads is zero, so sources of the
        /// same restriction stack: two FREEZE raises need two lowers before burstEnable returns
        /// true.
        /// </summary>
        public bool burstEnable { get { return this[MEMBER_STATE.FREEZE] == 0 && this[MEMBER_INFO.FREEZE] == 0; } }
        public bool skillEnable { get { return this[MEMBER_STATE.FREEZE] == 0 && this[MEMBER_INFO.ENCHANT] == 0; } }
        public bool attackEnable { get { return this[MEMBER_STATE.FREEZE] == 0 && this[MEMBER_INFO.MALICIOUS] == 0; } }
        public bool walkEnable { get { return this[MEMBER_STATE.FREEZE] == 0 && this[MEMBER_STATE.ATTACK_FREEZE] == 0; } }
        public bool moveEnable { get { return this[MEMBER_STATE.FREEZE] == 0 && this[MEMBER_STATE.MOVE_FREEZE] == 0; } }
        /// <summary>
        /// The physical and magic gates each combine the general MUTE counter with their own, so
        /// MUTE alone blocks all four inflict checks.
        /// </summary>
        public bool inflictPhysical { get { return this[MEMBER_STATE.MUTE] == 0 && this[MEMBER_STATE.PHYSICAL_MUTE] == 0; } }
        public bool inflictMagic { get { return this[MEMBER_STATE.MUTE] == 0 && this[MEMBER_STATE.MAGIC_MUTE] == 0; } }
        public bool inflictPhsycalDamage { get { return this[MEMBER_STATE.MUTE] == 0 && this[MEMBER_STATE.PHYSICAL_DAMAGE_MUTE] == 0; } }
        public bool inflictMagicDamage { get { return this[MEMBER_STATE.MUTE] == 0 && this[MEMBER_STATE.MAGIC_DAMAGE_MUTE] == 0; } }
        /// <summary>
        /// useGravity, visible and animEnable each invert a single counter, so one raise turns them
        /// off.
        /// </summary>
        public bool useGravity { get { return this[MEMBER_STATE.NO_GRAVITY] == 0; } }
        public bool visible { get { return this[MEMBER_STATE.INVISIBLE] == 0; } }
        public bool animEnable { get { return this[MEMBER_STATE.NO_ANIM] == 0; } }
        /// <summary>
        /// betray, undead and absorbDamage are on while their counter is above zero; undead is what
        /// stops the hp setter from going below 1.
        /// </summary>
        public bool betray { get { return this[BETRAY] > 0; } }
        public bool undead { get { return this[UNDEAD] > 0; } }
        public bool absorbDamage { get { return this[ABSORB_DAMAGE] > 0; } }
        public bool showHeadUI { get { return side == 1 && typeInfo.type == BattleMemberType.HERO; } }
        public bool autoUseBurst 
        { 
            get 
            {
                // Bursts fire on their own in AUTO control, for every non-hero and for any side-2
                // member, so only heroes not on side 2 wait for manual use, and only outside AUTO.
                return sharedBattleInfo.battleControllType == BattleControllType.AUTO || typeInfo.type != BattleMemberType.HERO || side == 2;
            } 
        }
        public bool steeringEnabled 
        {
            get
            {
                // Summons never steer, and no member steers until the whole battle is ready.
                return _sharedBattleInfo.allReady && typeInfo.type != BattleMemberType.SUMMON;
            }
        }
        public float moveSpeed { get { return _attribute.move_speed; } }
        /// <summary>
        /// Attack speed is clamped to 55..180, and attackCD = 100 / speed * 3: speed 100 gives 3, a
        /// raw 200 clamps to 180 and gives about 1.67, and a raw 40 clamps to 55 and gives about
        /// 5.45.
        /// </summary>
        public float attackSpeed { get { return Mathf.Clamp(_attribute.attack_speed, 55f, 180f); } }
        public float attackCD { get { return (100 / attackSpeed) * 3f; } }
        public const float MOVE_SPEED_NO_RATIO = 5f;
        public const float ATTACK_SPEED_NO_RATIO = 100f;

        /// <summary>
        /// Builds a new IdleActionInfo on each read, so callers never share one instance.
        /// </summary>
        public CharacterActionInfo defaultAction { get { return new IdleActionInfo(); } }
        public float burstFury
        {
            get
            {
                // Scales fury_save by 1000/100: a fury_save of 50 gives 500.
                return (float)attribute.fury_save / 100 * 1000;
            }
        }

        public MemberShapeShiftInfo shapeShiftInfo
        {
            get
            {
                return _shapeShiftInfo;
            }
            // Assigning a non-null value only stores it; assigning null restores the member from
            // the stored instance, which must still hold the loop info, model id, skills, AI info,
            // attack distance and attribute code read below.
            set
            {
                if (_shapeShiftInfo != value)
                {
                    if (value == null)
                    {
                        loopInfo = _shapeShiftInfo.loopInfo;
                        // originModelId is rewritten as well, and going through currentModelId
                        // fires model_change with the shifted id as the old value.
                        currentModelId = originModelId = _shapeShiftInfo.modelId;
                        // The skill list is emptied and refilled with the stored active skills,
                        // then the negative skills; add_skill is then dispatched on this member
                        // itself.
                        skillInfo.Clear();
                        foreach (IActiveSkillInfo iaski in _shapeShiftInfo.activeSkills)
                        {
                            skillInfo.AddSkill(iaski);
                        }
                        foreach (INegativeSkillInfo iaska in _shapeShiftInfo.negativeSkills)
                        {
                            skillInfo.AddSkill(iaska);
                        }
                        DispatchEvent(new MemberSkillEvent("add_skill", null));
                        // Goes through the currentAIInfo setter, so solid handlers gathered during
                        // the shift are carried into the restored AI info.
                        currentAIInfo = originAiInfo = _shapeShiftInfo.originAIInfo;
                        attackDistance = _shapeShiftInfo.attackDistance;
                        // Undoes the attribute change by its code; the old shapeshift info is
                        // dropped only after every restore step above has run.
                        attribute.RemoveAttribute(_shapeShiftInfo.attributeCode);
                    }
                    _shapeShiftInfo = value;
                }
            }
        }

        public IActiveSkillInfo deadSkillInfo
        {
            get
            {
                return _deadSkillInfo;
            }
            set
            {
                _deadSkillInfo = value;
            }
        }

        public bool canRevive
        {
            get
            {
                // A null reviveInfo means no revives; otherwise this is true while reviveCount is
                // below reviveTimes, so reviveTimes 2 allows revives at counts 0 and 1.
                return _reviveInfo != null && _reviveInfo.reviveCount < _reviveInfo.reviveTimes;
            }
        }
        public long hp
        {
            get
            {
                return _attribute.hp;
            }
            set
            {
                // Damage arrives as a negative delta through hp +=; the value is clamped to [1 if
                // undead else 0, maxHp], so an undead member at 10 hp hit for 50 stays at 1, and a
                // forced hp = 0 also lands on 1.
                if (_attribute.hp != value)
                {
                    long live = undead ? 1 : 0;
                    value = value < live ? live : value;
                    value = value > _attribute.maxHp ? _attribute.maxHp : value;
                    _attribute.hp = value;
                    DispatchEvent(new MemberInfoEvent("hp_change", null));
                }
            }
        }
        public float fury
        {
            get
            {
                return _attribute.fury;
            }
            set
            {
                // Clamping happens before the comparison, so fury_change fires only when the
                // stored value really changes; with maxFury 1000 and fury 990, adding 50 stores
                // 1000.
                value = value > _attribute.maxFury ? _attribute.maxFury : value;
                value = value < 0 ? 0 : value;
                if (_attribute.fury != value)
                {
                    _attribute.fury = value;
                    DispatchEvent(new MemberInfoEvent("fury_change", null));
                }
            }
        }

        public MemberAttribute attribute 
        { 
            get 
            {
                return _attribute;
            }
            set
            {
                _attribute = value;
            }
        }

        public IMemberAIInfo currentAIInfo
        {
            get
            {
                return _currentAIInfo;
            }
            // Null selects originAiInfo. Entries in the outgoing info's common_solid and
            // events_solid are copied into the incoming info's dictionaries unless the key already
            // exists, so these handlers survive AI swaps while the incoming info's own entries
            // win; the incoming dictionaries are changed in place.
            set
            {
                Dictionary<AICondition, AIHandler> commonSolid = null;
                Dictionary<EventCondition, EventAIHandler> eventsSolid = null;
                if (_currentAIInfo != null)
                {
                    commonSolid = _currentAIInfo.common_solid;
                    eventsSolid = _currentAIInfo.events_solid;
                }
                _currentAIInfo = value == null ?  originAiInfo : value;
                if (commonSolid != null)
                {
                    foreach(KeyValuePair<AICondition, AIHandler> kv in commonSolid)
                    {
                        if (!_currentAIInfo.common_solid.ContainsKey(kv.Key))
                        {
                            _currentAIInfo.common_solid.Add(kv.Key, kv.Value);
                        }
                    }
                }
                if (eventsSolid != null)
                {
                    foreach(KeyValuePair<EventCondition, EventAIHandler> kv in eventsSolid)
                    {
                        if (!_currentAIInfo.events_solid.ContainsKey(kv.Key))
                        {
                            _currentAIInfo.events_solid.Add(kv.Key, kv.Value);
                        }
                    }
                }
                // ai_info_change fires on every assignment, even when the same info is set again.
                DispatchEvent(new MemberInfoEvent("ai_info_change", null));
            }
        }

        public ReviveInfo reviveInfo
        {
            get
            {
                return _reviveInfo;
            }
            set
            {
                _reviveInfo = value;
            }
        }

        public LifeState lifeState
        {
            get
            {
                return _lifeState;
            }
            set
            {
                // On a change to DEAD, HandleEnd runs before life_change and the battle-wide
                // member_life_change are dispatched, so listeners already see cleared buffs and
                // raised gate counters.
                if (_lifeState != value)
                {
                    _lifeState = value;
                    if (_lifeState == LifeState.DEAD)
                    {
                        HandleEnd();
                    }
                    DispatchEvent(new MemberInfoEvent("life_change", null));
                    _sharedBattleInfo.DispatchEvent(new BattleInfoEvent("member_life_change",this));
                }
            }
        }

        public BattleInfo sharedBattleInfo
        {
            get
            {
                return _sharedBattleInfo;
            }
        }

        public bool ready
        {
            get
            {
                return _ready;
            }
            set
            {
                if (_ready != value)
                {
                    _ready = value;
                    DispatchEvent(new MemberInfoEvent("ready_change", null));
                }
            }
        }

        public bool allReadyDelay
        {
            get
            {
                return _allReadyDelay;
            }
            set
            {
                _allReadyDelay = value;
            }
        }

        public bool lifeCycle
        {
            get
            {
                return _lifeCycle;
            }
            set
            {
                if (_lifeCycle != value)
                {
                    _lifeCycle = value;
                    DispatchEvent(new MemberInfoEvent("life_cycle_change", null));
                }
            }
        }

        public int layer
        {
            get
            {
                return _layer;
            }
            set
            {
                if (_layer != value)
                {
                    _layer = value;
                    DispatchEvent(new MemberInfoEvent("layer_change", null));
                }
            }
        }

        public bool burstNeedPause
        {
            get
            {
                return side == 1 || sharedBattleInfo.battleType == BattleType.PVP || sharedBattleInfo.battleType == BattleType.PVP_MANUAL;
            }
        }

        public bool burstTargetEnable
        {
            get
            {
                return _burstTargetEnable;
            }
            set
            {
                if (_burstTargetEnable != value)
                {
                    _burstTargetEnable = value;
                    DispatchEvent(new MemberInfoEvent("burst_target_enable", null));
                }
            }
        }

        public BurstState burstState
        {
            get
            {
                return _burstState;
            }
            set
            {
                if (_burstState != value)
                {
                    _burstState = value;
                    DispatchEvent(new MemberInfoEvent("burst_state_change", null));
                }
            }
        }

        public BurstActionPackage burstAction
        {
            get
            {
                return _burstAction;
            }
            set
            {
                // Unlike the state setters around it, this one dispatches no event.
                if (_burstAction != value)
                {
                    _burstAction = value;
                }
            }
        }

        public SkillState skillState
        {
            get
            {
                return _skillState;
            }
            set
            {
                if (_skillState != value)
                {
                    _skillState = value;
                    DispatchEvent(new MemberInfoEvent("skill_state_change", null));
                }
            }
        }

        public AttackState attackState
        {
            get
            {
                return _attackState;
            }
            set
            {
                if (_attackState != value)
                {
                    _attackState = value;
                    DispatchEvent(new MemberInfoEvent("attack_state_change", null));
                }
            }
        }

        public int walkState
        {
            get
            {
                return _walkState;
            }
            set
            {
                if (_walkState != value)
                {
                    _walkState = value;
                    DispatchEvent(new MemberInfoEvent("walk_state_change", null));
                }
            }
        }

        public int moveState
        {
            get
            {
                return _moveState;
            }
            set
            {
                if (_moveState != value)
                {
                    _moveState = value;
                    DispatchEvent(new MemberInfoEvent("move_state_change", null));
                }
            }
        }

        public Vector3 lastBlinkPoint
        {
            get
            {
                return _lastBlinkPoint;
            }
            set
            {
                _lastBlinkPoint = value;
            }
        }

        public Quaternion lastBlinkRotation
        {
            get
            {
                return _lastBlinkRotation;
            }
            set
            {
                _lastBlinkRotation = value;
            }
        }

        public int currentModelId
        {
            get
            {
                return _currentModelId;
            }
            set
            {
                if (_currentModelId != value)
                {
                    // The event data is the previous id, read before the field is overwritten.
                    int oldValue = _currentModelId;
                    _currentModelId = value;
                    DispatchEvent(new MemberInfoEvent("model_change", oldValue));
                }
            }
        }
        public IShaderInfo currentShaderInfo
        {
            get
            {
                return _currentShaderInfo;
            }
            set
            {
                // Dispatches shader_change on every assignment, without comparing to the current
                // value.
                _currentShaderInfo = value;
                DispatchEvent(new MemberInfoEvent("shader_change", null));
            }
        }

        /// <summary>
        /// Maps a relative code to an absolute side: 1 means this member's side, 2 the opposing
        /// side from BattleSide.GetOtherSide, and any other code returns 0. With initiative set on
        /// a betraying member the code is flipped first, so asking for side 2 yields its own side.
        /// </summary>
        public int GetRelativeSide(int relativeSide, bool initiative = false)
        {
            int result = 0;
            if (initiative && betray)
            {
                relativeSide = BattleSide.GetOtherSide(relativeSide);
            }
            switch (relativeSide)
            {
                case 1:
                    result = side;
                    break;
                case 2:
                    result = BattleSide.GetOtherSide(side);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns 1 when otherSide equals this member's side and 2 otherwise; with initiative set
        /// on a betraying member, otherSide is flipped first, so the member's own side comes back
        /// as 2.
        /// </summary>
        public int GetSideRelation(int otherSide, bool initiative = false)
        {
            if (initiative && betray)
            {
                otherSide = BattleSide.GetOtherSide(otherSide);
            }
            return side == otherSide ? 1 : 2;
        }

        /// <summary>
        /// Applies the action's effects first, because HandleActionInfo may mark a hit weak; weak
        /// actions are finished on the spot through SetCanCallBack and SetStateOver instead of
        /// being dispatched as an action event.
        /// </summary>
        public void DoCharacterAction(CharacterActionInfo info)
        {
            HandleActionInfo(info);
            if (info.weak)
            {
                info.SetCanCallBack();
                info.SetStateOver();
            }
            else
            {
                DispatchEvent(new MemberInfoEvent("action", info));
            }
        }

        private void HandleActionInfo(CharacterActionInfo info)
        {
            // Only BE_HIT actions carry state changes; other action types pass through untouched.
            switch (info.detailType)
            {
                case CharacterActionType.BE_HIT:
                    BeHitActionInfo beHitInfo = info as BeHitActionInfo;
                    List<IHitInfo> hitInfos = beHitInfo.hitInfos;
                    List<IEffectInfo> effectInfos = beHitInfo.effectInfos;
                    if (hitInfos != null)
                    {
                        hitInfos.ForEach((IHitInfo hitInfo) => { hitInfo.CaculateAll(); });
                        if (!beHitInfo.weak)
                        {
                            // An action not already weak becomes weak when every hit deals less
                            // than 10% of its target's maxHp; hitValue is negative for damage, so
                            // against maxHp 1000 hits of -80 and -90 are weak, while a single -150
                            // makes the whole action non-weak.
                            beHitInfo.weak = hitInfos.TrueForAll((IHitInfo hitInfo) => { return -hitInfo.hitValue < hitInfo.target.attribute.maxHp * 0.1f; });
                        }

                        foreach (IHitInfo hitInfo in hitInfos)
                        {
                            // Each hit is applied only after all hits were calculated and the weak
                            // flag was decided.
                            HandleEffectInfo(hitInfo);
                        }
                    }
                    if (effectInfos != null)
                    {
                        // Plain effects are calculated and applied one at a time, after all hits.
                        effectInfos.ForEach((IEffectInfo effectInfo) => {
                            effectInfo.CaculateAll();
                            HandleEffectInfo(effectInfo);
                        });
                    }
                    break;
            }
        }

        /// <summary>
        /// Applies one effect to its target only while the target is LIVE and the battle result is
        /// still -1; ignoreBattleResult lifts the result check for the restores from HandleEnd.
        /// Value changes go through the hp and fury setters, so their clamps and change events
        /// apply.
        /// </summary>
        public void HandleEffectInfo(IEffectInfo info, bool ignoreBattleResult = false)
        {
            MemberInfo caster = info.caster;
            MemberInfo target = info.target;
            if (target.lifeState == LifeState.LIVE)
            {
                if (_sharedBattleInfo.battleResult == -1 || ignoreBattleResult)
                {
                    //取得命中结果、发送击中事件
                    if (!info.isImmune && info.isHit)
                    {
                        // IHitInfo changes the target's hp and the fury of both target and caster;
                        // IFuryInfo changes only the target's fury; other effect types skip value
                        // changes but still reach the events below.
                        if (info is IHitInfo)
                        {
                            target.hp += (info as IHitInfo).hitValue;
                            target.fury += (info as IHitInfo).targetFury;
                            caster.fury += (info as IHitInfo).casterFury;
                        }
                        else if ((info is IFuryInfo))
                        {
                            target.fury += (info as IFuryInfo).hitValue;
                        }

                        if (info.causeTargetDead)
                        {
                            // A fatal effect forces the target's hp and fury to zero through the
                            // setters before the life state is changed.
                            target.hp = 0;
                            target.fury = 0;
                            if (canRevive)
                            {
                                reviveInfo.reviveCount += 1;
                                lifeState = LifeState.CORPSE;
                            } else
                            {
                                lifeState = LifeState.DEAD;
                            }
                        }
                    }

                    // Follow-ups of a skill hit run even when the hit itself missed or was immune:
                    // drains apply only with a positive calculated value, extra hits always apply,
                    // both by recursion, and effect-trigger skills reach the caster as
                    // cast_extra_active_skill events.
                    if (info is SkillHitInfo)
                    {
                        SkillHitInfo shInfo = info as SkillHitInfo;

                        List<SkillDrainsInfo> drainsInfos = shInfo.drainsInfos;
                        foreach (SkillDrainsInfo drainsInfo in drainsInfos)
                        {
                            drainsInfo.CaculateAll();
                            if (drainsInfo.hitValue > 0)
                            {
                                HandleEffectInfo(drainsInfo);
                            }
                        }

                        List<SkillExtraHitInfo> extraHitInfos = shInfo.extraHitInfos;
                        foreach (SkillExtraHitInfo extraHitInfo in extraHitInfos)
                        {
                            extraHitInfo.CaculateAll();
                            HandleEffectInfo(extraHitInfo);
                        }

                        List<ActiveSkillInfo> skills = shInfo.effectTriggerSkills;
                        for (int i = 0; i < skills.Count; i++)
                        {
                            caster.DispatchEvent(new MemberInfoEvent("cast_extra_active_skill", skills[i]));
                        }
                    }

                    // be_hit is sent on the target after all value changes and follow-ups, then
                    // the effect's own Trigger runs.
                    target.DispatchEvent(new MemberInfoEvent("be_hit", info));
                    info.Trigger();
                }
            }
        }

        public void DoEffectAction(CharacterEffectActionInfo info)
        {
            DispatchEvent(new MemberInfoEvent("action_effect", info));
        }

        /// <summary>
        /// Each sort_by_* factory returns a Comparison for List.Sort: order true sorts ascending,
        /// false sorts descending, and equal keys compare as 0. For stands 3 and 5 with order true,
        /// 3 compares as -1 and sorts first.
        /// </summary>
        public static Comparison<MemberInfo> sort_by_stand(bool order)
        {
            return delegate(MemberInfo m1, MemberInfo m2)
            {
                if (m1.stand == m2.stand)
                {
                    return 0;
                }
                else
                {
                    return (order ? (m1.stand > m2.stand ? 1 : -1) : (m1.stand > m2.stand ? -1 : 1));
                }
            };
        }

        public static Comparison<MemberInfo> sort_by_distance(Vector3 locate, bool order)
        {
            return delegate(MemberInfo m1, MemberInfo m2)
            {
                // Distance is measured to the member's edge by subtracting its radius: a member 5
                // away with radius 1 scores 4 and sorts, ascending, before one 4.5 away with
                // radius 0.2, which scores 4.3.
                float size1 = DistHelper.Distance(locate, m1.position) - m1.radius;
                float size2 = DistHelper.Distance(locate, m2.position) - m2.radius;
                if (size1 == size2)
                {
                    return 0;
                }
                else
                {
                    return (order ? (size1 > size2 ? 1 : -1) : (size1 > size2 ? -1 : 1));
                }
            };
        }

        public static Comparison<MemberInfo> sort_by_hp(bool order)
        {
            return delegate(MemberInfo m1, MemberInfo m2)
            {
                if (m1.hp == m2.hp)
                {
                    return 0;
                }
                else
                {
                    return (order ? (m1.hp > m2.hp ? 1 : -1) : (m1.hp > m2.hp ? -1 : 1));
                }
            };
        }

        public static Comparison<MemberInfo> sort_by_hp_percent(bool order)
        {
            return delegate (MemberInfo m1, MemberInfo m2)
            {
                // Compares hp as a fraction of maxHp: 300/1000 = 0.3 ranks below 500/1000 = 0.5 in
                // ascending order, regardless of absolute hp.
                float percent1 = (float)m1.hp / (float)m1.attribute.maxHp;
                float percent2 = (float)m2.hp / (float)m2.attribute.maxHp;
                if (percent1 == percent2)
                {
                    return 0;
                }
                else
                {
                    return (order ? (percent1 > percent2 ? 1 : -1) : (percent1 > percent2 ? -1 : 1));
                }
            };
        }

        public static Comparison<MemberInfo> sort_by_max_hp(bool order)
        {
            return delegate(MemberInfo m1, MemberInfo m2)
            {
                if (m1.attribute.maxHp == m2.attribute.maxHp)
                {
                    return 0;
                }
                else
                {
                    return (order ? (m1.attribute.maxHp > m2.attribute.maxHp ? 1 : -1) : (m1.attribute.maxHp > m2.attribute.maxHp ? -1 : 1));
                }
            };
        }

        public static Comparison<MemberInfo> sort_by_fury(bool order)
        {
            return delegate(MemberInfo m1, MemberInfo m2)
            {
                if (m1.fury == m2.fury)
                {
                    return 0;
                }
                else
                {
                    return (order ? (m1.fury > m2.fury ? 1 : -1) : (m1.fury > m2.fury ? -1 : 1));
                }
            };
        }

        public static Comparison<MemberInfo> sort_by_strength(bool order)
        {
            return delegate (MemberInfo m1, MemberInfo m2)
            {
                if (m1.attribute.strength == m2.attribute.strength)
                {
                    return 0;
                }
                else
                {
                    return (order ? (m1.attribute.strength > m2.attribute.strength ? 1 : -1) : (m1.attribute.strength > m2.attribute.strength ? -1 : 1));
                }
            };
        }

        public static Comparison<MemberInfo> sort_by_agility(bool order)
        {
            return delegate (MemberInfo m1, MemberInfo m2)
            {
                if (m1.attribute.agility == m2.attribute.agility)
                {
                    return 0;
                }
                else
                {
                    return (order ? (m1.attribute.agility > m2.attribute.agility ? 1 : -1) : (m1.attribute.agility > m2.attribute.agility ? -1 : 1));
                }
            };
        }

        public static Comparison<MemberInfo> sort_by_inteligence(bool order)
        {
            return delegate (MemberInfo m1, MemberInfo m2)
            {
                if (m1.attribute.inteligence == m2.attribute.inteligence)
                {
                    return 0;
                }
                else
                {
                    return (order ? (m1.attribute.inteligence > m2.attribute.inteligence ? 1 : -1) : (m1.attribute.inteligence > m2.attribute.inteligence ? -1 : 1));
                }
            };
        }

        public static Comparison<MemberInfo> sort_by_life_state(bool order)
        {
            return delegate (MemberInfo m1, MemberInfo m2)
            {
                if (m1.lifeState == m2.lifeState)
                {
                    return 0;
                }
                else
                {
                    // Orders by the enum's integer value, so the ranking follows the numeric
                    // values of LifeState.
                    return (order ? ((int)m1.lifeState > (int)m2.lifeState ? 1 : -1) : ((int)m1.lifeState > (int)m2.lifeState ? -1 : 1));
                }
            };
        }

        /* ICollisionInfo BEGIN */
        public int collisionType { get { return CollisionType.MEMBER; } }

        public void CollisionEnter(ICollisionInfo info)
        {

        }

        public void CollisionEnterWall(int id) { }

        public void CollisionEnterFloor(int id)
        {
            // Landing: moveState resets to STILL only on the first floor contact, when no floor
            // was touched; contact with further floors only records the id, and an id already
            // present is not added again.
            if (_standFloors.Count == 0)
            {
                moveState = MoveState.STILL;
            }
            if (_standFloors.IndexOf(id) == -1)
            {
                _standFloors.Add(id);
            }
        }

        public void CollisionExit(ICollisionInfo info)
        {

        }

        public void CollisionExitWall(int id) { }

        public void CollisionExitFloor(int id)
        {
            // Removing an id that was never recorded has no effect; standOnFloor turns false once
            // the last floor is left.
            _standFloors.Remove(id);
        }
        /* ICollisionInfo END */

        public void HandleEnd()
        {
            // Runs when the member dies through the lifeState setter and can also be called
            // directly; it first detaches listeners and removes every buff.
            DelMemberInfoEvent();
            buffInfo.Clear();
            List<SkillNegativeInfo> sniList = negativeInfo.GetAll();
            // Walks from the end, which stays correct even if Del shrinks the same list GetAll
            // returned; ENTER_ENCHANT entries and SELF_COUNTERMEASURE entries with a LIFE_LOWER
            // condition are kept and all others are removed.
            for (int i = sniList.Count - 1; i >= 0; i--)
            {
                if ((int)sniList[i].skillEffect.type == SKILL_EFFECT_TYPE.ENTER_ENCHANT
                    || ((int)sniList[i].skillEffect.type == SKILL_EFFECT_TYPE.SELF_COUNTERMEASURE && (sniList[i].skillEffect as SkillConditionEffect).conditionType == ConditionNegativeType.LIFE_LOWER)) continue;
                negativeInfo.Del(sniList[i]);
            }
            // A summon still LIVE is set to DEAD, which re-enters HandleEnd through the lifeState
            // setter, and that inner pass finds DEAD and takes the else branch. Every other
            // member, and any summon that is not live, has burst, skill, attack and walk blocked
            // by four raised gate counters.
            switch (typeInfo.type)
            {
                case BattleMemberType.SUMMON:
                    if (lifeState == LifeState.LIVE)
                    {
                        lifeState = LifeState.DEAD;
                    }
                    else
                    {
                        this[MEMBER_INFO.FREEZE]++;
                        this[MEMBER_INFO.ENCHANT]++;
                        this[MEMBER_INFO.MALICIOUS]++;
                        this[MEMBER_STATE.ATTACK_FREEZE]++;
                    }
                    break;
                default:
                    this[MEMBER_INFO.FREEZE]++;
                    this[MEMBER_INFO.ENCHANT]++;
                    this[MEMBER_INFO.MALICIOUS]++;
                    this[MEMBER_STATE.ATTACK_FREEZE]++;
                    break;
            }
            // The restore step runs when battleResult is 1 or the lose type is NONE or NORMAL, and
            // only for heroes still LIVE; a member that arrived here through death is not LIVE, so
            // only direct calls restore anything.
            if (sharedBattleInfo.battleResult == 1 || sharedBattleInfo.battleLoseType == BattleLoseType.NONE || sharedBattleInfo.battleLoseType == BattleLoseType.NORMAL)
            {
                if (typeInfo.type == BattleMemberType.HERO && lifeState == LifeState.LIVE)
                {
                    if (attribute.hp_recovery > 0)
                    {
                        // Recovery values are cast to long and routed through HandleEffectInfo
                        // with ignoreBattleResult, so a decided result does not skip them and the
                        // hp and fury clamps still apply.
                        HpRestoreInfo hpInfo = new HpRestoreInfo(this, (long)attribute.hp_recovery);
                        HandleEffectInfo(hpInfo, true);
                    }
                    if (attribute.fury_recovery > 0)
                    {
                        FuryRestoreInfo furyInfo = new FuryRestoreInfo(this, (long)attribute.fury_recovery);
                        HandleEffectInfo(furyInfo, true);
                    }
                }

            }
        }

        public void SettleAll()
        {
            // Writes the end state back into typeInfo.baseInfo for heroes and monsters only: live
            // is false only for DEAD, so a CORPSE still counts as live, and hp and fury are cast
            // to int.
            switch (typeInfo.type)
            {
                case BattleMemberType.HERO:
                case BattleMemberType.MONSTER:
                    BaseHeroInfo bhi = typeInfo.baseInfo;
                    bhi.live = lifeState != LifeState.DEAD;
                    bhi.currentHp = (int)hp;
                    bhi.currentFury = (int)fury;
                    break;
            }
        }
    }
}
