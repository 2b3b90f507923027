/// <summary>
/// A popup view that, on Awake, attaches a PirateBattleMainPanel to its "mainPanel" child and a
/// PirateBattleLogPanel to its "logPanel" child, and exposes both through public fields.
/// </summary>
public class PirateBattleView : PopContainer
{
    public PirateBattleMainPanel pirateBattleMainPanel;
    public PirateBattleLogPanel pirateBattleLogPanel;

    public PirateBattleView()
    {
    }

    private void Awake()
    {
        this.pirateBattleMainPanel = this.Find("mainPanel").AddComponent<PirateBattleMainPanel>();
        this.pirateBattleLogPanel = this.Find("logPanel").AddComponent<PirateBattleLogPanel>();
    }
}
