/*
 * Rune constants: colors, six type codes, max level 5, unlock level 30 and help text. Also an
 * attribute-field parser, a display-name lookup, and a lazily built list of six attribute keys.
 */
using System.Collections.Generic;
public class RuneConst
{
    /// <summary>
    /// 暗棕色
    /// </summary>
    public const string COLOR_BROWN = "ff5400";

    /// <summary>
    /// 浅红色
    /// </summary>
    public const string COLOR_RED = "ff0000";

    /// <summary>
    /// 白色
    /// </summary>
    public const string COLOR_WHITE = "ffffff";

    public const string RUNE_ITEM_SPRITE_NAME = "XXXXXX"; // 符文物品背景色

    public const int RUNE_TYPE_ATTACK = 1;
    public const int RUNE_TYPE_DEFENSE = 2;
    public const int RUNE_TYPE_CRIT = 3;
    public const int RUNE_TYPE_HP = 4;
    public const int RUNE_TYPE_MP = 5;
    public const int RUNE_TYPE_HEAL = 6;

    public const int RUNE_MAX_LEVEL = 5;
    public const int OPEN_LEVEL = 30;
    /// <summary>
    /// Concatenating an int makes this a runtime value, so it is a static field set when the class
    /// initializes; it reads level 30.
    /// </summary>
    public static string HELP_INFO = "1.玩家战队等级达到" + OPEN_LEVEL + "级开放符文系统；\n2.荣誉勋章：兑换符文的唯一货币，积极参与各类游戏活动可获得，如：天梯排位赛、圣殿佣兵等玩法；\n3.符文兑换：符文商店中可花费一定数量的荣誉勋章，兑换各类符文；\n4.符文合成：符文合成界面，3个低等级符文可合成1个高等级符文；\n5.符文类型：符文分为精华与雕纹两种类型；\n6.符文镶嵌：同种类型的符文只可装备一个；雕纹凹槽镶嵌符文类型及等级唯一，精华凹槽镶嵌符文类型唯一，符文等级不限；\n7.战队等级提升可开启更多符文凹槽；\n8.符文属性为团队增益，所有上阵英雄均享受其效果；";

    public static string[] GetAttr(string attribute)
    {
        // Only the first row's first three cells are returned, as key, min, max. Fewer than three
        // cells throws IndexOutOfRangeException.
        string[,] att = TemplateUtil.ParseFieldTo2DArray(attribute);

        string key = att[0, 0];
        string min = att[0, 1];
        string max = att[0, 2];

        return new string[] { key, min, max };
    }

    public static string GetPropertyName(string key)
    {
        // Of these four keys, only "hp" differs from ItemConst's map, giving 最大生命值 instead of
        // 最大血量. Any other key falls through to that map.
        if (key == "physical_attack") return "物理攻击力";
        else if (key == "physical_def") return "物理护甲";
        else if (key == "physical_critical") return "物理暴击";
        else if (key == "hp") return "最大生命值";
        return ItemConst.ATTRIBUTE_NAME_DIC[key];
    }

    public const string HEAL = "heal";
    private static List<string> _runePropertyList;

    public static List<string> runePropertyList
    {
        get
        {
            if (_runePropertyList == null)
            {
                // Each of the six keys resolves in GetPropertyName; HEAL equals ItemConst's "heal"
                // key.
                _runePropertyList = new List<string>();
                _runePropertyList.Add("physical_attack");
                _runePropertyList.Add("physical_def");
                _runePropertyList.Add("physical_critical");
                _runePropertyList.Add("hp");
                _runePropertyList.Add("hp_recovery");
                _runePropertyList.Add(HEAL);
            }
            return _runePropertyList;
        }
    }
}
