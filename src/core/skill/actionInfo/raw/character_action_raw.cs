/*
 * Raw node for CharacterActionType.IS_AT_SK actions; loopTimes defaults to 1 when JSON omits it.
 */
namespace Battle
{
	public class AtskActionInfoRaw : ActionInfoRaw
	{
		public MemberOffset offset = new MemberOffset();

		public int loopTimes = 1;

		public AtskActionInfoRaw()
		{
		}
	}
}
