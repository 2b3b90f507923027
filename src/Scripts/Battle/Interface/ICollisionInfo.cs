/*
 * Declares a read-only collision type plus paired enter and exit callbacks for contact with
 * another ICollisionInfo, with a wall id or with a floor id.
 */
namespace Battle
{
    public interface ICollisionInfo
    {
        int collisionType { get; }
        void CollisionEnter(ICollisionInfo info);
        void CollisionEnterWall(int id);
        void CollisionEnterFloor(int id);
        void CollisionExit(ICollisionInfo info);
        void CollisionExitWall(int id);
        void CollisionExitFloor(int id);
    }
}
