/*
 * Base class for timed battle effects that drive a pooled GameObject through a T info object.
 * PlayEffect attaches and activates the object, marks info as acting, lets the subclass set it up
 * and starts playback. Each Update then calls HandleEffect with deltaTime scaled by the inherited
 * speed until it reports that it is done. Stop marks info as over and returns the object to the
 * manager's resource pool, or destroys it when no manager was configured.
 */
using UnityEngine;
using Interface.Base;

namespace Battle
{
    public abstract class Effect<T> : Radio, IEffect where T : EffectActionInfo
    {
        protected T info;
        protected GameObject effect;
        private Manager _manager;
        /// <summary>
        /// This is only ever set to true. After the first finish, Update stops calling HandleEffect
        /// and Stop skips its cleanup.
        /// </summary>
        private bool _finish;
        private int _layer;

        public Effect(T effectInfo)
        {
            info = effectInfo;
        }

        public bool finish
        {
            get { return _finish; }
        }

        public int layer
        {
            get { return _layer; }
            // The layer is applied to the current effect object at once; with no object attached
            // the value is only stored.
            set
            {
                _layer = value;
                if (effect != null) LayerHelper.SetLayer(effect, value);
            }
        }

        public void ConfigManager(Manager manager)
        {
            _manager = manager;
        }

        public void PlayEffect(GameObject effectObject)
        {
            effect = effectObject;
            effect.SetActive(true);
            info.SetStateActing();
            InitialEffect();
            Play();
        }

        public override void Update(int count, float deltaTime)
        {
            // A true result from HandleEffect ends the effect on the same tick.
            if (playing && !_finish && HandleEffect(count, deltaTime * speed))
            {
                Stop();
            }
        }

        public override void Stop()
        {
            base.Stop();
            // This guard means repeated Stop calls, whether external or from Update, release the
            // object only once.
            if (!_finish)
            {
                _finish = true;
                info.SetStateOver();
                DestroyEffect();
            }
        }

        protected abstract void InitialEffect();

        protected abstract bool HandleEffect(int count, float deltaTime);

        protected virtual float GetNormalizedTime()
        {
            EffectPlayInfo playInfo = effect == null ? null : effect.GetComponent<EffectPlayInfo>();
            // A missing EffectPlayInfo or an overTime of 0 or less counts as complete. For
            // example, currTime 0.5 and overTime 2 give 0.25, and the result is not clamped above
            // 1.
            if (playInfo == null || playInfo.overTime <= 0) return 1f;
            return playInfo.currTime / playInfo.overTime;
        }

        protected virtual void DestroyEffect()
        {
            if (effect != null)
            {
                if (_manager != null) _manager.resourceManager.ReturnEffect(info.effectId, effect);
                else GameObject.Destroy(effect);
                effect = null;
            }
        }
    }
}
