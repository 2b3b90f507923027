/*
 * Walks its GameObject straight toward a target. WalkTo stores the target, the stop distance and
 * the arrival callback, and can turn the object to face the target. Each SceneUpdate then moves
 * the object by CastleConst.walkSpeed until it is within stopDistance, at which point it stops
 * through StopAgent and calls the arrival callback.
 */
using UnityEngine;

public class BaseWalkController : MonoBehaviour
{
    public bool isWalking;
    private Vector3 target;
    private float stopDistance;
    private SceneWalkCallBack onArrive;

    public virtual void WalkTo(Vector3 target, float stopDistance, SceneWalkCallBack onArrive = null, SceneWalkCallBack onStop = null, bool lookAt = true, bool send = true, bool force = false)
    {
        this.target = target;
        this.stopDistance = stopDistance;
        this.onArrive = onArrive;
        isWalking = true;
        if (lookAt)
        {
            // Using the object's own y keeps the turn horizontal, with no tilt toward higher or
            // lower targets.
            transform.LookAt(new Vector3(target.x, transform.position.y, target.z));
        }
    }

    public virtual void StopAgent(bool stop)
    {
        isWalking = false;
    }

    public void SceneUpdate(int count, float deltaTime)
    {
        if (!isWalking)
        {
            return;
        }
        transform.position = Vector3.MoveTowards(transform.position, target, CastleConst.walkSpeed);
        if (Vector3.Distance(transform.position, target) <= stopDistance)
        {
            StopAgent(true);
            if (onArrive != null)
            {
                onArrive();
            }
        }
    }
}
