/*
 * Names the event types raised on a member's info object. They cover actions, movement and attack
 * states, the burst and skill flow, readiness, hits, hp, fury, life, display changes and drops.
 * Listeners subscribe by the string values, so a value and its listeners must match exactly. In
 * this battle code, EffectController reacts to EFFECT and LAYER_CHANGE, and condition passives
 * react to BE_HIT and HP_CHANGE. A type in angle brackets in a trailing comment names the payload
 * expected in the event data.
 */
using Interface.Base;
using System;

namespace Battle
{
    public class MemberInfoEvent : CustomEvent
    {
        public const string ACTION = "action";
        /// <summary>
        /// EFFECT carries an EffectActionInfo, which EffectController reads to choose and build the
        /// effect.
        /// </summary>
        public const string EFFECT = "effect";
        public const string ACTION_EFFECT = "action_effect";

        //打断播放动作 <Action>
        public const string INSERT_ACTION = "insert_action";
        //插入动作 <DirectActionInfo>
        public const string CREATE_ACTION = "create_action";

        public const string WALK_STATE_CHANGE = "walk_state_change";
        public const string MOVE_STATE_CHANGE = "move_state_change";
        public const string ATTACK_STATE_CHANGE = "attack_state_change";
        public const string SKILL_STATE_CHANGE = "skill_state_change";
        public const string BURST_CAST = "burst_cast";//大招发动
        /// <summary>
        /// Unlike most names here, the stored values of BURST_PAUSE and BURST_PLAY are just pause
        /// and play, with no burst prefix.
        /// </summary>
        public const string BURST_PAUSE = "pause";//大招暂停
        public const string BURST_PLAY = "play";//大招开始
        public const string BURST_STATE_CHANGE = "burst_state_change";
        public const string BURST_ENABLE_CHANGE = "burst_enable_change";
        public const string BURST_TRAGET_ENABLE = "burst_target_enable";//大招命中检查
        /// <summary>
        /// The stored value is spelled brust_manual, and matching is by exact string, so senders
        /// and listeners must keep that spelling.
        /// </summary>
        public const string BURST_MANUAL = "brust_manual";//手动点击 <MemberInfo>
        public const string SKILL_SUMMON = "skill_summon";//召唤技能 <CreatureActionInfo>
        public const string I_AM_READY = "i_am_ready";//表示自己可以准备 <MemberInfo>
        public const string READY_CHANGE = "ready_change";//参战准备状态改变 <MemberInfo>
        public const string STATE_UPDATE = "state_update";//自身或者队友 状态有更新
        /// <summary>
        /// BE_HIT carries a SkillHitInfo; condition passives read its effect type and its caster.
        /// </summary>
        public const string BE_HIT = "be_hit";//被击中
        /// <summary>
        /// Condition passives recheck the hp threshold on every HP_CHANGE.
        /// </summary>
        public const string HP_CHANGE = "hp_change";//<MemberInfo>
        public const string FURY_CHANGE = "fury_change";//怒气
        public const string LIFE_CHANGE = "life_change";//生存
        public const string LAYER_CHANGE = "layer_change";//层级改变 <>
        public const string RADIO_STATE_CHANGE = "radio_state_change";//Supply队列 状态改变 <MemberMagicInfo>
        public const string LIFE_CYCLE_CHANGE = "life_cycle_change";//角色的buff 需要释放
        public const string VISIBLE_CHANGE = "visible_change";//角色的可现状态改变
        public const string GRAVITY_CHANGE = "gravity_change";//角色的x OZ平面移动方向
        public const string MODEL_CHANGE = "model_change";
        public const string SHADER_CHANGE = "shader_change";
        public const string ANIM_ENABLE_CHANGE = "anim_enable_change";
        public const string ATSKBR_BE_BREAKED = "atskbr_be_breaked";//被攻击打断
        public const string AI_INFO_CHANGE = "ai_info_change";
        public const string KILLING = "killing";
        /// <summary>
        /// The stored value is drop_Gold, with a capital G, and comparisons are case-sensitive.
        /// </summary>
        public const string DROP_GOLD = "drop_Gold";//转入独立系统 播放掉落效果
        public const string CAST_EXTRA_ACTIVE_SKILL = "cast_extra_active_skill";//攻击状态下释放

        public const string PLAY_SOUND = "play_sound";//播放音效

        public MemberInfoEvent(string eventType, object data = null) : base(eventType, data) { }
    }
}
