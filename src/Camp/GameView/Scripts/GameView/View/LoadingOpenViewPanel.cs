/*
 * A cover-backed popup that plays UI effect 16033 while it is shown and destroys it on hide; the
 * public lab holds the "Label" child.
 */
using UnityEngine;

public class LoadingOpenViewPanel:PopContainer 
{
    private UIEffectDisplay effect;
    public UILabel lab;
    void Awake()
    {
        lab = Find<UILabel>("Label");
        effect = Find<UIEffectDisplay>("effect");
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        base.ToShow();

        if (isShowing == true)
        {
            effect.PlayEffect(16033,new Vector3(0, 0, 1.43f));
        }
        else
        {
            effect.DestroyEffect();    
        }
    }
}
