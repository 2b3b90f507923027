using UnityEngine;

public class TintAlphaShaderInfo : IShaderInfo
{
    public Color color;
    public int type
    {
        get { return (int)ShaderType.Tint_Alpha; }
    }
}
