/*
 * Character item data for one effect; its type is always Effect, so CharacterContainer.Add accepts
 * it.
 */
using UnityEngine;

public class EffectItem : IEffectItem
{
    public int effectId { get; set; }
    public Vector3 relativeLoc { get; set; }
    public bool projection { get; set; }
    public bool relativeRot { get; set; }

    public CharacterItemType type
    {
        get { return CharacterItemType.Effect; }
    }
}
