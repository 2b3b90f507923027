/*
 * Counts down the lifeTime stored on the member's summon type info by each tick's deltaTime; when
 * it reaches zero or below, the member is marked DEAD and the AI stops, so lifeTime 1 with ticks
 * of 0.25 ends on the fourth tick.
 */
namespace Battle
{
	public class SummonTickAI : MemberAI
	{
		private SummonTypeInfo summonTypeInfo;

		public SummonTickAI( MemberInfo memberInfo ) : base (memberInfo)
		{
			summonTypeInfo = memberInfo.typeInfo as SummonTypeInfo;
		}
		
		public override void Update (int count, float deltaTime)
		{
			if( ( summonTypeInfo.lifeTime -= deltaTime ) <= 0 )
			{
				_memberInfo.lifeState = LifeState.DEAD;
				Stop();
			}
		}
		
		public override bool frameUpdate {
			get {
				return true;
			}
		}
		
		public override AIHandlerType type {
			get {
				return AIHandlerType.SUMMON_TICK;
			}
		}
	}
}
