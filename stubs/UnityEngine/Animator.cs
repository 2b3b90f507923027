// Stand-in for UnityEngine.Animator (remembers the state it was told to play; nothing animates).
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        string state;
        public float speed = 1;
        public AnimatorCullingMode cullingMode;
        public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity) => state = stateName;
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => state = stateName;
        public bool GetBool(string name) => false;
        public bool IsInTransition(int layer) => false;
        public static int StringToHash(string name) { int h = 0; foreach (char c in name) h = h * 31 + c; return h; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo(state);
    }
    public struct AnimatorStateInfo
    {
        readonly string name;
        internal AnimatorStateInfo(string name) { this.name = name; }
        public bool IsName(string n) => name == n || (name != null && name.EndsWith("." + n));
        public float normalizedTime => 1;
    }
    public enum AnimatorCullingMode { AlwaysAnimate, BasedOnRenderers }
}
