/*
 * Implemented by objects that receive the shared manager through InjectManager.
 */
namespace Interface.Base
{
    public interface IManagerInjection
    {
        void InjectManager(IManager managerI);
    }
}
