/*
 * Adds, removes and checks ITick objects, and accepts IRenderTick objects separately.
 */
namespace Interface.Base
{
    public interface ITickManager
    {
        void AddTick(ITick tick);
        void RemoveTick(ITick tick);
        bool Contains(ITick tick);
        void AddRenderTick(IRenderTick tick);
    }
}
