/*
 * Shows the currently chosen server and lets the player enter it, go back, or open the server
 * list. Other panels open only after this one has hidden: a click sets a flag and hides the panel,
 * and when BaseShow runs with isShowing false it opens the flagged panel. ShowEnterServer reads
 * LoginServerPanel.serverInfoList, which is rebuilt on each read, and runs again on
 * EVENT_LOAD_SERVER_LIST.
 */
using System.Collections.Generic;
using UnityEngine;
using Interface.Base;

public class LoginEnterPanel : PopContainer
{
    private LoginModel model;
    private SystemModel systemModel;

    private UIContainer currServer;
    private UIButton btnBack;
    private UIButton btnEnter;

    private bool isOpenLoginPanel;
    private bool isOpenServerPanel;

	private void Awake()
	{
		currServer = this.Find<UIContainer>("currServer");
        btnBack = this.Find<UIButton>("btnBack");
        btnEnter = this.Find<UIButton>("btnEnter");

        UIEventListener.Get(currServer.gameObject).onClick = OnCurrServer;
        UIEventListener.Get(btnBack.gameObject).onClick = OnBack;
        UIEventListener.Get(btnEnter.gameObject).onClick = OnEnter;
	}
    private void OnBack(GameObject go)
    {
        // With the SDK, local login data is cleared and the login panel opens at once. Otherwise
        // the login panel waits until this panel has hidden.
        if (PlatformSdkManager.ins != null)
        {
            PlatformSdkManager.ins.CleanLocalData();
            model.OpenLoginPanel();
        }
        else
        {
            model.OpenEnterPanel(false);
            isOpenLoginPanel = true;
        }
    }

    protected override void ToShow()
    {
        isShowTweenDown = true;
        base.ToShow();
        if (isShowing)
        {
            ShowEnterServer();
        }
    }
    protected override void BaseShow()
    {
        base.BaseShow();
        if (isShowing == false)
        {
            if (isOpenServerPanel)
            {
                isOpenServerPanel = false;
                model.OpenServerPanel();
            }
            if (isOpenLoginPanel)
            {
                isOpenLoginPanel = false;
                model.OpenLoginPanel();
            }
        }
    }

    public void ShowEnterServer(IEvent obj = null)
    {
        if (model == null || LoginServerPanel.serverInfoList == null || LoginServerPanel.serverInfoList.Count == 0)
        {
            return;
        }

        // If currZone matches no listed server, the first entry of the sorted list becomes current
        // and its ids are written back to the model. Example: with no SDK target, a currZone of 7
        // and listed zones 1 and 2 select zone 1.
        var sInfo = LoginServerPanel.serverInfoList.Find(s => s.zone == model.currZone)    ;
        if (sInfo == null)
        {
            sInfo = LoginServerPanel.serverInfoList[0];
            model.currServerId = sInfo.server_id;
            model.currZone = sInfo.zone;
        }


        UILabel zone = currServer.Find<UILabel>("zone");
        UILabel zoneName = currServer.Find<UILabel>("zoneName");
        // The label shows server_id, not zone, followed by a suffix.
        zone.text = sInfo.server_id + "区";
        zoneName.text = sInfo.zoneName + "";
    }

    private void OnEnter(GameObject go)
    {
        // Entering is refused when currZone matches no listed server. Otherwise the server's
        // address and ids, plus the current server time, are copied into model.serverInfo before
        // Login.
        var sInfo = LoginServerPanel.serverInfoList.Find(s => s.zone == model.currZone);
        if (sInfo == null)
        {
            GameUITools.ShowMsg("请选择服务器");
            return;
        }

        model.serverInfo.zone = sInfo.zone;
        model.serverInfo.ip = sInfo.ip;
        model.serverInfo.port = sInfo.port;
        model.serverInfo.platform_id = sInfo.platform_id;
        model.serverInfo.server_id = sInfo.server_id;
        model.serverInfo.zone = sInfo.zone;
        model.serverInfo.time = systemModel.serverTime;
        model.Login();
    }
    private void OnCurrServer(GameObject go)
    {
        model.OpenEnterPanel(false);
        isOpenServerPanel = true;
    }


    #region 数据
    public override void Start()
    {
        base.Start();
    }
    public override int ModelId
    {
        get { return (int)EnumModel.Id.login; }
    }
    public override void InjectModel(IModel modelI)
    {
        model = modelI as LoginModel;
    }

    public override int[] OtherModelId
    {
        get { return new int[] { (int)EnumModel.Id.system }; }
    }
    /// <summary>
    /// This expects InjectModel to have run first, since the listener is added on model.
    /// </summary>
    public override void InjectOtherModels(List<IModel> modelsI)
    {
        systemModel = modelsI[0] as SystemModel;
        ShowEnterServer();
        model.AddEventListener(LoginModel.EVENT_LOAD_SERVER_LIST, ShowEnterServer);
    }
    #endregion
}
