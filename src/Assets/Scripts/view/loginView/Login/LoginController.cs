/*
 * Drives the login flow by wiring LoginModel events to view loading, the socket connection and the
 * login reply. InjectModel must run before InjectManager, because InjectManager subscribes on
 * model. InjectManager also registers for reply code 10001 and starts the server list download,
 * whose callback raises EVENT_LOAD_SERVER_LIST for the panels. View requests arrive as
 * "eventOpenView" and are routed by model.viewInfo.viewType. A login request connects to
 * model.serverInfo and sends the request carried in the event. handleSocketMsg copies the returned
 * role into UserModel.
 */
using pb;
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
using Interface.Base;



/// <summary>
/// 注册，登陆，选服选角色，进入游戏
/// </summary>
public class LoginController : IDisposable, IController, ISocketHandler, IModelInjection, IManagerInjection
{
    private Manager manager;
    private LoginModel model;
    private UserModel userModel;
    private SystemModel systemModel;
    private SoundModel soundModel;
    private DemoModel demoModel;
    private LoginView loginView;

    public LoginController()
    {

    }

    #region 数据绑定
    public int ModelId
    {
        get { return (int)EnumModel.Id.login; }
    }
    public void InjectModel(IModel modelI)
    {
        this.model = modelI as LoginModel;
    }

    /// <summary>
    /// InjectOtherModels reads its list by index, so entry 0 must be user, 1 system, 2 sound and 3
    /// demo, matching this array's order.
    /// </summary>
    public int[] OtherModelId
    {
        get { return new int[] { (int)EnumModel.Id.user, (int)EnumModel.Id.system, (int)EnumModel.Id.sound, (int)EnumModel.Id.demo }; }
    }
    public void InjectOtherModels(List<IModel> modelsI)
    {
        this.userModel = modelsI[0] as UserModel;
        this.systemModel = modelsI[1] as SystemModel;
        this.soundModel = modelsI[2] as SoundModel;
        this.demoModel = modelsI[3] as DemoModel;
    }

    public void Dispose()
    {
    }
    #endregion

    public void InjectManager(IManager managerI)
    {
        manager = managerI as Manager;
        model.AddEventListener("eventOpenView", OpenView);


      
        model.AddEventListener(LoginModel.EVENT_REQUIRED_LOGIN, OnRequiredLogin);
        model.AddEventListener(LoginModel.EVENT_ON_ENTER_GAME, OnEnterGame);

       

        manager.socketManager.RegisterListener(10001, this);

        // The callback runs after Setup has finished reading, and also after a failed read, so
        // listeners get the event in both cases.
        Battle.Singleton<ServerList>.inst.Setup(delegate()
        {
            model.DispatchEvent(new CustomEvent(LoginModel.EVENT_LOAD_SERVER_LIST));
        });
    }

    #region Mvc
    /// <summary>
    /// The view prefab and its atlases load only once; later requests reuse loginView and go
    /// straight to OpenViewResult.
    /// </summary>
    private void OpenView(IEvent obj)
    {
        if (!loginView)
        {
            ViewUtils.LoadView("LoginView", "LoginViewAtlas|LoginBgViewAtlas|LoginViewIceAtlas", OpenViewResult);
        }
        else
        {
            OpenViewResult();
        }
    }

    /// <summary>
    /// obj is read only on the first call, when the loaded prefab receives the LoginView component;
    /// that first show also destroys the update screen objects.
    /// </summary>
    private void OpenViewResult(GameObject obj = null)
    {
        if (!loginView)
        {
            loginView = obj.AddComponent<LoginView>();
            loginView.Show();
            
            Battle.DestroyHelper.Destroy(GameObject.Find("UpdateView"));
            Battle.DestroyHelper.Destroy(GameObject.Find("UpdateViewDefault"));
        }
        var viewInfo = model.viewInfo;
        switch (viewInfo.viewType)
        {
            case "bgPanel":
                loginView.bgPanel.Show(viewInfo.isShow);
                break;
            case "loginPanel":
                // When a platform SDK is present the login panel is skipped: the enter panel opens
                // and OnAuthorize is queued to pick a server once authorization reports back.
                if (PlatformSdkManager.ins != null)
                {
                    PlatformSdkManager.ins.ActivityBeforeLoginLog();
                    model.OpenEnterPanel();
                    PlatformSdkManager.ins.callBackList.Add(OnAuthorize);
                    PlatformSdkManager.ins.Authorize();
                }
                else
                {
                    loginView.loginLoginPanel.Show(viewInfo.isShow);
                }
                break;
            case "enterPanel":
                loginView.loginEnterPanel.Show(viewInfo.isShow);
                break;
            case "serverPanel":
                loginView.loginServerPanel.Show(viewInfo.isShow);
                break;
            case "updatePanel":
                loginView.loginUpdatePanel.Show();
                break;
        }
    }

