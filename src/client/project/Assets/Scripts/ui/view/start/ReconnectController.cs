/*
 * Checks the socket connection about once a second through the tick manager and drives
 * reconnection. Until the first successful connection it only waits. After that, a drop asks the
 * reconnect model to reconnect and resets the attempt counter. Each later check while still down
 * calls loginModel.Login, up to RECONNECT_TIMES attempts, and then shows the fail panel. A
 * regained connection closes the UI through the model. Model events let other code open the view,
 * request a reconnect or report that the connection is back. ReconnectManager.isClose suspends
 * every check.
 */
using Interface.Base;
using pb;
using System.Collections.Generic;
using UnityEngine;
using Utils;
using Battle;

public class ReconnectController : IController, ISocketHandler, IModelInjection, IManagerInjection, ITick
{

    private const int RECONNECT_TIMES = 10;
    /// <summary>
    /// Measured in seconds of accumulated tick deltaTime; see CheckInterval.
    /// </summary>
    private const float CHECK_INTERVAL = 1;//检测网络连接
    private const float RECONNECT_INTERVAL = 2;//重连间隔

    private ReconnectModel reconnectModel;
    private LoginModel loginModel;
    private Manager manager;
    private ViewInfo viewInfo;
    private ReconnectView reconnectView;
    private bool socketConnected;//当前socket连接状态
    private int reconnectIndex;//重连次数
    private bool reconnecting = true;//重连状态中
    private float lastCheckTime;//上一次检测时间
    private float lastReconnectTime;//上一次重连时间
    private bool loginSuccess;//登录成功

    #region ModelInjection

    public int ModelId
    {
        get { return (int)EnumModel.Id.reconnect; }
    }

    public void InjectModel(IModel modelI)
    {
        reconnectModel = modelI as ReconnectModel;

        reconnectModel.AddEventListener("EVENT_OPEN_RECONNECT_VIEW", OpenView);
        reconnectModel.AddEventListener("EVENT_RECONNECT", OnRequireReconnect);
        reconnectModel.AddEventListener("EVENT_CONNECTED", OnConnected);
    }

    void OnConnected(IEvent obj)
    {
        CloseView();
    }

    /// <summary>
    /// Hides the loading overlay and both panels, but the view object stays loaded.
    /// </summary>
    void CloseView()
    {
        LoadingView.ShowLoadingOpenViewPanel(false, "加载中");
        if (reconnectView)
            reconnectView.CloseAll();
    }

    public int[] OtherModelId
    {
        get { return new int[] { (int)EnumModel.Id.login }; }
    }

    public void InjectOtherModels(List<IModel> modelsI)
    {
        loginModel = modelsI[0] as LoginModel;
    }

    /// <summary>
    /// A manual request resets the counter and makes one immediate attempt. This attempt does not
    /// count toward RECONNECT_TIMES.
    /// </summary>
    void OnRequireReconnect(IEvent obj)
    {
        if (isConnected)
        {
            CloseView();
            return;
        }
        socketConnected = false;
        reconnecting = true;
        reconnectIndex = 0;
        
        LoadingView.ShowLoadingOpenViewPanel(true, "连接中...");
        Reconnect();
    }

    #endregion

    #region ManagerInjection

    /// <summary>
    /// Registering with the tick manager is what makes Update run.
    /// </summary>
    public void InjectManager(IManager managerI)
    {
        manager = managerI as Manager;
        AddInstanceListeners();
    }

    void AddInstanceListeners()
    {
        manager.tickManager.AddTick(this);
    }

    void RemoveInstanceListeners()
    {
        manager.tickManager.RemoveTick(this);
    }

    #endregion

    #region IDisposable implementation

    public void Dispose()
    {

    }

    #endregion

    #region ISocketHandler implementation

    public void handleSocketMsg(int cmdCode, object proto)
    {
        switch (cmdCode)
        {
           
        }
    }

    #endregion

    #region 重连逻辑

