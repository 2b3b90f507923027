/*
 * Maps one object's local position into another object's parent space by moving a temporary helper
 * object between parents.
 */
using UnityEngine;



public class UIPositionUtils
{

	public UIPositionUtils()
	{
		
	}


	public static Vector3 GetLocalPosision(GameObject from, GameObject to )
	{
		var newObj = new GameObject();
		newObj.transform.parent = from.transform.parent;
		newObj.transform.localPosition = from.transform.localPosition;
		// Setting parent keeps the world position, so localPosition is recomputed for the new
		// parent.
		newObj.transform.parent = to.transform.parent;
		var newPos = newObj.transform.localPosition;
		GameUITools.Destroy(newObj);
		return newPos;
	}
}
