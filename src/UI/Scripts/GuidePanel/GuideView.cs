/*
 * Hosts the guide's child panels and arrow sprites. Awake finds them and gives the description and
 * level-up panels a reference back to this view. Each show or hide is reported to
 * PanelStateManager under "GuideView". CheckCloseGuide ends the current guide: it resets the
 * manager's guide id, hides the view, clears the model's current guide and closes each sub-panel.
 */
using UnityEngine;
using Interface.Base;

public class GuideView : PopContainer
{
    public GuideDescPanel guideDescPanel;
    public GuideLevelUpPanel guideLevelUpPanel;
    public GuideMaskPanel guideMaskPanel;

    private UISprite guideArrowUp;
    private UISprite guideArrowDown;
    private UISprite guideArrowLeft;
    private UISprite guideArrowRight;
    private UISprite guideFrame;

    private GuideModel model;

    void Awake()
    {
        guideLevelUpPanel = FindChild<GuideLevelUpPanel>("GuideLevelUpPanel");
        guideMaskPanel = FindChild<GuideMaskPanel>("GuideMaskPanel");
        guideArrowUp = FindChild<UISprite>("GuideArrowUp");
        guideArrowDown = FindChild<UISprite>("GuideArrowDown");
        guideArrowLeft = FindChild<UISprite>("GuideArrowLeft");
        guideArrowRight = FindChild<UISprite>("GuideArrowRight");
        guideFrame = FindChild<UISprite>("GuideFrame");
        guideDescPanel = FindChild<GuideDescPanel>("GuideDescPanel");
        // One chained assignment gives both panels the same back reference.
        guideLevelUpPanel.view = guideDescPanel.view = this;
        
    }


    public override int ModelId
    {
        get
        {
            return (int)EnumModel.Id.guide;
        }
    }

    protected override void ToShow()
    {
        base.ToShow();

        Battle.Singleton<PanelStateManager>.inst.UpdatePanelState("GuideView", isShowing);

    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as GuideModel;
    }

    /// <summary>
    /// 检查引导关闭
    /// </summary>
    public void CheckCloseGuide()
    {
        // 0 is written as the current guide id before anything else is closed.
        Battle.Singleton<GuideManager>.inst.currGuideId = 0;

        Show(false);

        // The model and each panel are null-checked, so the close still finishes if injection or
        // the Awake lookups left one unset.
        if (model != null)
        {
            model.ClearCurrGuide();
        }

        if (guideDescPanel != null)
        {
            guideDescPanel.CheckCloseGuide();
        }

        if (guideLevelUpPanel != null)
        {
            guideLevelUpPanel.CheckCloseGuide();
        }

        if (guideMaskPanel != null)
        {
            guideMaskPanel.CheckCloseGuide();
        }
    }
}
