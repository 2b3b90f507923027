/*
 * Holds a start and end integer pair with no behaviour.
 */
namespace Battle
{
	public class ActionString
	{
		public int start;

		public int end;

		public ActionString()
		{
		}
	}

}
