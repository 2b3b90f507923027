/*
 * Holds the state shared by camera controllers: the camera transform, the target distance and
 * Euler rotation, the follow speeds, an extra offset and the current action. Subclasses implement
 * Update and call UpdateByPoint to ease the camera toward a point.
 */
using System;
using UnityEngine;

public abstract class CameraBaseController
{
    public Transform transform;
	
	public abstract string Type { get; }

	public float distance = 13;
	public Vector3 rotation = new Vector3(30, 0, 0);

	public float rotateSpeedAngle = 180.0f;
	public float distanceSpeed = 6;

	protected Vector3 offset;
	protected float exSpeed;

    public CameraAction cameraAction;

	protected CameraBaseController(Transform trans)
	{
		this.transform = trans;
	}

    public abstract void Update(int count,float deltaTime) ;

	public virtual void PlayAction(CameraAction action)
	{
		this.cameraAction = action;
	}

	public virtual void StopAction()
	{
		this.cameraAction = null;
	}

	public virtual void Config(CameraConfig cameraConfig)
	{
		if(cameraConfig == null) { return; }
		this.distance = cameraConfig.distance;
		this.rotation = cameraConfig.rotation;
	}

	public virtual void ExOffset(float exSpeed, Vector3 offset)
	{
		this.offset = offset;
		this.exSpeed = exSpeed;
	}

	protected void UpdateByPoint(int count, float deltaTime, Vector3 point)
	{
		point += offset;
		// Places the camera distance units behind the point along its current facing, e.g. with no
		// rotation and distance 13 the goal is point + (0, 0, -13). The lerp rate is distanceSpeed
		// + exSpeed per second.
		Vector3 cameraPosition = point + transform.rotation * new Vector3 (0, 0, -distance);
		transform.position = Vector3.Lerp(transform.position, cameraPosition, (distanceSpeed + exSpeed) * deltaTime);
	}

	/// <summary>
	/// Same placement without the offset or smoothing; actions use it as their goal.
	/// </summary>
	public Vector3 GetConfigPosition(Vector3 targetPos)
	{
		return targetPos + transform.rotation * new Vector3 (0, 0, -distance);
	}

	/// <summary>
	/// A snapshot of distance and rotation only; type stays 0.
	/// </summary>
	public CameraConfig GetConfig()
	{
		return new CameraConfig
		{
			distance = distance,
			rotation = rotation
		};
	}
}
