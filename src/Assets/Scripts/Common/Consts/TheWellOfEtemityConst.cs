/*
 * Settings for this dungeon mode: unlock level 20, three types, four difficulty labels, protocol
 * IDs and limits. SHOW_MODEL, SHOW_POS, TYPE_NAME, fontColors and TipsTxt each hold three entries
 * that line up by type index 0–2. LevelTxt holds four, matching MAX_TYPE_LEVEL.
 */
using UnityEngine;

public class TheWellOfEtemityConst
{
    public static int OPEN_LEVEL = 20;

    public static int[] SHOW_MODEL = new int[] { 31001, 31005, 32005 };
    public static Vector3[] SHOW_POS = new Vector3[]{
        new Vector3 (0, -0.4f, 3.5f),
        new Vector3 (0, -0.4f, 2.5f),
        new Vector3 (0, -0.8f, 6)
    };

    public static string[] TYPE_NAME = new string[] { "烈焰山谷", "魔法秘境", "试炼之地" };

    public static string[] LevelTxt = new string[] { "普通难度", "中级难度", "高级难度", "究级难度" };

    public const string DESCRIBE_SHORT = "这里是永恒之井";

    public const string DESCRIBE_LONG = "永恒之井";

    /// <summary>
    /// Each channel is a 0–255 value divided by 255f, fitting Unity's 0–1 Color range.
    /// </summary>
    public static Color[] fontColors = new Color[] { new Color(150 / 255f, 230 / 255f, 77 / 255f), new Color(208 / 255f, 208 / 255f, 208 / 255f), new Color(232 / 255f, 184 / 255f, 100 / 255f) };

    public const int SYNC = 11201, BEGIN = 11202, REPORT = 11204, SYNC_ALL = 11205;

    public static string[] TipsTxt = new string[] { "建议选择群体输出型英雄出战", "建议选择坦克防御型英雄出战", "建议选择单体输出型英雄出战" };

    public const int MAX_TYPE_LEVEL = 4, MAX_WAVE = 3, EverydayMaxTimes = 5;
}
