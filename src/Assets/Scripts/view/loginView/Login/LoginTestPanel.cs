/*
 * Manual login form. The player types account, platform id, address, port and server id, then
 * either logs in directly with those values or only stores the account name. Start seeds default
 * values, and two preset buttons replace the address and port. Skip stores a new account with zone
 * 0 and raises EVENT_ADD_ACCOUNT, which LoginLoginPanel answers by selecting the account and
 * continuing login.
 */
using System;
using UnityEngine;
using Interface.Base;

public class LoginTestPanel : UIContainer
{
	private LoginModel model;

    private UIInput textPlatform;
    private UIInput textIp;
    private UIInput textPort;
    private UIInput textName;
    private UIInput textServerId;

    private UIButton btnLogin;
    private UIButton btnSkip;

    private UIButton btn2;
	private UIButton btn3;
    
	private void Awake()
	{
        textPlatform = this.Find<UIInput>("platformId");
        textIp = this.Find<UIInput>("ip");
        textPort = this.Find<UIInput>("port");
        textName = this.Find<UIInput>("name");
        textServerId = this.Find<UIInput>("serverId");


        btnSkip= this.Find<UIButton>("btn0");
        btnLogin = this.Find<UIButton>("btn1");
		// The field btn2 takes the object named "btn3", and btn3 takes the object named "btn2".
		btn2 = this.Find<UIButton>("btn3");
		btn3 = this.Find<UIButton>("btn2");


        EventDelegate.Add(btnLogin.onClick, onBtnLogin);
        EventDelegate.Add(btnSkip.onClick, onBtnSkip);
        EventDelegate.Add(btn2.onClick, onBtn2);
        EventDelegate.Add(btn3.onClick, onBtn3);
		


    }
	
	
	#region 标签切换
	
	public override void Start()
	{
		base.Start();
		
        textName.value = string.Empty;
        textPlatform.value = "1";
        textIp.value = "172.16.222.28";
        textPort.value = "9001";
        textServerId.value = "1";
    }

	#endregion
	
	

    private void onBtn2()
    {
        textIp.value = "172.16.11.43";
        textPort.value = "9001";
    }

    private void onBtn3()
    {
        textIp.value = "203.0.113.10";
        textPort.value = "9001";
    }


    private void onBtnLogin()
    {
        if (!CheckUpName(textName.value))
        {
            return;
        }
        DebugUtil.Log("ip:" + textIp.value + "   name:" + textName.value);
        // Port, platform id and server id go through int.Parse, which throws on empty or
        // non-numeric input.
        model.serverInfo.ip = textIp.value;
        model.serverInfo.port = int.Parse(textPort.value);
        model.serverInfo.account_name = textName.value;
        model.serverInfo.platform_id = int.Parse(textPlatform.value);
        model.serverInfo.server_id = int.Parse(textServerId.value);
        model.Login();

    }
    private void onBtnSkip()
    {
        if (!CheckUpName(textName.value))
        {
            return;
        }
        // The form hides before the event fires, so the login panel takes over.
        gameObject.SetActive(false);
        ServerInfo info = new ServerInfo();
        info.account_name = textName.value;
        info.zone = 0;
        model.AddIdsServerInfo(info);
        model.DispatchEvent(new CustomEvent(LoginModel.EVENT_ADD_ACCOUNT));
    }

    private bool CheckUpName(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            GameUITools.ShowMsg("请手动输入帐号");
            return false;
        }

        // A name containing any single character of specStr is rejected, for example "a#b" or
        // "x*y". The scan reads textName.value rather than the text argument.
        string specStr = "~！#￥%……&*()（）。？，：；“”\"\"、\\/][{}";
        string inputStr = textName.value;
        for (int i = 0; i < specStr.Length; i++)
        {
            if (inputStr.Contains(specStr[i].ToString()))
            {
                GameUITools.ShowMsg("用户名不能包含 "+specStr+" 等字符");
                return false;
            }
        }
            return true;
    }


	#region 数据
    public override int ModelId
    {
        get { return (int)EnumModel.Id.login; }
    }
	public override void InjectModel(IModel modelI)
	{
		model = modelI as LoginModel;
		
	}

	#endregion
}
