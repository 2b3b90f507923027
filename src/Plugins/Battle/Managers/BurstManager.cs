/*
 * Runs burst skills and the pause around them. Members with a type-1 active skill get a
 * BurstController built on their ActionController, and every added member is subscribed to burst
 * events. A pause event moves the caster to layer 22, sets up the camera for the first caster, and
 * pauses the other listed members across the member, AI, attack, buff, action and effect managers.
 * A play event resumes them, returns the caster to layer 21 and resets the camera once no caster
 * remains. _burstCasters tracks overlapping casters, so the camera is restored only when the last
 * one ends.
 */
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;

namespace Battle
{
    public class BurstManager: RadioMap<MemberInfo, BurstController>
    {
        private MemberManager _memberManager;
        private ActionManager _actionManager;
        private EffectManager _effectManager;
        private AIManager _aiManager;
        private AttackManager _attackManager;
        private BuffManager _buffManager;

        /// <summary>
        /// Members currently inside a burst pause, in order of entry. The camera effect stays on
        /// while the list is non-empty, and listed members are skipped when others are paused or
        /// resumed.
        /// </summary>
        private List<MemberInfo> _burstCasters;

        public BurstManager(MemberManager memberManager, ActionManager actionManager, EffectManager effectManager, AIManager aiManager, AttackManager attackManager, BuffManager buffManager)
        {
            _memberManager = memberManager;
            _actionManager = actionManager;
            _effectManager = effectManager;
            _aiManager = aiManager;
            _attackManager = attackManager;
            _buffManager = buffManager;
            _burstCasters = new List<MemberInfo>();
        }

        /// <summary>
        /// Members without GetActiveSkill(1) get no controller, but they are still subscribed to
        /// the burst events.
        /// </summary>
        public override void Add(MemberInfo memberInfo)
        {
            if (!Contains(memberInfo))
            {
                if (memberInfo.skillInfo.GetActiveSkill(1) != null)
                {
                    BurstController controller = new BurstController(memberInfo, _actionManager.GetValue(memberInfo));
                    controller.ConfigManager(_memberManager);
                    Add(memberInfo, controller);
                }
                AddMemberInfoEvent(memberInfo);
            }
        }

        public override void Del(MemberInfo memberInfo)
        {
            if (Contains(memberInfo))
            {
                base.Del(memberInfo);
                DelMemberInfoEvent(memberInfo);
            }
        }

        private void AddMemberInfoEvent(MemberInfo memberInfo)
        {
            memberInfo.AddEventListener("burst_cast", BurstCastHandler);
            memberInfo.AddEventListener("pause", BurstPauseHandler);
            memberInfo.AddEventListener("play", BurstPlayHandler);
            memberInfo.AddEventListener("atskbr_be_breaked", AtskBurstBeBreakedHandler);
        }

        private void DelMemberInfoEvent(MemberInfo memberInfo)
        {
            memberInfo.RemoveEventListener("burst_cast", BurstCastHandler);
            memberInfo.RemoveEventListener("pause", BurstPauseHandler);
            memberInfo.RemoveEventListener("play", BurstPlayHandler);
            memberInfo.RemoveEventListener("atskbr_be_breaked", AtskBurstBeBreakedHandler);
        }

        private void AtskBurstBeBreakedHandler(IEvent e)
        {
            MemberInfo target = e.target as MemberInfo;
            // The event data is unboxed as an int, and only the value 101 leads to the second
            // measure.
            int index = (int)e.eventData;
            if (index == 101)
            {
                TakeSecondMeasure(target);
            }
        }

        /// <summary>
        /// Adds a maintained BurstPlayActionInfo package for the member, with a dynamic info that
        /// carries only the caster.
        /// </summary>
        private void TakeSecondMeasure(MemberInfo info)
        {
            AtskDynamicInfo dInfo = new AtskDynamicInfo();
            dInfo.caster = info;
            BurstPlayActionInfo acInfo = new BurstPlayActionInfo();
            ActionPackage package = new ActionPackage(info, acInfo);
            package.SetDynamic(dInfo);
            _actionManager.GetValue(info).AddMaintainAction(package);
        }

        private void BurstCastHandler(IEvent e)
        {
            // Burst casts are ignored while this manager is not playing.
            if (playing)
            {
                BurstCast(e.target as MemberInfo);
            }
        }

