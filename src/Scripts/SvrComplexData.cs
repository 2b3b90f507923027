/*
 * Stores one unit's base attributes as integers, with an updateFlag field and an enum of codes,
 * one per attribute.
 */
using System;
using Interface.Base;
using Battle;

public struct BaseAttribute
{
    public int strength;
    public int intellect;
    public int agility;
    public int hpMax;
    public int hpCurrent;
    public int attackPower;
    public int magicPower;
    public int physicArmor;
    public int magicResistance;
    public int physicCritical;
    public int magicCritical;
    public int physicPenetrate;
    public int magicPenetrate;
    public int hpRestore;
    public int energeRestore;
    public int hpAssimilate;
    public int dodge;

    /// <summary>
    /// Stored as UInt32 while UpdateFlag's underlying type is int, so a cast is needed between
    /// them.
    /// </summary>
    public UInt32 updateFlag;
    /// <summary>
    /// Stength through HpCurrent are single bits 1, 2, 4, 8 and 16. From AttackPower on, each value
    /// sets the 16 bit plus lower bits: AttackPower is 16|1 = 17, PhysicArmor is 16|2|1 = 19, and
    /// Dodge is 16|8|4 = 28.
    /// </summary>
    [Flags]
    public enum UpdateFlag : int
    {
        Stength = 1,
        Intellect = 1 << 1,
        Agility = 1 << 2,
        HpMax = 1 << 3,
        HpCurrent = 1 << 4,
        AttackPower = 1 << 4 | 1,
        MagicPower = 1 << 4 | 1 << 1,
        PhysicArmor = 1 << 4 | 1 << 1 | 1,
        MagicResistance = 1 << 4 | 1 << 2,
        PhysicCritical = 1 << 4 | 1 << 2 | 1,
        MagicCritical = 1 << 4 | 1 << 2 | 1 << 1,
        PhysicPenetrate = 1 << 4 | 1 << 2 | 1 << 1 | 1,
        MagicPenetrate = 1 << 4 | 1 << 3,
        HpRestore = 1 << 4 | 1 << 3 | 1,
        EnergeRestore = 1 << 4 | 1 << 3 | 1 << 1,
        HpAssimilate = 1 << 4 | 1 << 3 | 1 << 1 | 1,
        Dodge = 1 << 4 | 1 << 3 | 1 << 2,
    }
}
