// Stand-in for UnityEngine.Animator (plays named states: the state's normalized time runs at speed, one loop a second; GetBool is true for the states listed in `states`, which an asset-bundle line sets as `Animator states=A,B`).
using System;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        string state;
        float time, last, rate = 1;
        public string[] states = new string[0];
        public AnimatorCullingMode cullingMode;
        public float speed { get => rate; set { Advance(); rate = value; } }
        void Advance() { if (enabled && gameObject.activeInHierarchy) time += (Time.time - last) * rate; last = Time.time; }
        /// <summary>
        /// The transition duration is ignored and the state switches at once, unlike Unity, which
        /// blends over it; for the same reason IsInTransition below always gives false.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity) => Play(stateName, layer, normalizedTime);
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Advance();
            if (!float.IsNegativeInfinity(normalizedTime)) time = normalizedTime;
            else if (stateName != state) time = 0;
            state = stateName;
        }
        public bool GetBool(string name) => Array.IndexOf(states, name) >= 0;
        public bool IsInTransition(int layer) => false;
        public static int StringToHash(string name) { int h = 0; foreach (char c in name) h = h * 31 + c; return h; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { Advance(); return new AnimatorStateInfo(state, time); }
    }
    public struct AnimatorStateInfo
    {
        readonly string name;
        public float normalizedTime { get; }
        internal AnimatorStateInfo(string name, float time) { this.name = name; normalizedTime = time; }
        public bool IsName(string n) => name == n || (name != null && name.EndsWith("." + n));
    }
    public enum AnimatorCullingMode { AlwaysAnimate, BasedOnRenderers }
}
