/// <summary>
/// Per-tick story callback taking a count and a delta time, plus talk types whose count member
/// equals 4.
/// </summary>
public delegate void StoryUpdate(int count,float deltaTime);

public enum StoryTalkType
{
    none,
    left,
    right,
    hubble,
    count,
}
