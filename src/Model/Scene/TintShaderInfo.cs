/*
 * Shader settings carrying a color, identified by shader type TINT.
 */
using UnityEngine;

public class TintShaderInfo : IShaderInfo
{
    public Color color;
    public int type
    {
        get { return Battle.ShaderType.TINT; }
    }
}
