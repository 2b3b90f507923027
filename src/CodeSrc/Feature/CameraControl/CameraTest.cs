/*
 * Copies skill_distance into the camera helper's skillOneDis every frame.
 */
using UnityEngine;

public class CameraTest : MonoBehaviour {

	public float skill_distance = 10;
	
	void Awake()
	{
		
	}
	
	void Update()
	{
		Battle.Singleton<CameraHelper>.inst.skillOneDis = skill_distance;

	}
	
}
