/*
 * Shader settings carrying a color, identified by shader type TINT_GREY.
 */
using UnityEngine;

public class TintGreyShaderInfo : IShaderInfo
{
    public Color color;
    public int type
    {
        get { return Battle.ShaderType.TINT_GREY; }
    }
}
