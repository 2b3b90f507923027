// Stand-in for UnityEngine navigation (NavMeshAgent, NavMeshPath, NavMesh): straight-line paths on an open plane.
namespace UnityEngine
{
    public class NavMeshAgent : Behaviour { }
    public sealed class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }
    public struct NavMeshHit
    {
        public Vector3 position;
        public float distance;
    }
    public static class NavMesh
    {
        public const int AllAreas = -1;
        /// <summary>
        /// Paths here are always straight and succeed; Unity's follow the baked mesh and can fail.
        /// </summary>
        public static bool CalculatePath(Vector3 source, Vector3 target, int areaMask, NavMeshPath path) { path.corners = new[] { source, target }; return true; }
        public static bool SamplePosition(Vector3 source, out NavMeshHit hit, float maxDistance, int areaMask) { hit = new NavMeshHit { position = source }; return true; }
        public static bool Raycast(Vector3 source, Vector3 target, out NavMeshHit hit, int areaMask) { hit = new NavMeshHit { position = target, distance = Vector3.Distance(source, target) }; return false; }
    }
}
