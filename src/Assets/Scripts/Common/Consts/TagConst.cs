/// <summary>
/// Unity tag strings for spawn points, transports, floor and wall colliders, NPC points, and
/// camera-fixed objects and effects; each must exist as a tag in the project.
/// </summary>
internal class TagConst
{
    //地图出生点
    public const string SPAWN_POINT = "SpawnPoint";
    //传送门
    public const string TRANSPORT = "Transport";
    //地板碰撞体
    public const string FLOOR_COLLIDER = "FloorCollider";
    //墙碰撞体
    public const string WALL_COLLIDER = "WallCollider";
    //NPC城区
    public const string NPC_POINT = "NpcPoint";
    //摄像机固定物体
    public const string INSTANCE_OBJECT = "InstanceObject";
    //摄像机固定特效
    public const string INSTANCE_EFFECT = "InstanceEffect";
}
