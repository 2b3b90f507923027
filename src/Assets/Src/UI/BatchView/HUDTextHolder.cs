/// <summary>
/// Font name that HUDHolder.AddTo gives the HUD text label.
/// </summary>
public class HUDTextHolder
{
    public string font;
}
