using UnityEngine;

public class TintShaderInfo : IShaderInfo
{
    public Color color;
    public int type
    {
        get { return (int)ShaderType.Tint; }
    }
}
