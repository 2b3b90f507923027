/*
 * Login panel for locally stored accounts. It shows the last entry of model.idsServerInfoList,
 * lets the player pick or delete other accounts from a drop-down list, and opens LoginTestPanel to
 * type a new one. Logging in writes the chosen account into the model and hides this panel; once
 * BaseShow sees it hidden, the enter panel opens. When EVENT_ADD_ACCOUNT fires after the test
 * panel stores a new name, that entry is selected and login continues at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Interface.Base;

public class LoginLoginPanel : PopContainer
{
    private LoginModel model;

    private UIButton btnRegister;
    private UIButton btnLogin;

    private GameObject accounts;
    private UILabel labAccounts;
    private GameObject moreAccounts;
    private UIContainer accountsItemTem;
    private UIContainer accountsItem2Tem;
    private UIGrid uiGrid;

    private ServerInfo currServerInfo;
    private LoginTestPanel testPanel;
    private UIButton btnMore;

    private bool isOpenEnterPanel;

	private void Awake()
	{
        btnRegister = this.Find<UIButton>("btnRegister");
        btnLogin = this.Find<UIButton>("btnLogin");
        accounts = Find("accounts");
        btnMore = this.Find<UIButton>("btnMore");
        labAccounts = this.Find<UILabel>("labAccounts");
        moreAccounts = Find("moreAccounts");
        accountsItemTem = this.Find<UIContainer>("accountsItem");
        accountsItem2Tem = this.Find<UIContainer>("accountsItem2");
        uiGrid = this.Find<UIGrid>("Scroll View/Grid");
        testPanel = this.Find<LoginTestPanel>("testPanel");

        UIEventListener.Get(accounts).onClick = OnAccounts;
        UIEventListener.Get(btnMore.gameObject).onClick = OnAccounts;
        UIEventListener.Get(btnLogin.gameObject).onClick = OnLogin;
        UIEventListener.Get(btnRegister.gameObject).onClick = OnRegister;

	}

    
    protected override void ToShow()
    {
        isShowTweenDown = true;
        base.ToShow();
        if (isShowing)
        {
            ShowInitAccountsName();
        }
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
    /// <summary>
    /// With no account selected, login falls back to opening the test panel.
    /// </summary>
    private void OnLogin(GameObject go = null)
    {
        if (currServerInfo != null)
        {
            model.serverInfo.account_name = currServerInfo.account_name;
            model.currServerId = currServerInfo.server_id;
            model.currZone = currServerInfo.zone;
            model.OpenLoginPanel(false);
            isOpenEnterPanel = true;
        }
        else
        {
            OnRegister();
        }
    }
    private void OnRegister(GameObject go = null)
    {
        testPanel.gameObject.SetActive(true);
    }

    //更多帐号
    private void OnAccounts(GameObject go)
    {
        // An empty account list opens the test panel instead of the drop-down; otherwise the click
        // toggles the drop-down.
        if(model.idsServerInfoList.Count <= 0)
        {
            OnRegister();
            return;
        }
        ShowMoreAccounts(!moreAccounts.activeInHierarchy);

    }
    //显示更多帐号
    private void ShowMoreAccounts(bool isShow)
    {
        moreAccounts.SetActive(isShow);
        if (isShow)
        {
            //显示cell
            GameUITools.ClearChild(uiGrid.gameObject);
            // The list is walked backwards so the last entry becomes the top cell. Each cell keeps
            // its ServerInfo in date for the click and delete handlers. Example: accounts a, b, c
            // are shown as c, b, a, then the extra cell.
            for (int i = model.idsServerInfoList.Count - 1; i >= 0; i--)
            {
                ServerInfo serverInfo = model.idsServerInfoList[i];
                UIContainer cell = GameUITools.AddNewChild<UIContainer>(uiGrid.gameObject, accountsItemTem.gameObject);
                cell.date = serverInfo;
                UILabel accountsId = cell.Find<UILabel>("Label");
                accountsId.text = serverInfo.account_name;
                UIButton btnDel = cell.Find<UIButton>("btnDel");
                UIEventListener.Get(btnDel.gameObject).onClick = OnDelAccounts;
                UIEventListener.Get(cell.gameObject).onClick = OnSelectAccounts;

            }

            // The extra cell after the accounts leads to typing another account.
            UIContainer cell2 = GameUITools.AddNewChild<UIContainer>(uiGrid.gameObject, accountsItem2Tem.gameObject);
            UIEventListener.Get(cell2.gameObject).onClick = OnSelectOtherAccounts;

            uiGrid.Reposition();
        }
    }
    //显示更多帐号下的其他
    private void OnSelectOtherAccounts(GameObject go)
    {
        ShowMoreAccounts(false);
        testPanel.gameObject.SetActive(true);
    }
    //选择更多帐号
    private void OnSelectAccounts(GameObject go)
    {
        UIContainer cell = go.GetComponent<UIContainer>();
        currServerInfo = cell.date as ServerInfo;
        SetAccountsName();
        ShowMoreAccounts(false);
        
    }

    private void SetAccountsName()
    {
        if (currServerInfo != null)
        {
            labAccounts.text = currServerInfo.account_name;
        }
        else
        {
            labAccounts.text = "点击输入帐号";
        }
    }

    //删除帐号
    private void OnDelAccounts(GameObject go)
    {
        // The delete button sits inside a cell, so the cell is found by walking up the parents.
        // After removal the list is rebuilt. If the deleted entry was the selected one (same
        // reference), the selection moves to the last remaining entry or to the prompt text.
        UIContainer cell = NGUITools.FindInParents<UIContainer>(go);
        ServerInfo serverInfo = cell.date as ServerInfo;
        model.DelIdsServerInfo(serverInfo);
        ShowMoreAccounts(true);
        if (serverInfo == currServerInfo)
        {
            ShowInitAccountsName();
        }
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
	/// <summary>
	/// The panel subscribes here so it reacts to accounts added later; the label is set right after
	/// injection.
	/// </summary>
	public override void InjectModel(IModel modelI)
	{
        model = modelI as LoginModel;
        model.AddEventListener(LoginModel.EVENT_ADD_ACCOUNT, OnAddAccount);
        ShowInitAccountsName();
	}

    //注册成功
    private void OnAddAccount(IEvent obj)
    {
        ShowInitAccountsName();
        OnLogin();
    }

    private void ShowInitAccountsName()
    {
        if (model == null)
        {
            return;
        }
        List<ServerInfo> serverInfoList = model.idsServerInfoList;
        if (serverInfoList.Count > 0)
        {
            // The selection defaults to the last stored entry, or to none when the list is empty,
            // and the label is then refreshed.
            currServerInfo = serverInfoList[serverInfoList.Count - 1];
        }
        else
        {
            currServerInfo = null;
        }
        SetAccountsName();
    }

    /// <summary>
    /// Clears the generated account cells before base cleanup.
    /// </summary>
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
