/*
 * Item constants: eight numeric item-type codes, a map from attribute keys to Chinese display
 * names, and a list of five color tags. Both collections are built on first property read, and
 * that same instance is returned afterwards. A caller that edits one therefore changes it for
 * every later reader.
 */
using System.Collections.Generic;

public class ItemConst
{
    public const int ITEM_TYPE_EQUIP = 1;
    public const int ITEM_TYPE_REEL = 2;
    public const int ITEM_TYPE_SOUL = 3;
    public const int ITEM_TYPE_USE = 4;
    public const int ITEM_TYPE_CHIP = 5;
    public const int ITEM_TYPE_HEROCARD = 6;
    public const int ITEM_TYPE_MAGIC = 7;
    public const int ITEM_TYPE_FUWEN = 8;

    /// <summary>
    /// Backing field for ATTRIBUTE_NAME_DIC; it stays null until the getter first runs.
    /// </summary>
    private static Dictionary<string, string> _ATTRIBUTE_NAME_DIC;

    public static Dictionary<string, string> ATTRIBUTE_NAME_DIC
    {
        get
        {
            // Keys must match exactly, including "inteligence" as spelled here. Indexing the
            // returned dictionary with a key not listed below throws KeyNotFoundException, and
            // RuneConst.GetPropertyName relies on this map for most keys.
            if (_ATTRIBUTE_NAME_DIC == null)
            {
                _ATTRIBUTE_NAME_DIC = new Dictionary<string, string>();
                _ATTRIBUTE_NAME_DIC["strength"] = "力量";
                _ATTRIBUTE_NAME_DIC["agility"] = "敏捷";
                _ATTRIBUTE_NAME_DIC["inteligence"] = "智力";
                _ATTRIBUTE_NAME_DIC["current_hp"] = "当前血量";
                _ATTRIBUTE_NAME_DIC["hp"] = "最大血量";
                _ATTRIBUTE_NAME_DIC["physical_attack"] = "物理攻击力";
                _ATTRIBUTE_NAME_DIC["magical_attack"] = "魔法强度";
                _ATTRIBUTE_NAME_DIC["physical_def"] = "物理护甲";
                _ATTRIBUTE_NAME_DIC["magical_def"] = "魔法抗性";
                _ATTRIBUTE_NAME_DIC["physical_critical"] = "物理暴击";
                _ATTRIBUTE_NAME_DIC["magical_critical"] = "魔法暴击";
                _ATTRIBUTE_NAME_DIC["physical_piercing"] = "穿透物理护甲";
                _ATTRIBUTE_NAME_DIC["magical_piercing"] = "穿透魔法抗性";
                _ATTRIBUTE_NAME_DIC["hp_recovery"] = "生命回复";
                _ATTRIBUTE_NAME_DIC["fury_recovery"] = "能量回复";
                _ATTRIBUTE_NAME_DIC["dodge"] = "闪避";
                _ATTRIBUTE_NAME_DIC["lifesteal"] = "吸血等级";
                _ATTRIBUTE_NAME_DIC["heal"] = "治疗效果";
                _ATTRIBUTE_NAME_DIC["fury_save"] = "能量消耗";
                _ATTRIBUTE_NAME_DIC["attack_speed"] = "攻击速度";
                _ATTRIBUTE_NAME_DIC["move_speed"] = "移动速度";
            }
            return _ATTRIBUTE_NAME_DIC;
        }
    }

    private static List<string> _ITEM_COLOR;

    public static List<string> ITEM_COLOR
    {
        get
        {
            if (_ITEM_COLOR == null)
            {
                _ITEM_COLOR = new List<string>();
                // Five bracketed hex color tags in list order, with white at index 0; reading an
                // index above 4 throws ArgumentOutOfRangeException.
                _ITEM_COLOR.Add("[ffffff]");
                _ITEM_COLOR.Add("[96e54d]");
                _ITEM_COLOR.Add("[52c4eb]");
                _ITEM_COLOR.Add("[cf31b9]");
                _ITEM_COLOR.Add("[e29000]");
            }
            return _ITEM_COLOR;
        }
    }
}
