/// <summary>
/// A popup view that, on Awake, attaches a PlatformSdkMainPanel to its "mainPanel" child and
/// exposes it.
/// </summary>
public class PlatformSdkView : PopContainer
{
    public PlatformSdkMainPanel platformSdkMainPanel;

    public PlatformSdkView()
    {
    }

    private void Awake()
    {
        this.platformSdkMainPanel = this.Find("mainPanel").AddComponent<PlatformSdkMainPanel>();
    }
}
