/*
 * Shader settings carrying a color, identified by shader type TINT_ALPHA.
 */
using UnityEngine;

public class TintAlphaShaderInfo : IShaderInfo
{
    public Color color;
    public int type
    {
        get { return Battle.ShaderType.TINT_ALPHA; }
    }
}
