/*
 * Adds up per-tick time, since frameUpdate is true, and once the total exceeds the configured
 * delay it sets allReadyDelay and stops; a delay of 0.4 with ticks of 0.15 fires on the third
 * tick, at 0.45.
 */
using UnityEngine;

//延时ai
namespace Battle
{
	public class AllReadyDelayAI : MemberAI
	{
		float _currentTime;
		float _delayTime;

		public AllReadyDelayAI ( MemberInfo memberInfo ) : base (memberInfo)
		{
			_currentTime = 0;
		}

		public void Config( float delayTime )
		{

			_delayTime = delayTime;
		}
		
		public override void Update (int count, float deltaTime)
		{
			if( ( _currentTime += deltaTime ) > _delayTime )
			{
				_memberInfo.allReadyDelay = true;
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
				return AIHandlerType.ALL_READY_DELAY;
			}
		}
		
	}
}
