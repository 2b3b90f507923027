public class VigourCostTemplate
{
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
