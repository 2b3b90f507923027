/*
 * Holds one scene player's user record, model ID, and target and current position and rotation;
 * PlayerWalkController walks toward terminalPosition.
 */
using pb;
using UnityEngine;

public class Player
{
    public long userId;
    public map_user user;
    public int modelId;
    public Vector3 terminalPosition;
    public Vector3 terminalRotation;
    public Vector3 currentPosition;
    public Vector3 currentRotation;
}
