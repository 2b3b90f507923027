// Stand-in for UnityEngine.Behaviour (an enabled flag; MonoBehaviours get OnEnable/OnDisable).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set { if (on == value) return; on = value; (this as MonoBehaviour)?.Refresh(); }
        }
    }
}
