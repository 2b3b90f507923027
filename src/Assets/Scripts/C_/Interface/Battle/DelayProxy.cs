/*
 * Runs a configured callback once, after a delay counted from this component's Start. Config must
 * set the action and the delay before Start, because the coroutine reads them from then on.
 */
using UnityEngine;
using System.Collections;
using System;

namespace Battle
{
    public class DelayProxy : MonoBehaviour
    {
        private Action _action;
        private float _delay;

        public void Config(Action action, float delay)
        {
            _action = action;
            _delay = delay;
        }

        void Start()
        {
            StartCoroutine(DelayDestroy());
        }

        IEnumerator DelayDestroy()
        {
            // WaitForSeconds uses scaled time, so the delay stretches when Time.timeScale is
            // lowered.
            yield return new WaitForSeconds(_delay);
            if (_action != null)
            {
                _action();
                _action = null;
            }
        }
    }
}
