/*
 * Walks a character to a point: MoveTo sets the target and IsWalk, and each Update steps toward
 * the target while walking and a character is set.
 */
using UnityEngine;

public class CharacterCtrl
{
    public GameObject Character;
    public float Speed = CastleConst.DEFAULT_WALK_SPEED;
    public bool IsWalk;
    private Vector3 target;

    public void MoveTo(Vector3 position)
    {
        target = position;
        IsWalk = true;
    }

    public void StopMove()
    {
        IsWalk = false;
    }

    public void Update(int count, float deltaTime)
    {
        if (!IsWalk || Character == null)
        {
            return;
        }
        Character.transform.position = Vector3.MoveTowards(Character.transform.position, target, Speed);
        // MoveTowards hands back the target itself once it is within one step, so this comparison
        // ends the walk on that step.
        if (Character.transform.position == target)
        {
            IsWalk = false;
        }
    }
}
