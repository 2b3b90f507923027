/*
 * Integer IDs for NPC options. The town functions take 1–13 in sequence, and a separate group
 * starts at 100.
 */
using System.Collections.Generic;

public class NpcOptionConst
{
    public const int NPC_OPTION_DIAN_FENG_DUI_JUE = 1;//竞技场
    public const int NPC_OPTION_DI_JING_SHANG_REN = 2;//商店
    public const int NPC_OPTION_GONG_HUI = 3;//工会
    public const int NPC_OPTION_HEI_SHI = 4;//黑市
    public const int NPC_OPTION_LIAN_JIN_SHI_YAN_SHI = 5;//光环
    public const int NPC_OPTION_SHENG_DIAN_YONG_BING = 6;//圣殿
    public const int NPC_OPTION_TIAN_TI_PAI_WEI_SAI = 7;//天梯
    public const int NPC_OPTION_KU_LOU_XIN_SHI = 8;//任务
    public const int NPC_OPTION_XUE_FAN_HAI_DAO_ZHAN = 9;//海盗
    public const int NPC_OPTION_YONG_HENG_ZHI_JING = 10;//永恒之境
    public const int NPC_OPTION_YUAN_ZHENG = 11;
    public const int NPC_OPTION_JIU_GUAN = 12;

    public const int NPC_OPTION_BAO_XIANG = 13;

    private static Dictionary<int, string> _NPC_OPTION_CODE;

    /// <summary>
    /// Base ID 100; variant n of this option is 100 + n, so _3 is 103.
    /// </summary>
    public const int NPC_OPTION_SHEN_LONG_SHOU_WEI = 100;
    public const int NPC_OPTION_SHEN_LONG_SHOU_WEI_1 = 101;
    public const int NPC_OPTION_SHEN_LONG_SHOU_WEI_2 = 102;
    public const int NPC_OPTION_SHEN_LONG_SHOU_WEI_3 = 103;
    public const int NPC_OPTION_SHEN_LONG_SHOU_WEI_4 = 104;
    public const int NPC_OPTION_SHEN_LONG_SHOU_WEI_5 = 105;
}
