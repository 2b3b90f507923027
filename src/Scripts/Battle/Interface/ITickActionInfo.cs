/*
 * Contract for battle objects that advance by a float time step through TickDown.
 */
namespace Battle
{
    public interface ITickActionInfo
    {
        void TickDown(float dt);
    }
}
