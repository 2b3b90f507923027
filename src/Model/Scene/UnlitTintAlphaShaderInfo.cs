/*
 * Shader settings carrying a color, identified by shader type UNLIT_TINT_ALPHA.
 */
using UnityEngine;

public class UnlitTintAlphaShaderInfo : IShaderInfo
{
    public Color color;
    public int type
    {
        get { return Battle.ShaderType.UNLIT_TINT_ALPHA; }
    }

}
