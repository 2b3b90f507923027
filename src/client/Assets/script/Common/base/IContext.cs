/*
 * Receives an injector, then builds on it in Setup; Driver.Boot sets Injector before it calls
 * Setup.
 */
namespace Interface.Base
{
    public interface IContext
    {
        IInjector Injector { set; }
        void Setup();
    }
}
