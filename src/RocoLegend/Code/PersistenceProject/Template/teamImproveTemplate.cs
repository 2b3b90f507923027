public class teamImproveTemplate
{
    private string _improve_item;

    public string improve_item
    {
        get
        {
            return _improve_item;
        }
        set
        {
            _improve_item = value;
        }
    }
}
