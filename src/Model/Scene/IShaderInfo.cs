/// <summary>
/// Shader info that exposes only an integer type.
/// </summary>
public interface IShaderInfo
{
    int type { get; }
}
