/*
 * Maps an AI type number to a new member AI info: 0, 1 and 2 each create a class, and any other
 * number gives null.
 */
namespace Battle
{
	public class AICreator
	{
		public AICreator ()
		{
		}

		public static IMemberAIInfo CreateAIInfo( int aiType )
		{
			switch( aiType )
			{
			case 0:
				return new NormalAIInfo();
			case 1:
				return new StillAIInfo();
			case 2:
				return new FollowMasterAIInfo();
			}
			
			return null;
		}
	}
}
