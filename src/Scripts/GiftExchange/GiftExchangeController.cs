/*
 * Connects the gift exchange model to the UI and the socket. Model events either open the view or
 * send an exchange request with command 15501. The server's 15501 reply shows either the award or
 * a message chosen by its return code. InjectModel has to run before InjectManager, because
 * InjectManager registers listeners on the model.
 */
using Battle;
using Interface.Base;
using System.Collections.Generic;
using UnityEngine;
using Utils;
using pb;

public class GiftExchangeController : IController, ISocketHandler
{
    private GiftExchangeModel model;
    private Manager manager;
    private GiftExchangeView giftExchangeView;
	public GiftExchangeController ()
	{
	}

	public int ModelId {
		get
		{
			return (int)EnumModel.Id.giftExchange;
		}
	}

	public void InjectModel(IModel modelI)
	{
		this.model = (GiftExchangeModel)modelI;
	}

	public int[] OtherModelId
	{
		get{return new int[]{};}
	}

	public void InjectOtherModels(List<IModel> modelsI)
	{
	}

	public void Dispose(){}

	private void OpenView( IEvent obj)
	{
		// Unity's object-to-bool comparison treats a missing or destroyed view as false, so the
		// view is loaded once and then reused.
		if (giftExchangeView == false)
		{
			ViewUtils.LoadView(typeof(GiftExchangeView).Name, string.Empty, OpenViewResult);
		}
		else
		{
			OpenViewResult(null);
		}

	}

	private void OpenViewResult(GameObject obj = null)
	{
		if (giftExchangeView == false)
		{
			this.giftExchangeView = obj.AddComponent<GiftExchangeView>();
            giftExchangeView.Show(true);
		}
		var viewInfo = model.viewInfo;
		// Only the viewType mainPanel shows a panel; any other value shows none.
		switch (viewInfo.viewType)
		{
            case "mainPanel":
                this.giftExchangeView.giftExchangeMainPanel.Show();
                break;
		}
	}

	public void InjectManager(IManager managerI)
	{
        this.manager = (Manager)managerI;
		model.AddEventListener("eventOpenView", OpenView);
        model.AddEventListener(GiftExchangeModel.REQUIRED_EXCHANGE, OnRequiredExchange);
        manager.socketManager.RegisterListener(15501, this);
	}

    private void OnRequiredExchange(IEvent obj)
    {
        cs_15501 cs = (cs_15501)obj.eventData;
        manager.socketManager.Send(15501, cs);
    }

    public void handleSocketMsg(int cmdCode, object proto)
    {
        switch (cmdCode)
        {
            case 15501:
                sc_15501 sc = (sc_15501)proto;
                if (sc.@return == 1)
                {
                    AwardPanel.ShowAward("兑换奖励", sc.award);
                }
                else
                {
                    // The return code indexes this table directly, so a return of 3 shows the
                    // fourth entry.
                    string[] errList = {string.Empty, "兑换成功", "序列号过期", "序列号已经被使用", "不存在序列号", "序列号不能在该服务器使用", "该活动使用达到上限" };
                    GameUITools.ShowMsg(errList[sc.@return]);
                }
                break;
        }
    }
}
