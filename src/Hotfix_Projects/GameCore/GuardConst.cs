/// <summary>
/// Guard mode settings plus three helpers. GetAttr parses an attribute field with
/// TemplateUtil.ParseFieldTo2DArray, which must yield at least three columns in row 0. It reads
/// those columns as key, low and high and appends the display name from
/// ItemConst.ATTRIBUTE_NAME_DIC, giving a four-element array. GetPropertyChineseName returns an
/// empty string for a null or unknown key. GetDayOfWeek converts a time through TimeUtils.GetTime
/// and returns 0 for Sunday through 6 for Saturday.
/// </summary>
public class GuardConst
{
    public static int OPEN_LEVEL = 25;
    public const int BATTLE_STATE_START = 1;
    public const int BATTLE_STATE_NONE = 0;

    public const int SCENE_ID = 41006;

    public const int INTERVAL_CHALLENGE = 180;
    public const int TYPE_DEFENSE = 0;
    public const int TYPE_ATTACK = 1;

    public const int BUY_CHALLENGE_PRICE = 50;
    public const int MAX_CHALLENGE_COUNT = 10;

    public const string RANK_TITLE = "神龙守卫榜";

    public static string[] GetAttr(string attribute)
    {
        string[,] tempArr = TemplateUtil.ParseFieldTo2DArray(attribute);
        string key = tempArr[0, 0];
        string low = tempArr[0, 1];
        string high = tempArr[0, 2];
        string name = GetPropertyChineseName(key);
        return new string[] { key, low, high, name };
    }

    public static string GetPropertyChineseName(string key)
    {
        if (key != null && ItemConst.ATTRIBUTE_NAME_DIC.ContainsKey(key))
        {
            return ItemConst.ATTRIBUTE_NAME_DIC[key];
        }
        return string.Empty;
    }

	public const string HELP_INFO = "1.玩家战队等级达到10级开放此功能；\n2.每位玩家初始天梯积分值为1000，最低分数为800；\n3.根据玩家积分值不同，共将天梯分为五个阶位，最高级为“王者”级别；\n4.每位玩家每日拥有5次挑战机会，每次战斗有3次选择对手的机会，挑战次数次日5点更新重置；\n5.系统会根据当前玩家的综合实力，匹配战力相当的对手，战胜对手积分增加，反之积分减少；\n6.天梯管理员每日21：00定时发放奖励，阶位越高，奖励越丰厚！\n";

    public static int GetDayOfWeek(int time)
    {
        return (int)TimeUtils.GetTime(time).DayOfWeek;
    }
}
