/*
 * Integer codes selecting tint, grey, alpha or unlit alpha shader variants.
 */
namespace Battle
{
    public class ShaderType
    {
        public const int TINT = 1;

        public const int TINT_GREY = 2;

        public const int TINT_ALPHA = 3;

        public const int UNLIT_TINT_ALPHA = 4;
    }
}
