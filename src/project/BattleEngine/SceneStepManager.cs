/*
 * A singleton wrapping two NavMesh queries over all areas: snapping a point to the nearest navmesh
 * position within 10 units, and testing whether a straight path stays on the mesh.
 */
using UnityEngine;

namespace Battle
{
    public class SceneStepManager : Singleton<SceneStepManager>
    {
        private const float SAMPLE_DISTANCE = 10f;

        public Vector3 GetClosestWalkablePoint(Vector3 point)
        {
            NavMeshHit hit;
            // If no navmesh lies within 10 units, the input point comes back unchanged.
            return NavMesh.SamplePosition(point, out hit, SAMPLE_DISTANCE, NavMesh.AllAreas) ? hit.position : point;
        }

        public bool IsWalkable(Vector3 from, Vector3 to)
        {
            NavMeshHit hit;
            // NavMesh.Raycast returns true when it meets a navmesh edge, so walkable means no edge
            // lies between the two points.
            return !NavMesh.Raycast(from, to, out hit, NavMesh.AllAreas);
        }
    }
}