    private void OnAuthorize(string type)
    {
        if (type == "authorizeComplete") 
        {
            // Starts from the SDK's server id. The loop replaces id and zone with the last stored
            // entry whose account name equals the SDK username, and minZone ends up as the zone of
            // the final entry, which is used when no name matched. Example: entries with zones 1
            // and 3 and no match give currZone 3 and keep the SDK server id.
            int id = int.Parse(PlatformSdkManager.ins.serverId);
            int zone = -1;
            int minZone = -1;
            foreach (var sInfo in model.idsServerInfoList) 
            {
                minZone = sInfo.zone;
                if (sInfo.account_name == PlatformSdkManager.ins.GetValue(PlatformSdkConst.username))
                {
                    id = sInfo.server_id;
                    zone = sInfo.zone;
                }
            }
            model.currServerId = id;
            if(zone == -1)
            {
                model.currZone = minZone;
            }
            else
            {
                model.currZone = zone;
            }
            loginView.loginEnterPanel.ShowEnterServer();
        }
        if (type == "authorizeError" || type == "authorizeCancel" || type == "authorizeSsjjsyException")
        {
            AlertContainer.ShowAlert("平台登录失败：" + type);
        }
    }

    
    #endregion
    
    #region socket
    public void OnRequiredLogin(IEvent obj)
    {
        // The request is sent only after a successful connect; on failure nothing is sent.
        // eventData must be a cs_10001, or the cast throws.
        manager.socketManager.Connect(model.serverInfo.ip, model.serverInfo.port, delegate(bool isSuccess)
        {
            if (isSuccess)
            {
                cs_10001 proto = (cs_10001)obj.eventData;
                manager.socketManager.Send(10001, proto);
            }
        });
    }


	/// <summary>
	/// 开场动画
	/// </summary>
	void GoToFirstBattle(){
		demoModel.GotoDemoScene ();
	}


    void OnEnterGame(IEvent obj = null)
    {
		
        model.isLogin = true;
        Battle.Singleton<ReconnectManager>.inst.isLogin = true;
    }
    #endregion

    public void handleSocketMsg(int cmdCode, object proto)
    {
        var info = "\n" + cmdCode + "消息返回";

        switch (cmdCode)
        {
            case (int)Net.ClientCmdCode.GATE_LOGIN_CMD:
                sc_10001 t_10001 = (sc_10001)proto;
                // A result of 1 is success. Any other value indexes errMsg directly, so result 2
                // shows the third message.
                if (t_10001.result == 1)
                {
                    role roleInfo = t_10001.role_info;

                    userModel.myUserInfo.id = roleInfo.user_id;
                    userModel.myUserInfo.accountId = roleInfo.account_id;
                    userModel.myUserInfo.teamName = roleInfo.nick_name;

                    userModel.myUserInfo.serverId = roleInfo.server_id;
                    userModel.myUserInfo.headId = roleInfo.head_id;
                    userModel.myUserInfo.loginCount = roleInfo.login_count;

                    #region SDK
                    if(PlatformSdkManager.ins != null)
                    {
                        PlatformSdkManager.ins.serverId = roleInfo.server_id + "";
                        PlatformSdkManager.ins.LoginServerLog(PlatformSdkManager.ins.serverId);
                        // A login_count of 1 marks the first login: the SDK gets a role-creation
                        // log, and further down the opening movie plays and leads to the demo
                        // scene instead of OnEnterGame.
                        if (roleInfo.login_count == 1)
                        {
                            PlatformSdkManager.ins.CreateRoleLog(roleInfo.nick_name);
                        }
                        PlatformSdkManager.ins.ShowSdk(PlatformSdkManager.ins.serverId);
                    }
                    
                    #endregion

                    loginView.Show(false);

					if(roleInfo.login_count == 1){
						//第一次进游戏
						OpenMoviePanel.ShowOpenMovie(GoToFirstBattle);
					}else{
						//正常登录
                    	OnEnterGame();
					}
						                    
                }
                else
                {
                    string[] errMsg = { "系统异常导致登陆不上", "成功", "校验失败", "服务器未开启", "已经在游戏状态，发送登陆数据包", 
														"玩家数据包错误（未定义协议，WPE改网络包）", 
														"数据包长度错误", "登陆md5校验不符", "没有登陆直接创建角色", "没有登陆就进入游戏", 
														"进入游戏错误（可能是系统原因）", "用户Id和不属于该账号", "角色不存在", "重置socket出错", 
														"角色创建错误", "系统服务关闭中", "玩家被封号，禁止登陆" };
                    AlertContainer.ShowAlert(errMsg[t_10001.result]);
                }
                break;
            default:
                break;
        }
    }
}
