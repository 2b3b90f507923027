/*
 * Runs one member's ultimate-skill cycle on each tick. In CD it waits until fury reaches max fury.
 * In OK it either casts at once, when auto-cast is on, or only refreshes whether any target is in
 * reach. In CASTING it returns to CD once the queued burst action reports finished. CastSkill is
 * public, so it can also be called directly; it selects targets, turns the skill's action data
 * into a package, queues that package on the action controller and resets fury. ConfigManager has
 * to be called before the OK state is reached, because target selection uses the member manager.
 */
using Interface.Base;
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
    public class BurstController : Radio
    {
        private MemberInfo _memberInfo;
        private MemberManager _memberManager;

        private ActionController _actionController;

        public BurstController(MemberInfo memberInfo, ActionController actionController)
        {
            this._memberInfo = memberInfo;
            this._actionController = actionController;
        }

        public void ConfigManager(MemberManager memberManager)
        {
            this._memberManager = memberManager;
        }

        public override void Update(int count, float deltaTime)
        {
            if (playing == true)
            {
                deltaTime *= speed;

                switch (_memberInfo.burstState)
                {
                    case BurstState.CD://愤怒cd阶段
                        // For example, with max fury 100, a fury of 100 moves the member to OK on
                        // this tick, while 99 keeps it in CD.
                        if (_memberInfo.fury >= _memberInfo.attribute.maxFury)
                        {
                            _memberInfo.burstState = BurstState.OK;
                        }
                        break;
                    case BurstState.OK://大招准备完成
                        if (_memberInfo.autoUseBurst == true)
                        {
                            CastSkill();
                        }
                        else
                        {
                            CaculateSkillTargetEnable();
                        }
                        break;
                    case BurstState.CASTING://大招施放中
                        // A null burstAction keeps the member in CASTING; the state only returns
                        // to CD once a package exists and reports its attack finished.
                        if (_memberInfo.burstAction != null && _memberInfo.burstAction.atskFinish == true)
                        {
                            _memberInfo.burstAction = null;
                            _memberInfo.burstState = BurstState.CD;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Writes to burstTargetEnable whether the burst could hit anyone right now. The local
        /// empty ends true only when bursts are enabled and target selection returns at least one
        /// member; otherwise it stays false.
        /// </summary>
        private void CaculateSkillTargetEnable()
        {
            bool empty = false;
            if (_memberInfo.burstEnable == true)
            {
                // The skill fetched with index 1 is the one used as the burst, both here and in
                // CastSkill.
                IActiveSkillInfo burstInfo = _memberInfo.skillInfo.GetActiveSkill(1);

                List<MemberInfo> _mList = _memberManager.SelectTarget(_memberInfo, _memberInfo.position, burstInfo.castArea, burstInfo.skillTargetInfo, burstInfo.hitType);
                empty = _mList.Count > 0;
            }
            _memberInfo.burstTargetEnable = empty;
        }

        /// <summary>
        /// Returns true only when bursts are enabled, the state is OK and at least one target is
        /// selected. In every other case no state changes and it returns false.
        /// </summary>
        public bool CastSkill()
        {
            if (_memberInfo.burstEnable == true && _memberInfo.burstState == BurstState.OK)
            {
                IActiveSkillInfo burstInfo = _memberInfo.skillInfo.GetActiveSkill(1);

                List<MemberInfo> _mList = _memberManager.SelectTarget(_memberInfo, _memberInfo.position, burstInfo.castArea, burstInfo.skillTargetInfo, burstInfo.hitType);
                if (_mList.Count > 0)
                {
                    //creat action package
                    ActionInfoRaw burstRaw = SkillActionParser.inst.Parse(burstInfo.raw);
                    ActionInfo actionInfo = burstRaw.ParseToAction();
                    AtskDynamicInfo dynActionInfo = new AtskDynamicInfo();
                    dynActionInfo.caster = _memberInfo;
                    dynActionInfo.targets = _mList;
                    dynActionInfo.skillInfo = burstInfo;
                    dynActionInfo.centerProxy = _memberManager.GetCrowdCenterProxy(true);

                    // The package is queued and also kept on the member, so that the CASTING
                    // branch of Update can poll its finish flag.
                    BurstActionPackage thisPackage = new BurstActionPackage(_memberInfo, actionInfo);
                    thisPackage.SetDynamic(dynActionInfo);
                    _actionController.AddAction(thisPackage);
                    _memberInfo.burstAction = thisPackage;
                    _memberInfo.burstState = BurstState.CASTING;
                    // Fury is set to burstFury rather than zero, so the next CD phase starts
                    // counting from that value.
                    _memberInfo.fury = _memberInfo.burstFury;
                    //大招播放啦
                    SkillCastInfo cast = new SkillCastInfo(_memberInfo, burstInfo);
                    cast.Trigger();

                    return true;
                }
            }
            return false;
        }
    }
}
