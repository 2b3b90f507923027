/*
 * Camera actions that each run one step per frame and chain through nextAction. The owning
 * controller calls Update every frame. Once an action reports IsEnd, the next Update hands the
 * controller's cameraAction to the following action, which does its first work on the frame after
 * that. The subclasses wait, ease toward a transform, move to a point, or run a callback once.
 */
using System;
using UnityEngine;

public abstract class CameraAction
{
	/// <summary>
	/// Next action in the chain; null ends the chain and leaves the controller with no action.
	/// </summary>
	public CameraAction nextAction;

	/// <summary>
	/// Seconds accumulated by subclasses: the delay action counts from its first update, and the
	/// move actions count only while holding at their goal.
	/// </summary>
	public float time;

	protected bool isEnd;

	public abstract bool IsEnd { get; }

	/// <summary>
	/// The frame that sees IsEnd only swaps in nextAction and does no work, so every handover costs
	/// one frame.
	/// </summary>
	public virtual void Update(CameraBaseController controller, int count, float deltaTime)
	{
		if (IsEnd) {
			controller.cameraAction = nextAction;
		} else {
            UpdateAction(controller, count, deltaTime);
		}
	}

    public abstract void UpdateAction(CameraBaseController controller, int count, float deltaTime);
	
	/// <summary>
	/// Walks to the tail and appends last; last keeps its own nextAction, so a whole chain can be
	/// appended.
	/// </summary>
	public void AddActionToLast(CameraAction last)
	{
		var action = this;
		var next = action.nextAction;
		while(next != null)
		{
			action = next;
			next = action.nextAction;
		}
		action.nextAction = last;
	}
}

public class CameraActionDelayTime : CameraAction
{
	float delay;
	
	public CameraActionDelayTime(float delay)
	{
		this.delay = delay;
	}

	public override bool IsEnd { get { return this.isEnd; } }
	
	public override void UpdateAction(CameraBaseController controller, int count, float deltaTime)
	{
		time += deltaTime;
		// A delay of 0 or less ends on the first update.
		if(time >= delay) { isEnd = true; }
	}
	
}

public class CameraActionTarget : CameraAction
{

	Transform target;
	float keepTime;
	float speed;
	Action callBack;
	bool isCallBack;
	float height;
	float? distance;

	public CameraActionTarget(Transform target, float speed, float keepTime = 0, Action callBack = null, float? distance = null)
	{
		var capsuleCollider = target.GetComponent<CapsuleCollider>();
		// Aims at half the capsule height above the pivot; without a CapsuleCollider the offset
		// stays 0.
		if(capsuleCollider != null) { height = capsuleCollider.height / 2; }

		this.target = target;
		this.speed = speed;
		this.keepTime = keepTime;
		this.distance = distance;
		this.callBack = callBack;
	}
	
	public override bool IsEnd { get { return this.isEnd; } }

	public override void UpdateAction(CameraBaseController controller, int count, float deltaTime)
	{

		if(target == null) { 
			isEnd = true;
			DebugUtil.LogWarning("CameraActionTarget not set target"); 
			return;
		}

		Transform cameraTrans = controller.transform;

		Vector3 targetPos = target.position + new Vector3(0, height, 0);

		if(distance != null) { controller.distance = (float) distance; }

		var config = controller.GetConfigPosition(targetPos);

		// Lerp with t = speed * deltaTime closes a fixed fraction of the remaining gap each frame,
		// e.g. speed 7 at 0.02 s moves 14% of the way; a t of 1 or more snaps straight to the
		// goal.
		cameraTrans.position = Vector3.Lerp(cameraTrans.position, config, speed * deltaTime);
		if(Vector3.Distance(cameraTrans.position, config) < 0.05f)
		{
			if(!isCallBack) 
			{ 
				isCallBack = true; 
				if(callBack != null) { callBack(); }
			}
			// Hold time advances only while the camera is within 0.05 units of the goal. A
			// negative keepTime never ends, and 0 ends on the first frame at the goal.
			if(keepTime >= 0 && time >= keepTime) { isEnd = true; }
			else { time += deltaTime; }
		}
	}

}

public class CameraActionMove : CameraAction
{
	
	Transform target;
	Vector3 targetPos = Vector3.zero;
	float speed;
	float keepingTime;
	bool isCallBack;
	Action callBack;
	
	public CameraActionMove(Transform target, float speed, float keepingTime = 0, Action callBack = null)
	{
		this.target = target;
		this.speed = speed;
		this.keepingTime = keepingTime;
		this.callBack = callBack;
	}
	
	public CameraActionMove(Vector3 targetPos, float speed, float keepingTime = 0, Action callBack = null)
	{
		this.targetPos = targetPos;
		this.speed = speed;
		this.keepingTime = keepingTime;
		this.callBack = callBack;
	}
	
	public override bool IsEnd { get { return this.isEnd; } }
	
	public override void UpdateAction(CameraBaseController controller, int count, float deltaTime)
	{
		
		
		Transform cameraTrans = controller.transform;
		
		// Uses the live transform when one was given, else the fixed point, which is Vector3.zero
		// by default.
		Vector3 checkPos = (target != null) ? target.position : targetPos;
		Vector3 configPos = controller.GetConfigPosition(checkPos);
		
		// MoveTowards moves at most speed * deltaTime units per frame, giving a constant speed
		// instead of the easing in CameraActionTarget.
		cameraTrans.position = Vector3.MoveTowards(cameraTrans.position, configPos, speed * deltaTime);
		if(Vector3.Distance(cameraTrans.position, configPos) < 0.05f)
		{
			if(!isCallBack)
			{ 
				isCallBack = true; 
				if(callBack != null) { callBack(); }
			}
			if(keepingTime >= 0 && time >= keepingTime) { isEnd = true; }
			else { time += deltaTime; }
		}

	}
	
}

public class CameraActionCall : CameraAction
{
	Action call;

	public CameraActionCall(Action call)
	{
		this.call = call;
	}

	public override bool IsEnd { get { return this.isEnd; } }
	
	public override void UpdateAction(CameraBaseController controller, int count, float deltaTime)
	{
		// Runs the callback on the first update and ends at once.
		call();
		isEnd = true;
	}
	
}
