// Stand-in for UnityEngine colliders and Rigidbody (plain shapes with axis-aligned world bounds, rotation left out; no physics runs).
namespace UnityEngine
{
    /// <summary>
    /// enabled and isTrigger are plain fields here, and Unity's attachedRigidbody and material are
    /// absent.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        protected Bounds Box(Vector3 center, float x, float y, float z)
        {
            Vector3 s = transform.lossyScale;
            return new Bounds(transform.TransformPoint(center), new Vector3(System.Math.Abs(x * s.x), System.Math.Abs(y * s.y), System.Math.Abs(z * s.z)));
        }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds => Box(center, size.x, size.y, size.z);
    }
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds => Box(center, radius * 2, radius * 2, radius * 2);
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2;
        /// <summary>
        /// The height here always runs along Y, and Unity's direction field is absent.
        /// </summary>
        public override Bounds bounds => Box(center, radius * 2, System.Math.Max(height, radius * 2), radius * 2);
    }
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
    }
    [System.Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112 }
    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider?.gameObject;
    }
}
