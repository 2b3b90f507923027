/*
 * Holds login state for the login scene: the chosen server in serverInfo, the panel to show, and a
 * list of earlier accounts kept in PlayerPrefs. Panel methods write viewInfo and raise
 * eventOpenView for the view to read. Login fills a cs_10001 request, either from the platform SDK
 * manager when one exists or from serverInfo with a locally computed MD5 sign. It then records the
 * account and passes the request to listeners through EVENT_REQUIRED_LOGIN. The account list loads
 * lazily on first access and is rewritten in full after every add or delete.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using pb;
using Interface.Base;

//登录信息
public class ServerInfo
{
    public int zone;
    public string zoneName;
    public string ip;
    public int port;
    public int platform_id;
    public string suid;
    public string account_name = string.Empty;  //登录账号
    public int server_id;
    public string sign;
    public int time;
    public int server_open;
    public string server_state;
    public int server_display;
    public int open_time;
    public string tips;
}

public class LoginModel : EventDispatcher, IModel
{
    public static string EVENT_REQUIRED_LOGIN = "EVENT_REQUIRED_LOGIN";
    public static string EVENT_ADD_ACCOUNT = "EVENT_ADD_ACCOUNT";
    public static string EVENT_ON_ENTER_GAME = "EVENT_ON_ENTER_GAME";
    public static string EVENT_ROLELOGIN_STATE = "eventRoleLoginState";
    public static string EVENT_LOAD_SERVER_LIST = "EVENT_LOAD_SERVER_LIST";
    
    public int Id { get { return (int)EnumModel.Id.login; } }

    //登陆
    public int currServerId = 1;
    public int currZone = 1;
    public ViewInfo viewInfo = new ViewInfo();

    public ServerInfo serverInfo = new ServerInfo();

    //登陆面板
    public void OpenBgPanel(bool isShow)
    {
        viewInfo.isShow = isShow;
        viewInfo.viewType = "bgPanel";
        DispatchEvent(new CustomEvent("eventOpenView"));
    }
    public void OpenLoginPanel(bool isShow = true)
    {
        viewInfo.isShow = isShow;
        viewInfo.viewType = "loginPanel";
        DispatchEvent(new CustomEvent("eventOpenView"));
    }

    //进入游戏入口面板
    public void OpenEnterPanel(bool isShow = true)
    {
        viewInfo.isShow = isShow;
        viewInfo.viewType = "enterPanel";
        DispatchEvent(new CustomEvent("eventOpenView"));
    }

    //进入游戏选服面板
    public void OpenServerPanel(bool isShow = true)
    {
        viewInfo.isShow = isShow;
        viewInfo.viewType = "serverPanel";
        DispatchEvent(new CustomEvent("eventOpenView"));
    }

    //进入游戏检查更新面板
    public void OpenUpdatePanel()
    {
        // Only the view type changes; viewInfo.isShow keeps whatever the previous call set.
        viewInfo.viewType = "updatePanel";
        DispatchEvent(new CustomEvent("eventOpenView"));
    }

    public void Login()
    {
        cs_10001 req = new cs_10001();
        if (PlatformSdkManager.ins != null)
        {
            // The server and platform ids go into the SDK manager and are then read back, so
            // serverInfo ends up with the SDK's values. serverId passes through text, and
            // int.Parse throws if it or the timestamp is not numeric.
            PlatformSdkManager.ins.serverId = serverInfo.server_id + string.Empty;
            PlatformSdkManager.ins.platformId = serverInfo.platform_id;
            
            serverInfo.account_name = PlatformSdkManager.ins.GetValue(PlatformSdkConst.username);
            serverInfo.platform_id = PlatformSdkManager.ins.platformId;
            serverInfo.server_id = int.Parse(PlatformSdkManager.ins.serverId);
            serverInfo.sign = PlatformSdkManager.ins.GetValue(PlatformSdkConst.signStr);
            serverInfo.suid = PlatformSdkManager.ins.GetValue(PlatformSdkConst.suid);
            serverInfo.time = int.Parse(PlatformSdkManager.ins.GetValue(PlatformSdkConst.timestamp));

            req.account_name = serverInfo.account_name;
            req.platform_id = serverInfo.platform_id;
            req.server_id = serverInfo.server_id;
            req.sign = serverInfo.sign;
            req.suid = serverInfo.suid;
            req.time = serverInfo.time;
            // If the server's open_time is still in the future, the tips text is shown and the
            // method returns before the account is saved or the request is dispatched.
            if (serverInfo.open_time > TimeUtils.ConvertDateTimeInt(System.DateTime.Now))
            {
                AlertContainer.ShowAlert(serverInfo.tips + string.Empty, null, null, false);
                return;
            }
        }
        else
        {
            req.account_name = serverInfo.account_name;
            req.platform_id = serverInfo.platform_id;
            req.server_id = serverInfo.server_id;
            // Without the SDK, the sign is the MD5 of the account name, time and a fixed string
            // joined by &, and the account name is also used as suid.
            string signSource = serverInfo.account_name + "&" + serverInfo.time + "&" + "LOGIN_SIGN_SECRET_PLACEHOLDER"; //待验证的字符串
            req.sign = MD5Data.createMd5(signSource);
            req.suid = serverInfo.account_name;
            req.time = serverInfo.time;
        }
        // The account is recorded before the request is dispatched.
        AddIdsServerInfo(serverInfo);
        DispatchEvent(new CustomEvent(EVENT_REQUIRED_LOGIN, req));
    }

    private bool mIsLogin;

    public bool isLogin
    {
        get
        {
            return mIsLogin;
        }
        set
        {
            // The event fires only on an actual change.
            if (mIsLogin != value)
            {
                mIsLogin = value;
                DispatchEvent(new CustomEvent(EVENT_ROLELOGIN_STATE));
            }
        }
    }

    //账号列表相关

    private List<ServerInfo> _idsServerInfoList;

    /// <summary>
    /// Separators for the saved account list: divide1 joins entries, and divide2 joins name and
    /// server id inside an entry. Regex.Split treats them as patterns, and their angle brackets
    /// match literally.
    /// </summary>
    private string divide1 = "<divide1>";
    private string divide2 = "<divide2>";
    public List<ServerInfo> idsServerInfoList
    {
        get 
        {
            if (_idsServerInfoList == null)
            {
                // Only account_name and server_id are restored, and every other ServerInfo field
                // keeps its default. int.Parse throws on a malformed id, and an entry without
                // divide2 throws at items[1].
                _idsServerInfoList = new List<ServerInfo>();
                if (PlayerPrefs.HasKey("PLAYER_PREFS_LOGIN_ACCOUNT_IDS"))
                {
                    string savedData = PlayerPrefs.GetString("PLAYER_PREFS_LOGIN_ACCOUNT_IDS");
                    if (savedData != null && savedData != string.Empty)
                    {
                        string[] infoData = Regex.Split(savedData, divide1);
                        foreach (string data in infoData)
                        {
                            if (data != null && data != string.Empty)
                            {
                                string[] items = Regex.Split(data, divide2);
                                ServerInfo info = new ServerInfo();
                                info.account_name = items[0];
                                info.server_id = int.Parse(items[1]);
                                _idsServerInfoList.Add(info);
                            }
                        }
                    }
                }
            }
            return _idsServerInfoList; 
        }
    }

    public void SaveIdsServerInfo()
    {
        // E.g. account a on server 1 and account b on server 2 are saved as
        // a<divide2>1<divide1>b<divide2>2; an empty list saves an empty string.
        string savedData = string.Empty;
        foreach (ServerInfo info in idsServerInfoList)
        {
            if (savedData != string.Empty)
                savedData += divide1;
            savedData += info.account_name + divide2 + info.server_id;
        }
        PlayerPrefs.SetString("PLAYER_PREFS_LOGIN_ACCOUNT_IDS", savedData);
        PlayerPrefs.Save();
    }

    public void AddIdsServerInfo(ServerInfo serverInfo)
    {
        // Only the first entry with the same account name is removed, and then the new object is
        // appended, so the latest login is last. The list keeps the passed reference, and Login
        // passes its own serverInfo, so later edits to that field change the stored entry too.
        ServerInfo sameInfo = idsServerInfoList.Find(
            delegate (ServerInfo s)
            {
                return (s.account_name == serverInfo.account_name);
            });
            
        if (sameInfo != null)
            idsServerInfoList.Remove(sameInfo);
        idsServerInfoList.Add(serverInfo);
        SaveIdsServerInfo();
    }

    public void DelIdsServerInfo(ServerInfo serverInfo)
    {
        // Removes by reference, so the argument must be an object taken from idsServerInfoList. An
        // equal-looking copy removes nothing but still triggers a save.
        idsServerInfoList.Remove(serverInfo);
        SaveIdsServerInfo();
    }

    public void OnEnterGame()
    {
        DispatchEvent(new CustomEvent(EVENT_ON_ENTER_GAME));
    }
}
