/*
 * Keeps one ActionController per battle member and turns that member's events into action packages
 * queued on it. Add creates the controller and subscribes four handlers on the member, and Del
 * removes both, so these handlers only fire for members currently in the map. A life change queues
 * a kill package. An extra active skill selects targets and queues a maintained attack package. An
 * inserted action is routed by its package type. Create-action events build one child package per
 * target and attach it to the parent package, not to a controller. The shared MemberManager
 * supplies target selection and the crowd-center proxy for each package built here.
 */
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;

namespace Battle
{
    public class ActionManager: RadioMap<MemberInfo, ActionController>
    {
        /// <summary>
        /// Source of target selection, range queries and the crowd-center proxy used by the
        /// handlers below.
        /// </summary>
        private MemberManager _memberManager;
        /// <summary>
        /// Assigned through ConfigManager rather than the constructor.
        /// </summary>
        private Manager _manager;

        public ActionManager(MemberManager memberManager)
        {
            _memberManager = memberManager;
        }

        public void ConfigManager(Manager manager)
        {
            _manager = manager;
        }

        /// <summary>
        /// A member already present is ignored, so its listeners are never registered twice. The
        /// controller is stored before the listeners are attached, so any handler that runs
        /// afterwards can find it through GetValue.
        /// </summary>
        public override void Add(MemberInfo memberInfo)
        {
            if (!Contains(memberInfo))
            {
                base.Add(memberInfo, new ActionController(memberInfo));
                AddMemberInfoEvent(memberInfo);
            }
        }

        /// <summary>
        /// The controller and the listeners are removed together, so this member's events stop
        /// reaching these handlers once it has left the map.
        /// </summary>
        public override void Del(MemberInfo memberInfo)
        {
            if (Contains(memberInfo))
            {
                base.Del(memberInfo);
                DelMemberInfoEvent(memberInfo);
            }
        }

        /// <summary>
        /// Removal in DelMemberInfoEvent matches on both the event name and the handler delegate,
        /// so these four pairs must be kept identical there.
        /// </summary>
        private void AddMemberInfoEvent(MemberInfo memberInfo)
        {
            memberInfo.AddEventListener("insert_action", InsertActionHandler);
            memberInfo.AddEventListener("create_action", CreateActionHandler);
            memberInfo.AddEventListener("cast_extra_active_skill", CastExtraActiveSkillHandler);
            memberInfo.AddEventListener("life_change", LifeChangeHandler);
        }

        private void DelMemberInfoEvent(MemberInfo memberInfo)
        {
            memberInfo.RemoveEventListener("insert_action", InsertActionHandler);
            memberInfo.RemoveEventListener("create_action", CreateActionHandler);
            memberInfo.RemoveEventListener("cast_extra_active_skill", CastExtraActiveSkillHandler);
            memberInfo.RemoveEventListener("life_change", LifeChangeHandler);
        }

        /// <summary>
        /// Any life change, whatever its direction, queues a kill package with the walk,
        /// attack-skill and burst flags all set. It goes on the controller of the member that
        /// raised the event.
        /// </summary>
        private void LifeChangeHandler(IEvent e)
        {
            MemberInfo info = e.target as MemberInfo;
            KillActionPackage package = new KillActionPackage (info);
            package.killWalk = true;
            package.killAtsk = true;
            package.killBurst = true;
            GetValue (info).AddAction (package);
        }

