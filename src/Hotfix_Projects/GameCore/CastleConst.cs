/*
 * Converts Unity vectors and rotations to and from the integer position message by scaling with
 * PRECISION, and holds movement and name-type constants.
 */
using pb;
using UnityEngine;
public class CastleConst
{
	public const int MAX_PLAYER_COUNT = 10;
	/// <summary>
	/// Runtime walk speed, initially equal to DEFAULT_WALK_SPEED; unlike the const, it can be
	/// changed while the game runs.
	/// </summary>
	public static float walkSpeed = 0.16f;
	public const float DEFAULT_WALK_SPEED = 0.16f;	//移动速度
	public const float STOP_DISTANCE_NPC = 3f;	//停止移动的检测范围(NPC)
	public const float STOP_DISTANCE_POINT = 0.3f;	//停止移动的检测范围(POINT)
	private const int PRECISION = 10000;
	public const int NAME_TYPE_PLAYER_MINE = 1;
	public const int NAME_TYPE_PLAYER_OTHER = 2;

	/// <summary>
	/// The casts truncate toward zero, so x = 1.23456 is stored as 12345. Rotation is stored as
	/// Euler degrees, which Unity reports in the range 0 to 360.
	/// </summary>
	public static position VectorToPosition(Vector3 vector, Quaternion rotation)
	{
		return new position(){x = (int)(vector.x * PRECISION), y = (int)(vector.y * PRECISION), z = (int)(vector.z * PRECISION),
			rotX = (int)(rotation.eulerAngles.x * PRECISION), rotY = (int)(rotation.eulerAngles.y * PRECISION), rotZ = (int)(rotation.eulerAngles.z * PRECISION)};
	}

	/// <summary>
	/// A null message gives a zero vector, and a stored 12345 reads back as 1.2345.
	/// </summary>
	public static Vector3 PositionToVector(position p)
	{
		Vector3 v = new Vector3();
        if (p != null) {
            v.x = p.x / (float)PRECISION;
            v.y = p.y / (float)PRECISION;
            v.z = p.z / (float)PRECISION;
        }
		return v;
	}

	public static Vector3 PositionToRotation(position p)
	{
		Vector3 v = new Vector3();
        if (p != null) {
            v.x = p.rotX / (float)PRECISION;
            v.y = p.rotY / (float)PRECISION;
            v.z = p.rotZ / (float)PRECISION;
        }
		return v;
	}
}
