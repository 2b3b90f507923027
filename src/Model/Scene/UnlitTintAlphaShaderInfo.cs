using UnityEngine;

public class UnlitTintAlphaShaderInfo : IShaderInfo
{
    public Color color;
    public int type
    {
        get { return (int)ShaderType.Unlit_Tint_Alpha; }
    }

}