        /// <summary>
        /// Casts a skill outside the normal flow. It checks the fury gate, selects targets from the
        /// caster's position, parses the skill's raw action and adds it as a maintained action.
        /// Nothing happens when the gate fails, no target is found or parsing returns null.
        /// </summary>
        private void CastExtraActiveSkillHandler(IEvent e)
        {
            MemberInfo caster = e.target as MemberInfo;
            ActiveSkillInfo skillInfo = e.eventData as ActiveSkillInfo;
            bool effect = true;
            // Type 1 skills fire only at full fury. For example, fury 80 with maxFury 100 sets
            // effect to false and the method ends, while fury 100 passes.
            if (skillInfo.type == 1)
            {
                effect = caster.fury >= caster.attribute.maxFury;
            }
            if (effect)
            {
                // The null last argument passes no pre-filtered candidate list, unlike the bounce
                // path further down, which supplies one.
                List<MemberInfo> targets = _memberManager.SelectTarget(caster, caster.position, skillInfo.castArea, skillInfo.skillTargetInfo, skillInfo.hitType, null);
                if (targets.Count > 0)
                {
                    ActionInfoRaw actionRaw = Singleton<SkillActionParser>.inst.Parse(skillInfo.raw, false);
                    if (actionRaw != null)
                    {
                        AtskDynamicInfo dInfo = new AtskDynamicInfo();
                        dInfo.skillInfo = skillInfo;
                        dInfo.caster = caster;
                        dInfo.targets = targets;
                        dInfo.centerProxy = _memberManager.GetCrowdCenterProxy(true);
                        ActionInfo aInfo = actionRaw.ParseToAction();
                        AtskActionPackage package = new AtskActionPackage(caster, aInfo);
                        package.SetDynamic(dInfo);
                        package.weak = (caster.attackState == AttackState.ATTACKING || caster.skillState == SkillState.CASTING || caster.burstState == BurstState.CASTING);
                        // The package is marked weak when the caster is already attacking, casting
                        // a skill or casting a burst. It then goes into the maintained queue
                        // rather than the normal one.
                        GetValue(caster).AddMaintainAction(package);
                        SkillCastInfo skillCastInfo = new SkillCastInfo(caster, skillInfo);
                        skillCastInfo.Trigger();
                        // Fury is spent only after the package is queued and the cast is
                        // triggered, so an empty target list or a failed parse leaves fury
                        // untouched.
                        if (skillInfo.type == 1)
                        {
                            caster.fury = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The controller is looked up for the target named in the event data, which can differ
        /// from the member that raised the event. Packages of type -1 go to the maintained queue
        /// and every other type to the normal queue.
        /// </summary>
        private void InsertActionHandler(IEvent e)
        {
            InsertActionInfo info = e.eventData as InsertActionInfo;
            ActionController controller = GetValue(info.target);
            if (controller != null)
            {
                ActionPackage package = info.GetInsertAction();
                if (package.type == -1)
                {
                    controller.AddMaintainAction(package);
                }
                else
                {
                    controller.AddAction(package);
                }
            }
            else
            {
                // With no controller returned for the target, the insert info is marked over
                // instead of being queued anywhere.
                info.SetStateOver();
            }
        }

        /// <summary>
        /// Dispatches on the create type: 2 goes to the collision-effect handler, 4 to target
        /// selection and 11 to the special handler. Any other type is ignored.
        /// </summary>
        private void CreateActionHandler(IEvent e)
        {
            ICreateActionInfo info = e.eventData as ICreateActionInfo;
            switch (info.type)
            {
            case 2:
                HandleEffectCreateAction(info);
                break;
            case 4:
                HandleTargetSelectionCreateAction(info);
                break;
            case 11:
                HandleSpecialCreateAction(info);
                break;
            }
        }

        /// <summary>
        /// Only detail type 16 yields targets, taken as given from the continuous action info. Any
        /// other detail type leaves targets null and creates nothing.
        /// </summary>
        private void HandleSpecialCreateAction(ICreateActionInfo actionInfo)
        {
            List<MemberInfo> targets = null;
            ActionPackage parentPackage = actionInfo.createPackage as ActionPackage;
            MemberInfo caster = actionInfo.caster;
            AtskDynamicInfo parentDynamicInfo = parentPackage.dynamicInfo as AtskDynamicInfo;
            switch (actionInfo.detailType)
            {
            case 16:
                {
                    ContinouseActionInfo triggerInfo = actionInfo as ContinouseActionInfo;
                    targets = triggerInfo.targets;
                    break;
                }
            }
            if (targets != null && targets.Count > 0)
            {
                // Each target gets its own child package whose dynamic info is a child clone of
                // the parent's, narrowed to that single target. The loop runs from the last index
                // down, so targets [A, B, C] attach packages for C, then B, then A.
                for (int i = targets.Count - 1; i >= 0; i--)
                {
                    // ParseToAction is called once per target rather than once overall, so each
                    // package is built from its own call's result.
                    ActionInfo aInfo = actionInfo.actionRaw.ParseToAction();
                    ActionPackage package = new ActionPackage(caster, aInfo);
                    AtskDynamicInfo dInfo = parentDynamicInfo.CloneAsChild();
                    dInfo.caster = caster;
                    dInfo.targets =  new List<MemberInfo>{ targets[i] };
                    dInfo.centerProxy = _memberManager.GetCrowdCenterProxy(true);
                    package.SetDynamic(dInfo);
                    parentPackage.AddExtraActionPackage(package, false);
                }
            }
        }

        /// <summary>
        /// Detail types 4 and 2 both read the collision list gathered so far and keep only members
        /// on the side resolved for the caster. They then clear that list so the same collisions
        /// are not consumed on the next trigger. Clearing also drops collided members of other
        /// sides.
        /// </summary>
        private void HandleEffectCreateAction(ICreateActionInfo actionInfo)
        {
            List<MemberInfo> targets = null;
            ActionPackage parentPackage = actionInfo.createPackage as ActionPackage;
            MemberInfo caster = actionInfo.caster;
            AtskDynamicInfo parentDynamicInfo = parentPackage.dynamicInfo as AtskDynamicInfo;
            switch (actionInfo.detailType)
            {
            case 4:
                {
                    P2CEffectActionInfo triggerInfo = actionInfo as P2CEffectActionInfo;
                    List<MemberInfo> collisionTargets = triggerInfo.currentCollision;
                    // GetRelativeSide converts the configured side into an absolute side as seen
                    // from the caster before it is compared with each member's side.
                    int side = caster.GetRelativeSide(triggerInfo.side, true);
                    targets = collisionTargets.FindAll(delegate(MemberInfo info) 
                    {
                        return info.side == side;
                    }
                    );
                    collisionTargets.Clear();
                    break;
                }
            case 2:
                {
                    StaticCollideEffectActionInfo triggerInfo = actionInfo as StaticCollideEffectActionInfo;
                    List<MemberInfo> collisionTargets = triggerInfo.currentCollision;
                    int side = caster.GetRelativeSide(triggerInfo.side, true);
                    targets = collisionTargets.FindAll(delegate(MemberInfo info) 
                    {
                        return info.side == side;
                    }
                    );
                    collisionTargets.Clear();
                    break;
                }
            }
            if (targets != null && targets.Count > 0)
            {
                for (int i = targets.Count - 1; i >= 0; i--)
                {
                    ActionInfo aInfo = actionInfo.actionRaw.ParseToAction();
                    ActionPackage package = new ActionPackage(caster, aInfo);
                    AtskDynamicInfo dInfo = parentDynamicInfo.CloneAsChild();
                    dInfo.caster = caster;
                    dInfo.targets =  new List<MemberInfo>{ targets[i] };
                    dInfo.centerProxy = _memberManager.GetCrowdCenterProxy(true);
                    package.SetDynamic(dInfo);
                    parentPackage.AddExtraActionPackage(package, false);
                }
            }
        }

        /// <summary>
        /// Handles two flows. Detail type 5 is a bounce: from each member in the bounce's current
        /// list it picks new targets around that member and builds a package whose next step
        /// re-enters this method. It then replaces the current list with the new hops, and the
        /// bounce ends only when a round finds no one. Other detail types collect targets once,
        /// filter them, build one child package per target and mark the create action over.
        /// </summary>
        private void HandleTargetSelectionCreateAction(ICreateActionInfo actionInfo)
        {
            List<MemberInfo> targets = null;
            ActionPackage parentPackage = actionInfo.createPackage as ActionPackage;
            AtskDynamicInfo parentDynamicInfo = parentPackage.dynamicInfo as AtskDynamicInfo;
            // Depend type 4 is looked up on the parent's dynamic info, and the active skill found
            // there supplies the hit type for both flows.
            IActiveSkillInfo currentSkillInfo = parentDynamicInfo.FindDepend(new ActionDependInfo(4)) as IActiveSkillInfo;
            MemberInfo caster = actionInfo.caster;
            if (actionInfo.detailType == 5)
            {
                CreateBounceActionInfo bounceCInfo = actionInfo as CreateBounceActionInfo;
                List<MemberInfo> prevs = bounceCInfo.current;
                List<MemberInfo> currents = new List<MemberInfo>();
                foreach (MemberInfo prevInfo in prevs)
                {
                    // Candidates are the members within bounceArea of the previous hop, on the
                    // side resolved relative to that previous member rather than to the caster.
                    List<MemberInfo> memberInfos = _memberManager.SelectMemberListInCircle(prevInfo.GetRelativeSide(bounceCInfo.bounceTargetInfo.side, false), 
                        prevInfo.position, bounceCInfo.bounceArea);
                    // Keeps only the members for which AcceptBounce returns false, so the
                    // predicate's result is inverted here.
                    memberInfos = memberInfos.FindAll(delegate(MemberInfo filterTarget)
                        {
                            return !bounceCInfo.AcceptBounce(filterTarget);
                        }
                    );
                    // SelectTarget chooses from those candidates using the previous member as the
                    // origin. Its result overwrites targets on every pass of the outer loop.
                    targets = _memberManager.SelectTarget(prevInfo, prevInfo.position, bounceCInfo.bounceArea, bounceCInfo.bounceTargetInfo, currentSkillInfo.hitType, memberInfos);
                    foreach (MemberInfo memberInfo in targets)
                    {
                        // Records one more bounce on the chosen member before its package is
                        // built.
                        bounceCInfo.AddMemberBounceTime(memberInfo, 1);
                        ActionInfo aInfo = actionInfo.actionRaw.ParseToAction();
                        // AppendNext links a delegate step after the parsed action. That step is
                        // guarded by a callback built from the bounce condition type and value and
                        // configured with 1.
                        ActionCallBackInfo callbackInfo = new ActionCallBackInfo(bounceCInfo.bounceConditionType, bounceCInfo.bounceConditionVal);
                        callbackInfo.ConfigCallBack(1, null);
                        DelegateActionInfo dInfo = new DelegateActionInfo();
                        // The factory captures the create info, so the delegate calls this method
                        // again with the same bounce info. By then its current list has been
                        // updated, which is how each hop schedules the next one.
                        System.Func<ICreateActionInfo, System.Action> funcCreator = 
                            (iinfo) => {
                            return delegate()
                            {
                                HandleTargetSelectionCreateAction(iinfo);
                            };
                        };
                        dInfo.func = funcCreator(actionInfo);
                        aInfo.AppendNext(dInfo, callbackInfo);
                        ActionPackage package = new ActionPackage(caster, aInfo);
                        AtskDynamicInfo dInfo2 = parentDynamicInfo.CloneAsChild();
                        dInfo2.caster = caster;
                        // Unlike the other child packages, bounce packages carry the hop's origin
                        // and destination in current and next instead of a target list.
                        dInfo2.current = prevInfo;
                        dInfo2.next = memberInfo;
                        dInfo2.centerProxy = _memberManager.GetCrowdCenterProxy(true);
                        package.SetDynamic(dInfo2);
                        parentPackage.AddExtraActionPackage(package, false);
                        currents.Add(memberInfo);
                    }
                }
                // The list is refilled in place because prevs is the bounce info's own current
                // list, and the recursive call reads it from there. For example, current [A] with
                // new hits [B, C] becomes [B, C]. A round with zero hits ends the bounce through
                // SetStateOver.
                if (currents.Count > 0)
                {
                    prevs.Clear();
                    prevs.AddRange(currents);
                }
                else
                {
                    actionInfo.SetStateOver();
                }
            }
            else
            {
                if (actionInfo.detailType == 1)
                {
                    CreateActionForEachTargetInfo eachTargetTriggerInfo = actionInfo as CreateActionForEachTargetInfo;
                    targets = eachTargetTriggerInfo.targets;
                }
                else
                {
                    CreateRangeActionInfo rangeTriggerInfo = actionInfo as CreateRangeActionInfo;
                    SkillTargetInfo filter = rangeTriggerInfo.filter;
                    switch (actionInfo.detailType)
                    {
                    case 2:
                        CreateCircleRangeActionInfo circleRangeTriggerInfo = actionInfo as CreateCircleRangeActionInfo;
                        // Circle ranges use the trigger's own center and radius, not the caster's
                        // position.
                        int side0 = caster.GetRelativeSide(filter.side, true);
                        targets = _memberManager.SelectMemberListInCircle(side0, circleRangeTriggerInfo.center, circleRangeTriggerInfo.radius);
                        break;
                    case 3:
                        CreateSectorRangeActionInfo sectorRangeTriggerInfo = actionInfo as CreateSectorRangeActionInfo;
                        int side1 = caster.GetRelativeSide(filter.side, true);
                        Vector3 p1 = sectorRangeTriggerInfo.locate1;
                        Vector3 p2 = sectorRangeTriggerInfo.locate2;
                        // The sector faces from locate1 toward locate2. When both points coincide,
                        // the zero vector is replaced by the caster's facing: locate1 = locate2 =
                        // (1,0,1) gives (0,0,0), which becomes caster.rotation * Vector3.forward.
                        Vector3 forward1 = p2 - p1;
                        if (forward1 == Vector3.zero)
                        {
                            forward1 = (caster.rotation * Vector3.forward);
                        }
                        targets = _memberManager.SelectMemberListInSector(side1, p1, forward1, sectorRangeTriggerInfo.radius, sectorRangeTriggerInfo.angle);
                        break;
                    case 4:
                        CreateRectRangeActionInfo rectRangeTriggerInfo = actionInfo as CreateRectRangeActionInfo;
                        int side2 = caster.GetRelativeSide(filter.side, true);
                        Vector3 center = rectRangeTriggerInfo.locate1;
                        Vector3 p3 = rectRangeTriggerInfo.locate2;
                        // Rectangle ranges follow the same fallback rule, with locate1 as the
                        // center and the direction toward locate2 as forward.
                        Vector3 forward2 = p3 - center;
                        if (forward2 == Vector3.zero)
                        {
                            forward2 = (caster.rotation * Vector3.forward);
                        }
                        targets = _memberManager.SelectMemberListInRect(side2, center, forward2, rectRangeTriggerInfo.width, rectRangeTriggerInfo.height);
                        break;
                    }
                    // Whatever the range query returned is passed through FilterTarget with the
                    // range's filter and the skill's hit type.
                    targets = _memberManager.FilterTarget(caster, targets, filter, currentSkillInfo.hitType, null);
                }
                if (targets != null && targets.Count > 0)
                {
                    for (int i = targets.Count - 1; i >= 0; i--)
                    {
                        ActionInfo aInfo = actionInfo.actionRaw.ParseToAction();
                        ActionPackage package = new ActionPackage(caster, aInfo);
                        AtskDynamicInfo dInfo = parentDynamicInfo.CloneAsChild();
                        dInfo.caster = caster;
                        dInfo.targets =  new List<MemberInfo>{ targets[i] };
                        dInfo.centerProxy = _memberManager.GetCrowdCenterProxy(true);
                        package.SetDynamic(dInfo);
                        parentPackage.AddExtraActionPackage(package, false);
                    }
                }
                // Non-bounce creations finish after a single pass, whether or not any target was
                // found.
                actionInfo.SetStateOver();
            }
        }
    }
}
