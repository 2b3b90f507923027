/// <summary>
/// Holds two ints, times and cost_crystal, each through a plain get/set property with no checks;
/// both start at 0.
/// </summary>
public class VigourCostTemplate
{
    private int _times;

    public int times
    {
        get
        {
            return _times;
        }
        set
        {
            _times = value;
        }
    }

    private int _cost_crystal;

    public int cost_crystal
    {
        get
        {
            return _cost_crystal;
        }
        set
        {
            _cost_crystal = value;
        }
    }
}
