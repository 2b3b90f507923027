/*
 * An AI handler with no data of its own, reporting the SHAPE_SHIFT type.
 */
namespace Battle
{
    public class ShapeShiftTickHandler : AIHandler
    {
        public ShapeShiftTickHandler()
        {
        }

        public override AIHandlerType type
        {
            get
            {
                return AIHandlerType.SHAPE_SHIFT;
            }
        }
    }
}
