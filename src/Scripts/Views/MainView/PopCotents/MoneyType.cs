/*
 * Currency kinds whose enum values are item template ids taken from UserConst.
 */
using System;
using System.Collections.Generic;
using System.Linq;

//货币类型, 值为物品模板id
public class MoneyType
{
    public enum Type
    {
        Gold = UserConst.GOLD,
        Crystal = UserConst.CRYSTAL,
        TeamExp = UserConst.TEAM_EXP,
        Energy = UserConst.ENERGY,
        PirateGold = UserConst.PIRATE_GOLD,
        DragonGold = UserConst.DRAGON_GOLD,
        HonourMedal = UserConst.HONOUR_MEDAL
    }

    /// <summary>
    /// Built once from every enum member; two members sharing an id would make ToDictionary throw
    /// while the class initializes.
    /// </summary>
    public static readonly Dictionary<int, Type> id2type = Enum.GetValues(typeof(Type)).Cast<Type>().ToDictionary(t => (int)t);
}
