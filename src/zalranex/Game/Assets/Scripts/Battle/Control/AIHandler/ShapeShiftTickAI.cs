/*
 * Each tick drains fury by furySpeed times deltaTime divided by 1000, which is 0.16 for furySpeed
 * 10 and deltaTime 16; at zero or below it clears shapeShiftInfo and stops, and without
 * shapeShiftInfo it does nothing.
 */
namespace Battle
{
	public class ShapeShiftTickAI : MemberAI
	{
		public ShapeShiftTickAI( MemberInfo memberInfo ) : base (memberInfo)
		{
		}

		public override void Update (int count, float deltaTime)
		{
			if( _memberInfo.shapeShiftInfo != null )
			{
				_memberInfo.fury -= _memberInfo.shapeShiftInfo.furySpeed * deltaTime/1000.0f;
				if( _memberInfo.fury <= 0 )
				{
					_memberInfo.shapeShiftInfo = null;

					Stop();
				}
			}
		}

		public override bool frameUpdate {
			get {
				return true;
			}
		}
		
		public override AIHandlerType type {
			get {
				return AIHandlerType.SHAPE_SHIFT;
			}
		}
	}
}
