using UnityEngine;

public class TintGreyShaderInfo : IShaderInfo
{
    public Color color;
    public int type
    {
        get { return (int)ShaderType.Tint_Grey; }
    }
}
