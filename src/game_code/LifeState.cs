/*
 * Three battle life states; LIVE is first and so is the default value 0.
 */
namespace Battle
{
    public enum LifeState
    {
        LIVE,
        CORPSE,
        DEAD,
    }
}
