/*
 * AI profile adding one rule: a member meeting premise, with allReady and allReadyDelay met and
 * not betraying, runs FollowMasterHandler.
 */
namespace Battle
{
	public class FollowMasterAIInfo : MemberAIInfo
	{
		public FollowMasterAIInfo()
		{
		}

		protected override void InitialCommon()
		{
			base.InitialCommon();

			_common
				.Add(
					premise & allReady & allReadyDelay & !betray,
					new FollowMasterHandler() );
		}

		public override int type
		{
			get { return (int)AIType.FOLLOW_MASTER; }
		}
	}
}
