/*
 * A full-screen loading popup with an opaque cover. ShowInfo maps a progress value from 0 to 1
 * onto a 636-unit bar by moving the ring effect and the clip offset of the panel, and writes the
 * percentage and an info text. Showing or hiding it starts or destroys both effects and shows or
 * hides the LoginUpdatePanel on the same object.
 */
using pb;
using UnityEngine;
using Interface.Base;

public class LoadingPanel:PopContainer 
{
    private UIEffectDisplay proEffect;
    private UIEffectDisplay ringEffect;
    private UIPanel proPanel;
    private UILabel labPro;
    private UILabel labInfo;
    private LoginUpdatePanel loginUpdatePanel;

    /// <summary>
    /// With pro 0.5, the ring moves to -318 + 318 = 0, the clip offset becomes -636 + 318 = -318
    /// and the label reads "50%". The cast truncates, so 0.999 shows "99%".
    /// </summary>
    public void ShowInfo(float pro, string info)
    {
        float proBarsWidth = 636;
        ringEffect.transform.localPosition = new Vector3(-proBarsWidth / 2 + pro * proBarsWidth, 0, 0);
        proPanel.clipOffset = new Vector2(-proBarsWidth + pro * proBarsWidth, 0);
        labPro.text = (int)(pro * 100) + "%";
	    labInfo.text = info;
    }

    void Awake()
    {
        proEffect = Find<UIEffectDisplay>("proEffect");
        ringEffect = Find<UIEffectDisplay>("ringEffect");
        proPanel = Find<UIPanel>("proPanel");
        labPro = Find<UILabel>("labPro");
        labInfo = Find<UILabel>("labInfo");
        loginUpdatePanel = GetComponent<LoginUpdatePanel>();
    }

    protected override void ToShow()
    {
        coverPanel.alpha = 1;
        isShowCoverPanel = true;
        base.ToShow();
        loginUpdatePanel.Show(isShowing);

        if (isShowing == true)
        {
            proEffect.targetTexture.width = 636;
            proEffect.targetTexture.height = 636;
            proEffect.PlayEffect(16026,new Vector3(0, 0, 3.85f));
            ringEffect.targetTexture.width = 100;
            ringEffect.targetTexture.height = 100;
            ringEffect.PlayEffect(16027,new Vector3(0, 0, 0.5f));
        }
        else
        {
            proEffect.DestroyEffect();
            ringEffect.DestroyEffect();
        }
    }

    protected override bool fullScreen { get { return true; } }
}
