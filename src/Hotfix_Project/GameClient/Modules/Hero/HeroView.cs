/*
 * Builds the hero screen's sub-panels by attaching each panel script to a named child object, then
 * shows the screen. Install runs its setup at most once because of the isInit flag. ToShow calls
 * the base first, then checks isShowing. When isShowing is false, it hides every sub-panel that is
 * still showing and tells the main panel it was closed.
 */
using Interface.Base;
using UnityEngine;

public class HeroView : PopContainer
{
    public enum Panel
    {
        mainPanel,
        infoPanel,
        newPanel,
        gainPanel,
        skillInfoPanel,
    }

    public HeroInfoPanel infoPanel;
    public HeroMain mainPanel;
    public HeroEvolvePanel evolvePanel;
    public HeroAdvancePanel advancePanel;
    public HeroNewPanel newPanel;
    public HeroGainWay gainWayPanel;
    public HeroSkillInfoPanel skillInfoPanel;
    public EnchantBackPanel enchantBackPanel;

    /// <summary>
    /// Guards Install so that a second call does not add a second copy of each panel component to
    /// the same child objects.
    /// </summary>
    private bool isInit = false;

    public void Install()
    {
        if (isInit) return;
        isInit = true;

        // Each child is looked up by its name in the hierarchy, and the matching script is added
        // to it. The returned component is kept in the field of the same type.
        GameObject go=null;
        go = GameUITools.FindChild(gameObject, "HeroMain");
        mainPanel = go.AddComponent<HeroMain>();
        go = GameUITools.FindChild(gameObject, "HeroInfoPanel");
        infoPanel = go.AddComponent<HeroInfoPanel>();
        go = GameUITools.FindChild(gameObject, "HeroEvolve");
        evolvePanel = go.AddComponent<HeroEvolvePanel>();
        go = GameUITools.FindChild(gameObject, "HeroAdvance");
        advancePanel = go.AddComponent<HeroAdvancePanel>();
        go = GameUITools.FindChild(gameObject, "HeroNew");
        newPanel = go.AddComponent<HeroNewPanel>();
        go = GameUITools.FindChild(gameObject, "HeroGainWay");
        gainWayPanel = go.AddComponent<HeroGainWay>();
        go = GameUITools.FindChild(gameObject, "SkillInfoPanel");
        skillInfoPanel = go.AddComponent<HeroSkillInfoPanel>();
        go = GameUITools.FindChild(gameObject, "EnchantBack");
        enchantBackPanel = go.AddComponent<EnchantBackPanel>();
        // Show is called only after every panel field is filled, so any code that runs while the
        // view is showing can use them.
        Show();
    }

    protected override void ToShow()
    {
        base.ToShow();
        // This branch runs only when the base call leaves isShowing false. Null checks cover a
        // call before Install has set the fields.
        if (!isShowing)
        {
            if (enchantBackPanel != null && enchantBackPanel.isShowing)
            {
                enchantBackPanel.Show(false);
            }
            if (gainWayPanel != null && gainWayPanel.isShowing)
            {
                gainWayPanel.Show(false);
            }
            if (newPanel != null && newPanel.isShowing)
            {
                newPanel.Show(false);
            }
            if (advancePanel != null && advancePanel.isShowing)
            {
                advancePanel.Show(false);
            }
            if (evolvePanel != null && evolvePanel.isShowing)
            {
                evolvePanel.Show(false);
            }
            if (infoPanel != null && infoPanel.isShowing)
            {
                infoPanel.Show(false);
            }
            // Only the main panel is also sent EVENT_CLOSE, so its listeners learn that the screen
            // closed.
            if (mainPanel != null && mainPanel.isShowing)
            {
                mainPanel.Show(false);
                mainPanel.DispatchEvent(new CustomEvent(EVENT_CLOSE, null));
            }
        }
    }
}