    public void Update(int count, float deltaTime)
    {
        if (Singleton<ReconnectManager>.inst.isClose) return;
        if (!CheckInterval(deltaTime)) return;

        bool connected = isConnected;

        // Before the first connection, a disconnected state is ignored, so no attempts are made
        // before the initial login succeeds.
        if (!loginSuccess)
        {
            if (connected)
            {
                loginSuccess = connected;
                socketConnected = connected;
            }
            return;
        }

        // When a connection drops, the model is told to reconnect now, and attempts start on the
        // following checks.
        if (socketConnected && !connected)//连接断开
        {
            lastReconnectTime = 0;
            socketConnected = connected;
            OnDisconnect();

            reconnecting = true;
            reconnectIndex = 0;
            return;
        }

        // When the connection comes back, the UI closes through the model and further attempts
        // stop.
        if (!socketConnected && connected)//连接成功
        {
            socketConnected = connected;
            reconnecting = false;
            OnConnected();
            return;
        }

        socketConnected = connected;
        if (!socketConnected)
        {
            if (reconnecting)
            {
                // CheckReconnectTime always allows an attempt, so there is one attempt per check.
                // After ten attempts the fail panel opens and attempts stop until
                // OnRequireReconnect or a new drop resets the counter.
                if (reconnectIndex < RECONNECT_TIMES)
                {
                    if (CheckReconnectTime())
                    {
                        reconnectIndex++;
                        Reconnect();
                    }
                }
                else
                {
                    OnConnectFail();
                    reconnecting = false;
                }
            }
        }
        else
            reconnecting = false;
    }

    private bool CheckReconnectTime()
    {
        return true;
    }

    /// <summary>
    /// Adds deltaTime until the total exceeds the interval, and the call that returns true adds
    /// nothing. Example with 0.25 s ticks: totals reach 0.25, 0.5, 0.75, 1.0 and 1.25, so the sixth
    /// call returns true and the total resets to 0.
    /// </summary>
    private bool CheckInterval(float deltaTime)
    {
        if (lastCheckTime > CHECK_INTERVAL)
        {
            lastCheckTime = 0;
            
            return true;
        }
        lastCheckTime += deltaTime;
        return false;
    }


    private bool isConnected
    {
        get { return manager.socketManager.Connected(); }
    }

    private void OnDisconnect()//断开连接时调用，显示等待界面
    {
        reconnectModel.Reconnect();
    }

    private void OnConnected()//连接成功时，关闭界面
    {
        reconnectModel.OnConnected();
    }

    private void OnConnectFail()//连接失败时调用，显示连接失败界面
    {
        LoadingView.ShowLoadingOpenViewPanel(false, "加载中");
        reconnectModel.OpenReconnectFailPanel();
    }

    /// <summary>
    /// Clears ReconnectManager.isLogin before each login attempt.
    /// </summary>
    public void Reconnect()//重连
    {
        Singleton<ReconnectManager>.inst.isLogin = false;
        loginModel.Login();
    }

    #endregion

    #region Ui
    /// <summary>
    /// ReconnectView loads with an empty atlas name.
    /// </summary>
    private void OpenView(IEvent obj)
    {
        viewInfo = (ViewInfo)obj.eventData;
        if (!reconnectView)
            ViewUtils.LoadView("ReconnectView", string.Empty, OpenViewResult);
        else OpenViewResult();
    }

    void OpenViewResult(GameObject obj = null)
    {
        if (!reconnectView)
        {
            reconnectView = obj.AddComponent<ReconnectView>();
            reconnectView.Show(true);
        }

        // If the connection came back while the view was loading, the view closes at once instead
        // of showing a panel.
        if (isConnected)
        {
            CloseView();
            return;
        }
        if (viewInfo.viewType == "reconnectWaitPanel")
        {
            reconnectView.reconnectWaitPanel.Show(true);
            reconnectView.reconnectFailPanel.Show(false);
        }
        else if (viewInfo.viewType == "reconnectFailPanel")
        {
            reconnectView.reconnectFailPanel.Show(true);
            reconnectView.reconnectWaitPanel.Show(false);
        }
    }

    #endregion
}
