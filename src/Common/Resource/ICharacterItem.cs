/*
 * Declares the item kinds and the placement settings that an item attached to a character exposes.
 */
using UnityEngine;

public enum CharacterItemType
{
    None,
    Effect,
}

public interface ICharacterItem
{
    CharacterItemType type { get; }
    Vector3 relativeLoc { get; set; }
    bool projection { get; set; }
    bool relativeRot { get; set; }
}
