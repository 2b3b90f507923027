/// <summary>
/// Subclass that adds nothing and walks exactly as BaseWalkController does.
/// </summary>
public class FollowWalkController : BaseWalkController
{
}
