/// <summary>
/// Popup container whose Awake looks up its hero and main enchant child panels by name and exposes
/// them as public fields.
/// </summary>
public class EnchantView : PopContainer
{
    public EnchantHeroPanel enchantHeroPanel;
    public EnchantMainPanel enchantMainPanel;

    private void Awake()
    {
        enchantHeroPanel = FindChild<EnchantHeroPanel>("EnchantHeroPanel");
        enchantMainPanel = FindChild<EnchantMainPanel>("EnchantMainPanel");
    }
}
