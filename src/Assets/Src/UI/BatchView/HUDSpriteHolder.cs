/// <summary>
/// Sprite name that HUDHolder.AddTo gives one HUDSprite.
/// </summary>
public class HUDSpriteHolder
{
    public string sprite;
}
