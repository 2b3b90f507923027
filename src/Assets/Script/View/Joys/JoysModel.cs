/*
 * Holds an angle, a move direction, a stop flag and view visibility, and tells listeners about
 * each change through its own event. angle and moveDirection dispatch on every assignment, while
 * isOpen and stopMove dispatch only when the value actually changes. isOpen has no getter and
 * copies its value into viewInfo.isShow before raising eventOpenView.
 */
using UnityEngine;
using Interface.Base;

public class JoysModel : EventDispatcher, IModel
{
    public const string EVENT_GB_Angle = "eventGbAngle";
    public const string EVENT_GB_Move = "eventGbMove";
    public const string EVENT_GB_StopMove = "eventGbStopMove";

    public int Id { get { return (int)EnumModel.Id.joys; } }

    public ViewInfo viewInfo = new ViewInfo();

    private bool _isOpen;
    public bool isOpen
    {
        set
        {
            if (_isOpen != value)
            {
                _isOpen = value;
                viewInfo.isShow = value;
                DispatchEvent(new CustomEvent("eventOpenView"));
            }
        }
    }

    private float mAngle = 0;
    public float angle
    {
        get { return mAngle; }
        set
        {
            mAngle = value;
            DispatchEvent(new CustomEvent(EVENT_GB_Angle));
        }
    }

    private int mMoveDirection = 0;
    public int moveDirection
    {
        get { return mMoveDirection; }
        set
        {
            mMoveDirection = value;
            DispatchEvent(new CustomEvent(EVENT_GB_Move));
        }
    }

    /// <summary>
    /// Starts true, so the first assignment of true raises nothing.
    /// </summary>
    private bool mStopMove = true;
    public bool stopMove
    {
        get { return mStopMove; }
        set
        {
            if (mStopMove != value)
            {
                mStopMove = value;
                DispatchEvent(new CustomEvent(EVENT_GB_StopMove));
            }
        }
    }
}
