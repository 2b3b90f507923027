/// <summary>
/// 通用常量.
/// </summary>
public class CommonConst
{
	/// <summary>
	/// Index i holds the numeral for i, from 0 to 10, so NUM_CN[3] is '三'.
	/// </summary>
	public const string NUM_CN = "〇一二三四五六七八九十";
}
