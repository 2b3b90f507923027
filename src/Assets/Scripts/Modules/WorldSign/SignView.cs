/*
 * Root of the sign-in module. Install attaches each sub-panel component to its named child object
 * once and exposes the panels through public fields for other code to reach. tipPanel is not set
 * by Install.
 */
using UnityEngine;



public class SignView : PopContainer
{

    public SignMain mainPanel;

    public SignRewardPanel rewardPanel;

    public SignHelpPanel helpPanel;

    public SignTipPanel tipPanel;

    public SignHeroNewPanel heroNewPanel;

    public SignInfoPanel infoPanel;

    private bool isInit = false;


    void Awake()
    {
    }

    /// <summary>
    /// Repeated calls return at once, so no child receives a second copy of its panel component.
    /// Each named child must exist, or AddComponent is called on null.
    /// </summary>
    public void Install()
    {
        if (isInit) return;

        isInit = true;
        GameObject go = GameUITools.FindChild(gameObject, "SignMain");
        mainPanel = go.AddComponent<SignMain>();

        go = GameUITools.FindChild(gameObject, "SignHelpPanel");
        helpPanel = go.AddComponent<SignHelpPanel>();

        go = GameUITools.FindChild(gameObject, "SignRewardPanel");
        rewardPanel = go.AddComponent<SignRewardPanel>();

        go = GameUITools.FindChild(gameObject, "SignHeroNew");
        heroNewPanel = go.AddComponent<SignHeroNewPanel>();

        go = GameUITools.FindChild(gameObject, "SignInfoPanel");
        infoPanel = go.AddComponent<SignInfoPanel>();
    }
}
