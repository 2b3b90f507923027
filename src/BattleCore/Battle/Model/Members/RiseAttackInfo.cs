/*
 * Plain data: a hit type with a flat amount and a percentage, and no behavior.
 */
namespace Battle
{
	public class RiseAttackInfo
	{
		public int hitType;
		public float numbers;
		public float percent;
		
		public RiseAttackInfo ()
		{
		}
	}
}
