/*
 * Walk controller that reports movement on an event dispatcher. A walk sends the walk-to event
 * with its target when send is true, and every StopAgent call sends the walk-stop event whatever
 * the value of stop.
 */
using Battle;
using Interface.Base;
using UnityEngine;

public class SceneWalkController : BaseWalkController
{
    public Player player;
    public EventDispatcher dispatcher;
    public bool sendingFlag;
    public CollisionDetecter collisionDetecter;

    public override void WalkTo(Vector3 target, float stopDistance, SceneWalkCallBack onArrive = null, SceneWalkCallBack onStop = null, bool lookAt = true, bool send = true, bool force = false)
    {
        base.WalkTo(target, stopDistance, onArrive, onStop, lookAt, send, force);
        if (send && dispatcher != null)
        {
            dispatcher.DispatchEvent(new CustomEvent(CastleModel.EVENT_SCENE_WALK_TO, target));
        }
    }

    public override void StopAgent(bool stop)
    {
        base.StopAgent(stop);
        if (dispatcher != null)
        {
            dispatcher.DispatchEvent(new CustomEvent(CastleModel.EVENT_SCENE_WALK_STOP));
        }
    }

    public void dispose()
    {
        dispatcher = null;
        // The dispatcher is cleared first, so nothing more is sent; Unity destroys the component
        // at the end of the frame.
        Destroy(this);
    }
}
