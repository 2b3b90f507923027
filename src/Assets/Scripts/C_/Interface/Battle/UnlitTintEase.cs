/*
 * Fades the material color of every Renderer found under a GameObject at construction. TintTo sets
 * the color range and applies the start color at once, and Play starts the fade. Each Update then
 * lerps by elapsed time until it reaches the end color and switches to Stop.
 */
using UnityEngine;

namespace Battle
{
    public class UnlitTintEase
    {
        private Renderer[] _renderers;
        private Color _from;
        private Color _to;
        private float _duration;
        private float _time;
        private ShaderEffectState _state;

        public UnlitTintEase(GameObject gameObject)
        {
            _renderers = gameObject.GetComponentsInChildren<Renderer>();
            _state = ShaderEffectState.Pause;
        }

        public ShaderEffectState state
        {
            get { return _state; }
        }

        public void TintTo(Color from, Color to, float duration)
        {
            _from = from;
            _to = to;
            _duration = duration;
            _time = 0f;
            Tint(_from);
        }

        public void Play()
        {
            _state = ShaderEffectState.Acting;
        }

        public void Stop()
        {
            _state = ShaderEffectState.Stop;
        }

        public void Update(int count, float deltaTime)
        {
            if (_state != ShaderEffectState.Acting) return;
            _time += deltaTime;
            // For example, a duration of 2 gives t 0.25 after 0.5 seconds. A duration of 0 or less
            // jumps to the end color on the first update.
            float t = _duration > 0f ? Mathf.Clamp01(_time / _duration) : 1f;
            Tint(Color.Lerp(_from, _to, t));
            if (t >= 1f) _state = ShaderEffectState.Stop;
        }

        private void Tint(Color color)
        {
            foreach (Renderer renderer in _renderers)
            {
                // Renderers destroyed since construction are skipped. Reading material gives each
                // renderer its own material instance.
                if (renderer != null) renderer.material.color = color;
            }
        }
    }
}
