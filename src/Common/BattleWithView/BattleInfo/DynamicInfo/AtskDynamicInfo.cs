/*
 * Answers the depend requests of a skill's actions. Setters load the caster, targets, skill,
 * center lookup and fly-over point. FindDepend resolves fixed depends from these values, while
 * FindRealTimeDepend builds hit, fury, buff or summon infos from the skill's effects when asked.
 * InjectDepend lets an action write back the fly-over point. CloneAsChild makes children that
 * share the skill and use the parent's child count as their hit count.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Battle
{
    public class AtskDynamicInfo : DynamicInfo
    {
        private IActiveSkillInfo _skillInfo;
        /// <summary>
        /// Called with a side value and returns that side's center; 0 is passed for the overall
        /// center.
        /// </summary>
        private Func<int, Vector3> _centerProxy;
        private Vector3 _flyOver;
        private MemberInfo _caster;
        private List<MemberInfo> _targets;
        private MemberInfo _current;
        private MemberInfo _next;

        private List<AtskDynamicInfo> _children;
        private AtskDynamicInfo _parent;


        public AtskDynamicInfo()
        {
            this._children = new List<AtskDynamicInfo>();
        }


        public IActiveSkillInfo skillInfo { set { this._skillInfo = value; } }
        public MemberInfo caster { set { this._caster = value; } }
        public List<MemberInfo> targets { set { this._targets = value; } }
        public MemberInfo current { set { this._current = value; } }
        public MemberInfo next { set { this._next = value; } }
        public Func<int, Vector3> centerProxy { set { this._centerProxy = value; } }
        public Vector3 flyOver { set { this._flyOver = value; } }


        public override object FindDepend(ActionDependInfo info)
        {
            switch (info.type)
            {
                case ActionDependType.CASTER: return this._caster;
                case ActionDependType.TARGET:
                    {
                        if (info.index == -2) return this._targets;
                        if (info.index == -3) return this._current;
                        if (info.index == -4) return this._next;
                        // Other indexes are clamped to the last target, so with 3 targets index 5
                        // reads _targets[2]. _targets must be set and non-empty here.
                        var realIndex = Math.Min(info.index, this._targets.Count - 1);
                        return this._targets[realIndex];
                    }
                case ActionDependType.SKILL: return this._skillInfo;
                // Blue uses the caster's own side, red the side GetRelativeSide gives for TEAM2,
                // and all passes 0; each result is a boxed Vector3.
                case ActionDependType.BLUE_CENTER: return this._centerProxy(this._caster.side);
                case ActionDependType.RED_CENTER: return this._centerProxy(this._caster.GetRelativeSide(BattleSide.TEAM2));
                case ActionDependType.ALL_CENTER: return this._centerProxy(0);
                case ActionDependType.FLY_OVER: return this._flyOver;
            }
            return null;
        }
        public override object FindRealTimeDepend(ActionDependInfo info, object param = null)
        {
            switch (info.type)
            {
                case ActionDependType.HIT:
                    {
                        // A root info counts as one hit. A child uses its parent's child count,
                        // read live, so with three clones made before the hits, each hit gets 3.
                        var realHitCount = this._parent == null ? 1 : this._parent.childrenCount;
                        var skillEffects = new List<SkillEffect>();


                        var target = param as MemberInfo;
                        // Effects are gathered in this order: self effects, only when the target
                        // is the caster; then those for the caster's relation to the target's
                        // side; then those for every side. param must be the target MemberInfo.
                        if (this._caster == target) skillEffects.AddRange(this._skillInfo.FindSelfEffect(SkillEffectType.DAMAGE, SkillEffectType.HEAL));
                        var relation = this._caster.GetSideRelation(target.side);
                        skillEffects.AddRange(this._skillInfo.FindEffect(new int[] { SkillEffectType.DAMAGE, SkillEffectType.HEAL }, relation));
                        skillEffects.AddRange(this._skillInfo.FindEffect(new int[] { SkillEffectType.DAMAGE, SkillEffectType.HEAL }, BattleSide.ALL));


                        // One SkillHitInfo per gathered effect; an empty gather gives an empty
                        // list, not null.
                        return skillEffects.ConvertAll(skillEffect => {
                            return new SkillHitInfo(this._caster, target, this._skillInfo, skillEffect, realHitCount);
                        });
                    }
                case ActionDependType.FURY:
                    {
                        var skillEffects = new List<SkillEffect>();


                        var target = param as MemberInfo;
                        if (this._caster == target) skillEffects.AddRange(this._skillInfo.FindSelfEffect(SkillEffectType.FURY));
                        var relation = this._caster.GetSideRelation(target.side);
                        skillEffects.AddRange(this._skillInfo.FindEffect(new int[] { SkillEffectType.FURY }, relation));
                        skillEffects.AddRange(this._skillInfo.FindEffect(new int[] { SkillEffectType.FURY }, BattleSide.ALL));


                        // Same gathering as HIT, but for FURY effects and with no hit count; the
                        // list is typed as IEffectInfo.
                        return skillEffects.ConvertAll<IEffectInfo>(skillEffect => {
                            return new SkillFuryInfo(this._caster, target, this._skillInfo, skillEffect as SkillFuryEffect);
                        });
                    }
                case ActionDependType.BUFF:
                    {
                        var skillEffects = new List<SkillEffect>();


                        var target = param as MemberInfo;
                        if (this._caster == target) skillEffects.AddRange(this._skillInfo.FindSelfEffect(SkillEffectType.BUFF));
                        var relation = this._caster.GetSideRelation(target.side);
                        skillEffects.AddRange(this._skillInfo.FindEffect(new int[] { SkillEffectType.BUFF }, relation));
                        skillEffects.AddRange(this._skillInfo.FindEffect(new int[] { SkillEffectType.BUFF }, BattleSide.ALL));


                        // Buff results stay typed as SkillBuffInfo, unlike fury.
                        return skillEffects.ConvertAll<SkillBuffInfo>(skillEffect => {
                            return new SkillBuffInfo(this._caster, target, this._skillInfo, skillEffect as SkillBuffEffect);
                        });
                    }
                case ActionDependType.SUMMON:
                    {
                        // Summons ignore param and relation: TEAM1 effects come first, then
                        // all-side effects, then self effects, and no target goes into the info.
                        var skillEffects = this._skillInfo.FindEffect(new int[] { SkillEffectType.SUMMON }, BattleSide.TEAM1);
                        skillEffects.AddRange(this._skillInfo.FindEffect(new int[] { SkillEffectType.SUMMON }, BattleSide.ALL));
                        skillEffects.AddRange(this._skillInfo.FindSelfEffect(SkillEffectType.SUMMON));
                        return skillEffects.ConvertAll<SkillSummonInfo>(skillEffect => {
                            return new SkillSummonInfo(this._caster, this._skillInfo, skillEffect as SkillSummonEffect);
                        });
                    }
            }
            // Unlisted depend types give null.
            return null;
        }
        public override void InjectDepend(ActionDependInfo info, object depend)
        {
            switch (info.type)
            {
                // Only FLY_OVER is written back. depend must be a boxed Vector3 or the unboxing
                // throws, and other types are ignored.
                case ActionDependType.FLY_OVER: this.flyOver = (Vector3)depend; break;
            }
        }


        public AtskDynamicInfo parent { set { this._parent = value; } }
        public int childrenCount { get { return this._children.Count; } }
        /// <summary>
        /// Copies only the skill, so caster, targets, centers and fly-over must be set on the child
        /// before it answers depends. The child is counted in childrenCount, which feeds the HIT
        /// hit count of every child.
        /// </summary>
        public AtskDynamicInfo CloneAsChild()
        {
            var child = new AtskDynamicInfo();
            child.skillInfo = this._skillInfo;
            child.parent = this;
            this._children.Add(child);

            return child;
        }
    }
}