        private void BurstPauseHandler(IEvent e)
        {
            PauseActionInfo info = e.eventData as PauseActionInfo;

            // A caster that is no longer alive changes nothing, and its pause action is not marked
            // over.
            if (info.caster.lifeState != LifeState.LIVE)
            {
                return;
            }
            // Camera setup runs only for the first caster, so overlapping bursts do not reapply
            // it. Bit 22 is removed from the main mask and made the only bit of the other mask,
            // matching the layer the caster is moved to.
            if (_burstCasters.Count == 0)
            {
                Singleton<BattleCamera>.inst.color = new Color(0.36f, 0.36f, 0.36f);
                Singleton<BattleCamera>.inst.colorMixEnbale = true;
                Singleton<BattleCamera>.inst.mainCullingMask &= ~(1 << 22);
                Singleton<BattleCamera>.inst.cullingMask = (1 << 22);
            }
            info.caster.layer = 22;
            _burstCasters.Add(info.caster);
            List<MemberInfo> infos = _memberManager.GetMemberInfoList(0);
            foreach (MemberInfo memberInfo in infos)
            {
                if (_burstCasters.IndexOf(memberInfo) == -1)
                {
                    // Members that need the burst pause and are themselves casting a burst keep
                    // running. Every other member not in the caster list is paused.
                    if ((memberInfo.burstNeedPause && memberInfo.burstState == BurstState.CASTING) == false)
                        BurstPause(memberInfo);
                }
            }
            info.SetStateOver();

            // Camera focus is skipped when the Member or its view is missing. By then the pausing
            // is already done and the action is marked over.
            Member currentMember = _memberManager.GetValue(info.caster);
            if (currentMember == null)
                return;
            if (currentMember.view == null)
                return;
            Singleton<CameraHelper>.inst.DoSkillAction(currentMember.view.transform, null);
        }

        /// <summary>
        /// Resumes members outside the caster list. The finishing caster is still in the list
        /// during this loop, so it is not resumed here.
        /// </summary>
        private void BurstPlayHandler(IEvent e)
        {
            PlayActionInfo info = e.eventData as PlayActionInfo;
            List<MemberInfo> infos = _memberManager.GetMemberInfoList(0);
            foreach (MemberInfo memberInfo in infos)
            {
                if (_burstCasters.IndexOf(memberInfo) == -1)
                {
                    BurstPlay(memberInfo);
                }
            }
            // The caster returns to layer 21 and leaves the list. The camera masks reset only when
            // the last overlapping caster has left.
            info.caster.layer = 21;
            _burstCasters.Remove(info.caster);
            if (_burstCasters.Count == 0)
            {
                Singleton<BattleCamera>.inst.colorMixEnbale = false;
                Singleton<BattleCamera>.inst.cullingMask = 0;
                Singleton<BattleCamera>.inst.mainCullingMask = int.MaxValue;
            }
            info.SetStateOver();
            Transform target = _memberManager.GetValue(info.caster).view.transform;
            Singleton<CameraHelper>.inst.DoEndSkillAction(target);
        }

        private void BurstCast(MemberInfo caster)
        {
            // The condition short-circuits, so CastSkill is called first, and the burstNeedPause
            // and list checks only matter when it returns true.
            if (GetValue(caster).CastSkill() && caster.burstNeedPause && _burstCasters.IndexOf(caster) == -1)
            {
                for (int i = _burstCasters.Count - 1; i >= 0; i--)
                {
                    BurstPlay(caster);
                }
            }
        }

        /// <summary>
        /// Resumes the Member and the member's controllers in the AI, attack, buff, action and
        /// effect managers. A missing Member is skipped.
        /// </summary>
        private void BurstPlay(MemberInfo memberInfo)
        {
            Member member = _memberManager.GetValue(memberInfo);
            if (member != null)
                member.Play();
            _aiManager.GetValue(memberInfo).Play();
            _attackManager.GetValue(memberInfo).Play();
            _buffManager.GetValue(memberInfo).Play();
            _actionManager.GetValue(memberInfo).Play();
            _effectManager.GetValue(memberInfo).Play();
        }

        private void BurstPause(MemberInfo memberInfo)
        {
            Member member = _memberManager.GetValue(memberInfo);
            if (member != null)
                member.Pause();
            _aiManager.GetValue(memberInfo).Pause();
            _attackManager.GetValue(memberInfo).Pause();
            _buffManager.GetValue(memberInfo).Pause();
            _actionManager.GetValue(memberInfo).Pause();
            _effectManager.GetValue(memberInfo).Pause();
        }

        /// <summary>
        /// Stopping also clears the camera tint and masks, the same reset used when the last caster
        /// leaves. _burstCasters and member layers are left unchanged.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            Singleton<BattleCamera>.inst.colorMixEnbale = false;
            Singleton<BattleCamera>.inst.cullingMask = 0;
            Singleton<BattleCamera>.inst.mainCullingMask = int.MaxValue;
        }
    }
}
