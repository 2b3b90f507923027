/*
 * Shows one chest slot on the chest main screen: its idle 3D model, its draw cost and a countdown
 * to its next free draw. ChestType selects the slot and indexes both the cost table and the
 * model's next-free times. Values are refreshed when the server time, the chest model or the user
 * info change. These listeners are attached once all models are injected and detached on Dispose.
 * Clicking the model sends a "sure_panel" event carrying ChestType.
 */
using System;
using UnityEngine;
using Interface.Base;

public class ChestInfo : PopContainer
{

    private ChestModel model;
    SystemModel systemModel;
    private UISprite sprCost;
    private UILabel lFree, lCost, lNextTime;
    private int _chestType;
    /// <summary>
    /// Set once Awake has found the child widgets. Init and OnUpdateTime do nothing before that.
    /// </summary>
    private bool awaked;
    UserModel userModel;
    public UITexture uiModel;
    static Utils.GameObjectLoadHandler os;
    void Awake()
    {
        sprCost = Find<UISprite>("sprCost");
        lFree = Find<UILabel>("lFree");
        lCost = Find<UILabel>("lCost");
        lNextTime = Find<UILabel>("lNextTime");
        uiModel = Find<UITexture>("model");
        awaked = true;
        UIEventListener.Get(uiModel.gameObject).onClick = OnClickChest;
    }

    public int ChestType
    {
        get
        {
            return _chestType;
        }
        set
        {
            // Assigning the same type again does not reinitialize the slot.
            if (_chestType == value)
            {
                return;
            }
            _chestType = value;
            Init();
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

    public override void Dispose()
    {
        RemoveListeners();
        base.Dispose();
    }

    public void ShowUIModel()
    {
        if (!awaked)
        {
            return;
        }
        Init();
    }
    public void DetroyUIModel()
    {
        UIModelDisplay.inst.Destroy(uiModel);
    }

    public override int[] OtherModelId
    {
        get
        {
            return new int[] { (int)EnumModel.Id.system, (int)EnumModel.Id.user };
        }
    }
    public override void InjectOtherModels(System.Collections.Generic.List<Interface.Base.IModel> modelsI)
    {
        systemModel = modelsI[0] as SystemModel;
        userModel = modelsI[1] as UserModel;
        RefreshCost();
        AddListeners();
    }

    void Init()
    {
        if (!awaked)
        {
            return;
        }
        if (systemModel != null)
        {
            OnUpdateTime();
        }
        if (userModel != null)
        {
            RefreshCost();
        }

        UIModelDisplay.inst.Show(uiModel, 32007, ChestConst.POSITION, ChestConst.ROTATION, "CommonState.idle", (GameObject o) =>
        {
            // The idle model's animator speed is set to 0, so the chest stays frozen in its idle
            // pose.
            o.GetComponent<Animator>().speed = 0;
        }, false);       

    }

    void RefreshCost()
    {
        ChestConst.ChestCostType costType = ChestConst.COST_TYPE[ChestType];
        // Stays at long.MaxValue when the sprite name matches neither currency, so the cost is
        // never marked unaffordable.
        long userValue = long.MaxValue;

        if (costType.spr.Contains("jinbi"))
        {
            userValue = userModel.myUserInfo.gold;
        }
        else if (costType.spr.Contains("zuanshi"))
        {
            userValue = userModel.myUserInfo.crystal;
        }

        sprCost.spriteName = costType.spr;

        // Cost shows in red markup when the user has less than the single-draw cost.
        if (userValue < costType.cost)
        {
            lCost.text = "[ff0000]" + costType.cost.ToString() + "[-]";
        }
        else
        {
            lCost.text = costType.cost.ToString();
        }
    }

    void RemoveListeners()
    {
        if (userModel != null)
        {
            userModel.myUserInfo.RemoveEventListener("eventUserInfoUpdate", OnUserInfoUpdate);
        }
        model.RemoveEventListener("refresh_model", OnUpdateTime);
        if (systemModel != null)
        {
            systemModel.RemoveEventListener(SystemModel.UPDATE_SERVER_TIME, OnUpdateTime);
        }
    }
    void AddListeners()
    {
        systemModel.AddEventListener(SystemModel.UPDATE_SERVER_TIME, OnUpdateTime);
        model.AddEventListener("refresh_model", OnUpdateTime);
        userModel.myUserInfo.AddEventListener("eventUserInfoUpdate", OnUserInfoUpdate);
        // Both handlers run once right away, so the labels are correct before the first event
        // arrives.
        OnUpdateTime();
        OnUserInfoUpdate();

    }

    void OnUserInfoUpdate(Interface.Base.IEvent obj = null)
    {
        RefreshCost();
    }
    void OnUpdateTime(Interface.Base.IEvent obj = null)
    {

        // ChestType outside 0 to 2, or a call before Awake, shows "Error" instead of indexing
        // NextFree.
        if (ChestType < 0 || ChestType >= 3 || !awaked)
        {
            lNextTime.text = "Error";
            return;
        }
        // Time left until the next free draw. Zero or less means one is available now.
        int pass = model.NextFree[ChestType] - systemModel.serverTime;

        lNextTime.gameObject.SetActive(true);

        // Type 1 with no draws left today hides the countdown and shows the paid cost, even if the
        // timer has run out.
        if (ChestType == 1 && model.todayLeftTime <= 0)
        {
            lNextTime.gameObject.SetActive(false);
            sprCost.gameObject.SetActive(true);
            lFree.gameObject.SetActive(false);
            return;
        }
        if (pass <= 0)
        {
            lNextTime.text = "免费抽取";
            if (ChestType == 1)
            {
                // Type 1 also shows the remaining daily free draws, out of 5.
                lNextTime.text += " 免费次数:" + model.todayLeftTime + "/" + 5;
            }
            sprCost.gameObject.SetActive(false);
            lFree.gameObject.SetActive(true);
            lFree.text = "免费抽取";
        }
        else
        {
            TimeSpan timeSpan = TimeUtils.GetTimeSpan(pass);
            // Hours use TotalHours cast to int, so spans over a day keep counting hours. For
            // example, 26 hours 5 minutes 9 seconds shows as 26:05:09.
            string timeStr = ((int)(timeSpan.TotalHours)).ToString("00") + ":" + timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00");
            lNextTime.text = "[ff0000]" + timeStr + "[-]后免费";
            sprCost.gameObject.SetActive(true);
            lFree.gameObject.SetActive(false);
        }
    }

    void OnClickChest(GameObject go)
    {
        model.DispatchEvent(new CustomEvent("sure_panel", ChestType));
    }
}
