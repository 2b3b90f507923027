/*
 * Shared text table reached through a singleton; GetStr formats a stored template with the given
 * arguments.
 */
using System.Collections.Generic;

/// <summary>
/// 文字表：按键取文字，没有的键返回键本身
/// </summary>
public class LanguageManager
{
    public static LanguageManager inst
    {
        get { return Battle.Singleton<LanguageManager>.inst; }
    }

    private Dictionary<string, string> strs = new Dictionary<string, string>
    {
        { "EXIT_GAME_CONFIRM", "离开游戏，请按确认退出" },
        { "INSTACE", "副本" },
        { "EnchantMianPanle_ENCHANT_FAIL_NO_ITEM", "请选择附魔物品" },
        { "EnchantMianPanle_ENCHANT_PAY_CONFIRM", "确认花{0}水晶一键附魔？" },
    };

    public string GetStr(string key, params object[] args)
    {
        string str;
        if (!strs.TryGetValue(key, out str))
        {
            return key;
        }
        // Placeholders such as {0} need a matching argument, or string.Format throws a
        // FormatException. For example, the pay-confirm entry called with 50 puts 50 in place of
        // {0}.
        return string.Format(str, args);
    }
}
