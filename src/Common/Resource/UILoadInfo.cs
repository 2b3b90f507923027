/// <summary>
/// Load request for a UI asset by name and UI load type, tagged UI.
/// </summary>
public class UILoadInfo : LoadInfo
{
    public string name;
    public UILoadType uiLoadType;

    public UILoadInfo()
    {
        type = LoadType.UI;
    }
}
