/*
 * Holds one active flag. IsActive fires EVENT_ACTIVE_STATE_CHANGE with the new boolean as payload
 * only when the value actually changes, so repeated assignments of the same value are silent.
 */
using Interface.Base;
using pb;

public class SocketModel : EventDispatcher, IModel
{
    public const string EVENT_ACTIVE_STATE_CHANGE = "eventActiveStateChange";

    private bool mIsaActive;

    public SocketModel()
    {

    }

    public int Id
    {
        get { return (int)EnumModel.Id.socket; }
    }

    public bool IsActive
    {
        set
        {
            if (mIsaActive != value)
            {
                mIsaActive = value;
                DispatchEvent(new CustomEvent(EVENT_ACTIVE_STATE_CHANGE, mIsaActive));
            }
        }
        get
        {
            return mIsaActive;
        }
    }
}
