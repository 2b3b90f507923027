public class MercenaryIntroPanel : PopContainer
{
    public MercenaryIntroPanel()
    {
    }

    protected override void ToShow()
    {
        // Set before base.ToShow so the base show runs with the downward tween flag already set.
        isShowTweenDown = true;
        base.ToShow();
    }

    private void Start()
    {
        // The ok button only closes this panel.
        UIEventListener.Get(FindChild("btn_ok")).onClick = OnClose;
    }
}
