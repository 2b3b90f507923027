/// <summary>
/// Chat settings: five channel ids from 0 to 4, a cap of 30 shown messages per channel, a speaking
/// cooldown of 2 with its warning text, input and shortcut hint texts, and six-digit hex colour
/// strings with no leading hash, where COLOR_PERSON and COLOR_MINE share one value.
/// </summary>
public class ChatConst{
	//发言频道类型
	public const int CHANNEL_GLOBAL = 0;
	public const int CHANNEL_WORLD = 1;
	public const int CHANNEL_GROUP = 2;
	public const int CHANNEL_PERSON = 3;
	public const int CHANNEL_SYSTEM = 4;

	//各个频道最大显示条数
	public const int MAX_RECORD_COUNT = 30;

	public const int SPEAK_CD = 2;
	public const string CD_TIPS = "您说话太快了，喝杯茶休息一下吧！";

	public const string INPUT_DEFAULT_TEXT = "限30个字";

	public const string WORLD_CHANNEL_SHORTCUT_TIPS = "在综合频道可用快速命令聊天，格式为：“/1 + 空格 + 聊天内容”";
	public const string GROUP_CHANNEL_SHORTCUT_TIPS = "在综合频道可用快速命令聊天，格式为：“/2 + 空格 + 聊天内容”";

	public const string COLOR_PERSON = "ff5400";
	public const string COLOR_SYSTEM = "cf31b9";
	public const string COLOR_NAME = "00aeff";
	public const string COLOR_MINE = "ff5400";
}
