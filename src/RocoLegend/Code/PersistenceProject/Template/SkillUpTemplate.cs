public class SkillUpTemplate
{
    private int _copper;

    public int copper
    {
        get
        {
            return _copper;
        }
        set
        {
            _copper = value;
        }
    }
}
