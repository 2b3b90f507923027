// Stand-in for UnityEngine.AsyncOperation (always done).
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone => true;
        public float progress => 1;
    }
}
