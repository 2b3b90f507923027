/*
 * Follows a transform, or a fixed point when built with one, and eases the rotation toward the
 * target Euler angles every frame. While an action runs, the action owns the camera position,
 * except for a delay action, during which following continues.
 */
using System;
using UnityEngine;

public class CameraTargetController : CameraBaseController
{
	public Vector3 targetPos = Vector3.zero;
	

	public Transform target;
	public float height;

	public CameraTargetController(Transform trans, Transform target) : base(trans)
	{
		var capsuleCollider = target.GetComponent<CapsuleCollider>();
		// Follows the middle of the capsule; the height stays 0 without a CapsuleCollider.
		if(capsuleCollider != null) { height = capsuleCollider.height / 2; }
		this.target = target;
	}

	public CameraTargetController(Transform trans, Vector3 targetPos) : base(trans)
	{
		this.targetPos = targetPos;
	}

	public override string Type { get { return "Target"; } }

	public override void Update(int count,float deltaTime)
	{
		UpdateRotate(count, deltaTime);
		if(cameraAction != null)
		{
			cameraAction.Update(this, count, deltaTime);

			// Checked after the action's Update, so on a handover frame the newly installed action
			// decides.
			if(cameraAction is CameraActionDelayTime) {
				UpdatePosition(count, deltaTime);
			}
			
		}
		else {
			UpdatePosition(count, deltaTime);
		}
	}

	void UpdatePosition(int count, float deltaTime)
	{
        UpdateByPoint(count, deltaTime, (target != null) ? (target.position + new Vector3(0, height, 0)) : targetPos);
	}

	void UpdateRotate(int count, float deltaTime)
	{
		// t = rotateSpeedAngle / 180 * π * deltaTime is a fraction per frame, e.g. 180 at 0.02 s
		// gives about 0.063.
		transform.rotation = Quaternion.Slerp(Quaternion.Euler(transform.rotation.eulerAngles), Quaternion.Euler(rotation), rotateSpeedAngle / 180 * 3.1415f * deltaTime);
	}



}
