/*
 * Contract for the object that controllers are registered with.
 */
namespace Interface.Base
{
    public interface IInjector
    {
        void RegisterController(IController controller);
    }
}
