/*
 * Leaves the camera where it was placed: Update does nothing, so any action given to PlayAction
 * never runs.
 */
using System;
using UnityEngine;

public class CameraFixedController : CameraBaseController
{
	public CameraFixedController(Transform trans) : base(trans)
	{
		
	}

	public override string Type { get { return "Fixed"; } }

	public override void Update(int count, float deltaTime)
	{
	}

}
