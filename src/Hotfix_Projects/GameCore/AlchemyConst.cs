/// <summary>
/// Holds alchemy constants: a mutable open level, a level count of four, three state values and
/// three response identifiers.
/// </summary>
public class AlchemyConst
{
	public static int OPEN_LEVEL = 14;
	public const int LEVEL_COUNT = 4;
	public const int STATE_CHOOSE = 0;
	public const int STATE_WORKING = 1;
	public const int STATE_AWARD = 2;
	public const int RESPOND_STATE = 16001;
	public const int RESPOND_ALCHEMY = 16002;
	public const int RESPOND_AWARD = 16003;
}
