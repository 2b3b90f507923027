/*
 * Contract for objects that a tick manager updates with an int count and a float delta time.
 */
namespace Interface.Base
{
    public interface ITick
    {
        void Update(int count, float deltaTime);
    }
}
