/*
 * Target for incoming socket messages, given a command code and the payload object.
 */
namespace Interface.Base
{
    public interface ISocketHandler
    {
        void handleSocketMsg(int cmdCode, object proto);
    }
}
