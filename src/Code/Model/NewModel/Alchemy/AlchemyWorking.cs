/*
 * Countdown panel for a running alchemy job. It works out the remaining seconds as AwardTime minus
 * the server time each time the server time updates or the award time is reset, and shows them as
 * mm:ss. Once the time runs out it asks the model for the current state. A server time request
 * goes out on injection and on every show, so the label refreshes when the panel opens.
 */
using Interface.Base;
using System.Collections.Generic;
using UnityEngine;

public class AlchemyWorking : PopContainer
{
    UILabel l_working;
    private AlchemyModel model;
    private SystemModel systemModel;
    private UIButton btnClose;

    void Awake()
    {
        InitUIs();
    }

    private void InitUIs()
    {
        l_working = Find("l_working").GetComponent<UILabel>();

        btnClose = Find("btn_close2").GetComponent<UIButton>();
        EventDelegate.Add(btnClose.onClick, OnClickClose);
    }

    private void OnClickClose()
    {
        model.DispatchEvent(new CustomEvent("eventOpenView", false));
    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.alchemy; }
    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as AlchemyModel;
        model.AddEventListener(AlchemyModel.RESET_AWARD_TIME, ResetAwardTime);
    }

    public override int[] OtherModelId { get { return new int[] { (int)EnumModel.Id.system }; } }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        systemModel = modelsI[0] as SystemModel;

        systemModel.AddEventListener(SystemModel.UPDATE_SERVER_TIME, ResetAwardTime);
        systemModel.RequestServerTime();
    }

    private void ResetAwardTime(IEvent obj)
    {
        // The countdown is only meaningful in state 1, so other states leave the label alone.
        if (model.State != 1)
            return;
        // For example, 185 seconds left gives minute 3 and second 5, shown as "03:05".
        long secondTs = model.AwardTime - systemModel.serverTime;
        if (secondTs > 0)
        {
            long minute = secondTs / 60;
            long second = secondTs % 60;
            l_working.text = "工作时间..." + minute.ToString("00") + ":" + second.ToString("00");
        }
        else
        {
            // Zero or negative remaining time asks the server for the state again instead of
            // showing a countdown.
            model.RequestState();
        }
    }

    public override void Dispose()
    {
        systemModel.RemoveEventListener(SystemModel.UPDATE_SERVER_TIME, ResetAwardTime);
        model.RemoveEventListener(AlchemyModel.RESET_AWARD_TIME, ResetAwardTime);
        base.Dispose();
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        base.ToShow();

        if (systemModel != null && isShowing)
        {
            // Guarded because ToShow can run before InjectOtherModels has set systemModel.
            systemModel.RequestServerTime();
        }
    }
}
