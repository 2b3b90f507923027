/// <summary>
/// Damage kind constant, with magic as 2.
/// </summary>
public class PhyOrMagic
{
    public const int MAGIC = 2;
}
