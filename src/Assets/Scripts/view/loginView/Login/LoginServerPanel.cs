/*
 * Lists the selectable game servers and records the chosen one in the model. serverInfoList turns
 * each raw ServerList line into a ServerInfo, keeps the visible ones and sorts them. It is static,
 * so LoginEnterPanel reads the same data. OnUpdateShow draws one cell per entry and runs again on
 * EVENT_LOAD_SERVER_LIST. A valid pick hides this panel and reopens the enter panel once BaseShow
 * sees it hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Interface.Base;

public class LoginServerPanel : PopContainer
{
    private LoginModel model;

    private UIContainer serverItemTem;
    private UIGrid uiGrid;

    private static List<ServerInfo> _serverInfoList;
    public static List<ServerInfo> serverInfoList
    {
        get
        {
            // A new list is built on every read, so repeated reads parse the lines again and
            // return separate lists.
            _serverInfoList = new List<ServerInfo>();
            List<string> list = Battle.Singleton<ServerList>.inst.GetServerList();
            foreach (string str in list)
            {
                ServerInfo info = new ServerInfo();
                // Each line needs at least 11 '|'-separated fields, in this order: zone, zoneName,
                // ip, port, platform_id, server_id, server_state, server_open, server_display,
                // open_time, tips. A shorter line, or a number field that is not numeric, throws
                // here.
                string[] arrStr=str.Split('|');
                info.zone=int.Parse(arrStr[0]);
                info.zoneName=arrStr[1];
                info.ip=arrStr[2];
                info.port=int.Parse(arrStr[3]);
                info.platform_id=int.Parse(arrStr[4]);
                info.server_id=int.Parse(arrStr[5]);
                info.server_state=arrStr[6];
                info.server_open=int.Parse(arrStr[7]);
                info.server_display = int.Parse(arrStr[8]);
                info.open_time = int.Parse(arrStr[9]);
                info.tips = arrStr[10];
                //需要显示的通过配置显示，其他通过时间显示
                if (info.server_display == 1)
                {
                    _serverInfoList.Add(info);
                } 
                else
                {
                    // When server_display is not 1, the entry appears only once open_time is no
                    // later than the current time as converted by TimeUtils.ConvertDateTimeInt.
                    if (info.open_time <= TimeUtils.ConvertDateTimeInt(System.DateTime.Now))
                    {
                        _serverInfoList.Add(info);
                    }
                }
            }

            //把前后台后台配置过来的数据进行排序
            _serverInfoList.Sort(OnSortServerList);

            return _serverInfoList;
        }
    }

    /// <summary>
    /// With the SDK, the server whose id equals targetServerId sorts ahead of all others, and the
    /// rest follow by ascending zone. Example: target "5" and zones 3, 1, 2, where zone 2 has
    /// server_id 5, give the order 2, 1, 3.
    /// </summary>
    private static int OnSortServerList(ServerInfo x,ServerInfo y)
    {
        if (PlatformSdkManager.ins != null)
        {
            string targetServerId = PlatformSdkManager.ins.GetValue(PlatformSdkConst.targetServerId);
            if (y.server_id + "" == targetServerId && x.server_id+"" != targetServerId)
            {
                return 1;
            }
            if (x.server_id + "" == targetServerId && y.server_id + "" != targetServerId)
            {
                return -1;
            }
        }
        
        if (y.zone < x.zone)
            return 1;
        if (y.zone > x.zone)
            return -1;
        return 0;
    }

	private void Awake()
	{
        serverItemTem = this.Find<UIContainer>("serverItem");
        uiGrid = this.Find<UIGrid>("Scroll View/Grid");
	}
	private void OnBack(GameObject go)
	{
        model.OpenEnterPanel(false);
        model.OpenLoginPanel();
	}
    private bool isOpenEnterPanel;
	protected override void ToShow()
	{
        isShowTweenDown = true;
		base.ToShow();
	}

    protected override void BaseShow()
    {
        base.BaseShow();
        if (isShowing == false)
        {
            if (isOpenEnterPanel)
            {
                isOpenEnterPanel = false;
                model.OpenEnterPanel();
            }
        }
    }


    private void OnUpdateShow(IEvent obj = null)
    {
        if (model == null)
        {
            return;
        }

        GameUITools.ClearChild(uiGrid.gameObject);
        foreach (ServerInfo info in serverInfoList)
        {
            UIContainer serverItem = GameUITools.AddNewChild<UIContainer>(uiGrid.gameObject, serverItemTem.gameObject);
            serverItem.date = info;
            UILabel zone = serverItem.Find<UILabel>("zone");
            UILabel zoneName = serverItem.Find<UILabel>("zoneName");
            UILabel labelZoneState = serverItem.Find<UILabel>("Label");
            zone.text = info.server_id + "区";
            zoneName.text = info.zoneName + "";
            labelZoneState.text = info.server_state;

            // Pre-checks the toggle of the current zone so the present choice is shown.
            if (info.zone == model.currZone)
            {
                UIToggle toggle = serverItem.GetComponent<UIToggle>();
                toggle.value = true;
            }
            UIEventListener.Get(serverItem.gameObject).onClick = OnServerItem;
        }
        uiGrid.Reposition();
    }

	#region 选择
	private void OnServerItem(GameObject go)
	{
        UIContainer cell = go.GetComponent<UIContainer>();
        ServerInfo selfInfo = cell.date as ServerInfo;
        // A stopped server, or one not yet open, is rejected with a message and the current choice
        // stays unchanged.
        if (selfInfo.server_open == (int)GameServerStatus.Stop)
        {
            GameUITools.ShowMsg("服务器" + selfInfo.server_state + "状态，无法进入");
            return;
        }
        //添加其他开发服的限制
        if (selfInfo.open_time > TimeUtils.ConvertDateTimeInt(DateTime.Now))
        {
            AlertContainer.ShowAlert(selfInfo.tips + "");
            return;
        }
        model.currServerId = selfInfo.server_id;
        model.currZone = selfInfo.zone;
        
		model.OpenServerPanel(false);
        isOpenEnterPanel = true;
	}
    
	#endregion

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
        model.AddEventListener(LoginModel.EVENT_LOAD_SERVER_LIST, OnUpdateShow);
        OnUpdateShow();
	}

    public override void Dispose()
    {
        if (uiGrid != null)
        {
            GameUITools.ClearChild(uiGrid.gameObject);
        }

        base.Dispose();
    }
	#endregion
}
