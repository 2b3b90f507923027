/*
 * Plays visual effects for one member. An EFFECT event on the member asks the resource manager for
 * the effect object, and the callback then builds the matching effect type, starts it at the
 * member's current layer and adds it to the list. Each tick updates every effect and drops the
 * finished ones, and LAYER_CHANGE events copy the new layer onto all listed effects. Listeners are
 * attached in the constructor and detached in Stop, and Config must supply the manager before the
 * first effect event arrives.
 */
using UnityEngine;
using Interface.Base;


namespace Battle
{
    public class EffectController:RadioList<IEffect>
    {
        private Manager _manager;

        private MemberInfo _memberInfo;
        private Member _member;

        public EffectController(MemberInfo memberInfo, Member member)
        {
            _memberInfo = memberInfo;
            _member = member;
            AddMemberInfoEvent();
        }
        public void Config(Manager manager)
        {
            _manager = manager;
        }

        public override void Update(int count, float deltaTime)
        {
            if (playing == true)
            {
                // Walking backwards lets RemoveAt drop a finished effect without skipping the one
                // after it.
                for (int i = _list.Count - 1; i >= 0; i--)
                {
                    _list[i].Update(count, deltaTime);
                    if (_list[i].finish == true)
                    {
                        _list.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Only effects already in the list are updated here; an effect whose load has not called
        /// back yet takes the layer when its callback runs.
        /// </summary>
        private void LayerChangeHandler(IEvent e)
        {
            for (int i = _list.Count - 1; i >= 0; i--)
            {
                _list[i].layer = _memberInfo.layer;
            }
        }

        private void EffectHandler(IEvent e)
        {
            EffectActionInfo effectInfo = e.eventData as EffectActionInfo;

            // The event data must be an EffectActionInfo; its effect id chooses what to load, and
            // the info itself travels into the callback.
            LoadEffect(effectInfo.effectId, CreateLoadEffectCallBack(effectInfo));
        }

        private void LoadEffect(int effectId, Utils.GameObjectLoadHandler callBack)
        {
            // When Env.type is 2 nothing is requested, so the callback never runs and no effect
            // object is created or added.
            if (Env.type == 2)
            {//战报环境直接忽略加载effect
                
            }
            else
            {
                _manager.resourceManager.GetEffect(effectId, callBack);
            }
        }

        /// <summary>
        /// The closure captures effectInfo, so the detail type and the subtype data are still
        /// available when the loader calls back with the object.
        /// </summary>
        private Utils.GameObjectLoadHandler CreateLoadEffectCallBack(EffectActionInfo effectInfo)
        {
            return (GameObject effectObject) =>
            {
                IEffect effectItem = null;
                // Each case casts effectInfo to the subtype for its detail type; only the bone
                // effect is also given the Member, through Config.
                switch (effectInfo.detailType)
                {
                    case EffectActionType.STATIC:
                        effectItem = new StaticEffect(effectInfo as StaticEffectActionInfo);
                        break;
                    case EffectActionType.STATIC_COLLIDE:
                        effectItem = new StaticCollideEffect(effectInfo as StaticCollideEffectActionInfo);
                        break;
                    case EffectActionType.P2P:
                        effectItem = new P2PEffect(effectInfo as P2PEffectActionInfo);
                        break;
                    case EffectActionType.P2C:
                        effectItem = new P2CEffect(effectInfo as P2CEffectActionInfo);
                        break;
                    case EffectActionType.JOINT:
                        effectItem = new JointEffect(effectInfo as JointEffectActionInfo);
                        break;
                    case EffectActionType.STATIC_BONE:
                        StaticBoneEffect boneEffect = new StaticBoneEffect(effectInfo as StaticBoneEffectActionInfo);
                        boneEffect.Config(_member);
                        effectItem = boneEffect;
                        break;
                }
                effectItem.ConfigManager(_manager);
                effectItem.PlayEffect(effectObject);
                // The layer is read when the callback runs, so a layer change made while the
                // effect was loading still applies to the new effect.
                effectItem.layer = _memberInfo.layer;
                Add(effectItem);
            };
        }

        public void AddMemberInfoEvent()
        {
            _memberInfo.AddEventListener(MemberInfoEvent.LAYER_CHANGE, LayerChangeHandler);
            _memberInfo.AddEventListener(MemberInfoEvent.EFFECT, EffectHandler);
        }
        public void DelMemberInfoEvent()
        {
            _memberInfo.RemoveEventListener(MemberInfoEvent.LAYER_CHANGE, LayerChangeHandler);
            _memberInfo.RemoveEventListener(MemberInfoEvent.EFFECT, EffectHandler);
        }

        /// <summary>
        /// After Stop, both listeners are detached, so later effect or layer events for this member
        /// no longer reach this controller.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            DelMemberInfoEvent();
        }
    }
}
