/*
 * Full-screen chest screen holding two ChestInfo slots, set to chest types 1 and 2. Each time it
 * shows, it creates or releases the slots' 3D models and asks the guide to check its state. On
 * close, it may prompt for a team-name change. GetElement maps guide keys to the chest models and
 * the close button.
 */
using System;
using UnityEngine;
using Interface.Base;
using Battle;
public class ChestMainPanel : PopContainer,IGuideView
{
    private ChestModel model;
    private ChestInfo chest1, chest2;
    private UIButton btnClose;

    private PirateBattleTopPanel topPanel;
    private GuideModel guideModel;
    private BattleArmyModel battleArmyModel;
    private UserModel userModel;
    void Awake()
    {
        chest1 = Find<ChestInfo>("Chest1");
        // Setting ChestType calls Init on the slot, which returns early if that slot's Awake has
        // not run yet.
        chest1.ChestType = 1;
        chest2 = Find<ChestInfo>("Chest2");
        chest2.ChestType = 2;
        btnClose = Find<UIButton>("btnClose");
        topPanel = Find<PirateBattleTopPanel>("topPanel");
        UIEventListener.Get(btnClose.gameObject).onClick = OnClose;

        RegisterGuidePanel();
    }

    protected void OnClose(GameObject go = null)
    {
        CheckChangeName();
        base.OnClose(go);
    }

    void CheckChangeName()
    {
        if (userModel != null && battleArmyModel != null)
        {
            string name = userModel.myUserInfo.teamName;
            // A team name that is null, empty, or contains "ID" opens the change-name prompt as
            // the panel closes.
            if (name == null || name == string.Empty || name.IndexOf("ID") >= 0)
            {
                battleArmyModel.OpenChangeName(true);
            }
        }
    }
    protected override void ToShow()
    {
        isShowCoverPanel = true;
        // Calls BaseShow rather than base.ToShow, then creates or releases the slot models
        // depending on whether the panel is now showing.
        base.BaseShow();
        if (!isShowing)
        {
            chest1.DetroyUIModel();
            chest2.DetroyUIModel();
        }
        else
        {
            chest1.ShowUIModel();
            chest2.ShowUIModel();
            if (guideModel != null)
            {
                CheckGuideState();
            }
        }
    }

    public override int ModelId
    {
        get
        {
            return (int)EnumModel.Id.chest;
        }
    }

    public override void InjectModel(Interface.Base.IModel modelI)
    {
        model = modelI as ChestModel;
    }

    public override int[] OtherModelId
    {
        get
        {
            // The order must match the indexes read in InjectOtherModels: guide, battleArmy, user.
            return new int[] { (int)EnumModel.Id.guide, (int)EnumModel.Id.battleArmy, (int)EnumModel.Id.user };
        }
    }
    public override void InjectOtherModels(System.Collections.Generic.List<Interface.Base.IModel> modelsI)
    {
        guideModel = modelsI[0] as GuideModel;
        battleArmyModel = modelsI[1] as BattleArmyModel;
        userModel = modelsI[2] as UserModel;
        CheckGuideState();
    }
    public GameObject GetElement(string key)
    {
        GameObject element = null;
        // The guide keys "first_cell" and "second_cell" resolve to the two chest slots' model
        // objects.
        if (key == "first_cell")
        {
            element = chest1.uiModel.gameObject;
        }
        else if (key == "second_cell")
        {
            element = chest2.uiModel.gameObject;
        }
        else if (key == "btnClose")
        {
            element = Find(key);
            if (element != null)
            {
                UIWidget closeBtn = element.GetComponent<UIWidget>();
                // If the close button has no UIWidget, one of 70 by 70 is added, so the guide gets
                // a widget to work with. Later lookups reuse it.
                if (closeBtn == null)
                {
                    closeBtn = element.AddComponent<UIWidget>();
                    closeBtn.width = closeBtn.height = 70;
                }
                
            }
        }
        else
        {
            element= Find(key);
        }
       
        return element;
    }

    public bool Showing()
    {
        return isShowing;
    }
    public void CheckGuideOnClose()
    {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE, null));
    }
    public void CheckGuideState()
    {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "ChestMainPanel"));
    }
    public void RegisterGuidePanel()
    {
        GuideManager.inst.SetGuidePanelByType("ChestMainPanel", this);
    }

    /// <summary>
    /// Marks this panel as full-screen for the PopContainer base.
    /// </summary>
    protected override bool fullScreen
    {
        get
        {
            return true;
        }
    }
    
}
