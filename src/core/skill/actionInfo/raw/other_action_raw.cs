/*
 * Raw nodes for the buff and be-hit triggers that carry only base fields.
 */
namespace Battle
{
	public class AddBuffActionInfoRaw : ActionInfoRaw
	{
		public AddBuffActionInfoRaw()
		{
		}
	}

	public class InsertBeHitActionInfoRaw : ActionInfoRaw
	{
		public InsertBeHitActionInfoRaw()
		{
		}
	}
}
