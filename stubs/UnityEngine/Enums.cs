// Stand-in for small UnityEngine enums (Space, SendMessageOptions, NetworkReachability).
namespace UnityEngine
{
    public enum Space { World, Self }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
}
