/*
 * Role constants: a monster group mask bit (0x0010, decimal 16), the boss monster type, and enums
 * for role type, sex and growth type.
 */
using System;

public class RoleConst
{

    public const int MONSTER_GROUP_MASK = 0x0010;

    public const int MONSTER_TYPE_BOSS = 1;

    public RoleConst()
    {
    }

    public enum Type
    {
        Player, Monster, NPC
    }


    public enum Sex
    {
        Male, Famale, None
    }

    //! 成长类型
    public enum GrowthType
    {
        Strength,//力量
        Intelligence,//智力
        Agility//敏捷
    }
}
