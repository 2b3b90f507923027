/*
 * Drives a one-shot death sequence on a character. Play restarts the dead state on layer 0 of the
 * sibling Animator. Update then waits for that state to finish and starts an UnlitTintEase that
 * fades the tint from opaque white to transparent over 0.5 seconds. The component destroys itself
 * when the ease reports Stop, or when the animator has left the dead state after being in it.
 * OnDestroy then runs the callback given to Config once, so Config must be called before
 * destruction for that callback to fire.
 */
using UnityEngine;
using System;

namespace Battle
{
    public class DeadProxy : MonoBehaviour
    {
        private Animator _animator;
        private UnlitTintEase _ease;
        private Action _dispose;
        /// <summary>
        /// Set once the dead state has been seen, so that a later frame outside that state means
        /// the animation ended or was cut short, not that it had not yet started.
        /// </summary>
        private bool _deadHasPlayed;

        void Awake()
        {
            _animator = GetComponent<Animator>();
        }

        public void Config(Action dispose)
        {
            _dispose = dispose;
        }

        public void Play()
        {
            _deadHasPlayed = false;
            _animator.Play("CommonState.dead", 0, 0f);
        }

        void Update ()
        {
            if (_ease != null)
            {
                // Once the fade exists, the animator is no longer checked; each frame advances the
                // ease by the frame time until it reaches Stop.
                _ease.Update(1, Time.deltaTime);
                if (_ease.state == ShaderEffectState.Stop)
                {
                    Destroy(this);
                }
                return;
            }

            // A missing animator or a cleared dead flag skips the wait for the animation and
            // starts the fade at once.
            if (null == _animator || !_animator.GetBool("CommonState.dead"))
            {
                _ease = new UnlitTintEase(gameObject);
                _ease.TintTo(Color.white, new Color(1f, 1f, 1f, 0f), 0.5f);
                _ease.Play();
                return;
            }
                
            // During a blend the current state info may still describe the previous state, so the
            // check waits until the transition ends.
            if (_animator.IsInTransition(0)) return;

            AnimatorStateInfo stateInfo = _animator.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.IsName("CommonState.dead"))
            {
                float normalizedTime = stateInfo.normalizedTime;
                // normalizedTime counts completed passes of the clip, so 1.0 means one full play;
                // a value such as 1.03 after a slight overrun still starts the fade.
                if (normalizedTime >= 1f)
                {
                    _ease = new UnlitTintEase(gameObject);
                    _ease.TintTo(Color.white, new Color(1f, 1f, 1f, 0f), 0.5f);
                    _ease.Play();
                }
                _deadHasPlayed = true;
            }
            else if(_deadHasPlayed)
            {
                if (_ease != null)
                {
                    _ease.Stop();
                    _ease = null;
                }
                Destroy(this);
            }
        }

        void OnDestroy()
        {
            if (_dispose != null)
            {
                _dispose();
                // Clearing the field after the call keeps the callback from running a second time.
                _dispose = null;
            }
        }
    }
}
