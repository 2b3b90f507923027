/*
 * Controls rune socketing and compounding. Events raised on the rune model (open view, query
 * lists, socket, compound, unsocket) become protobuf requests sent through the socket manager. The
 * five matching replies come back through handleSocketMsg. InjectManager reads the model, so
 * InjectModel must run first. InjectOtherModels caches the bag, user and hero models and listens
 * for user-info updates. Each reply rebuilds the model's count or socket dictionaries, recomputes
 * the red-point flag and refreshes the open panel. A successful operation re-queries both lists,
 * and the socket-list reply also passes the socketed runes to the hero model.
 */
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;
using pb;

public class RuneController : Interface.Base.IController, ISocketHandler, IModelInjection, IManagerInjection
{
    private ViewInfo viewInfo;
    private RuneModel model;
    private BagModel bagModel;
    private RuneView runeView;
    private UserModel userModel;
    private MyUserInfo myUserInfo;
    private HeroModel heroModel;
    private Manager manager;

    #region ModelInjection

    public int ModelId
    {
        get { return (int)EnumModel.Id.rune; }
    }

    /// <summary>
    /// Each EVENT_SEND_* event and its EVENT_ON_CLICK_* counterpart reach the same Send method.
    /// EVENT_ON_CLICK_TO_SOCK carries a RuneItemInfo, while the other send and click events carry a
    /// boxed int.
    /// </summary>
    public void InjectModel(IModel modelI)
    {
        model = modelI as RuneModel;

        model.AddEventListener("EVENT_OPEN_RUNE_VIEW", OpenView);

        model.AddEventListener("EVENT_QUERY_RUNE_LIST", OnQueryRuneList);
        model.AddEventListener("EVENT_QUERY_RUNE_SOCK_LIST", OnQueryRuneSockList);

        model.AddEventListener("EVENT_SEND_SOCKET_RUNE", OnSendSockRune);
        model.AddEventListener("EVENT_SEND_COMPOUND_RUNE", OnSendCompoundRune);
        model.AddEventListener("EVENT_SEND_UNSOCK_RUNE", OnSendUnSockRune);

        model.AddEventListener("EVENT_ON_CLICK_TO_SOCK", OnClickToSock);
        model.AddEventListener("EVENT_ON_CLICK_COMPOUND", OnClickCompound);
        model.AddEventListener("EVENT_ON_CLICK_UN_SOCK", OnClickUnSock);
        model.AddEventListener("EVENT_ON_CLICK_UN_SOCK_ASK", OnClickUnSockAsk);

        model.AddEventListener("EVENT_ON_QUERY_RUNE_STATE", OnQueryRuneState);
        
    }
    private void OnQueryRuneState(IEvent obj)
    {
        QueryRuneState();
    }
    /// <summary>
    /// eventData must be an int[3] of {templateId, combCost, type}; only type 1 passes true to the
    /// panel's Open. RuneCompoundCanvas always sends 0 as the type. Nothing happens while the view
    /// is closed.
    /// </summary>
    private void OnClickUnSockAsk(IEvent obj)
    {
        int[] info = (int[])obj.eventData;
        int templateId = info[0];
        int combCost = info[1];
        int type = info[2];

        RuneTemplate template = model.GetRuneTemplate(templateId);

        if (runeView != null)
        {
            runeView.runeUnSockPanel.Open(template, combCost, (type == 1));
        }
    }
    private void OnClickUnSock(IEvent obj)
    {
        int slot = (int)obj.eventData;
        SendUnSockRune(slot);
    }

    private void OnClickCompound(IEvent obj)
    {
        int runeId = (int)obj.eventData;
        SendCompoundRune(runeId);
    }

    private void OnClickToSock(IEvent obj)
    {
        RuneItemInfo info = (RuneItemInfo)obj.eventData;
        SendSockRune(info.runeId);
    }

    private void OnSendUnSockRune(IEvent obj)
    {
        int slot = (int)obj.eventData;
        SendUnSockRune(slot);
    }

    private void OnSendCompoundRune(IEvent obj)
    {
        int runeId = (int)obj.eventData;
        SendCompoundRune(runeId);
    }

    private void OnSendSockRune(IEvent obj)
    {
        int runeId = (int)obj.eventData;
        SendSockRune(runeId);
    }

    private void OnQueryRuneSockList(IEvent obj)
    {
        QueryRuneSockList();
    }

    private void OnQueryRuneList(IEvent obj)
    {
        QueryRuneList();
    }

    public int[] OtherModelId
    {
        get { return new int[] { (int)EnumModel.Id.bag, (int)EnumModel.Id.user, (int)EnumModel.Id.hero }; }
    }

    /// <summary>
    /// The list order matches OtherModelId: bag, user, hero.
    /// </summary>
    public void InjectOtherModels(List<IModel> modelsI)
    {
        bagModel = modelsI[0] as BagModel;
        userModel = modelsI[1] as UserModel;
        heroModel = modelsI[2] as HeroModel;

        myUserInfo = userModel.myUserInfo;
        myUserInfo.AddEventListener("eventUserInfoUpdate", OnTeamLevelUpdate);
    }

    /// <summary>
    /// Only update code 4 (level) matters here. The panel is refreshed only while the view is
    /// showing.
    /// </summary>
    private void OnTeamLevelUpdate(IEvent obj)
    {
        int arg = (int)obj.eventData;
        if (arg != 4)//level
            return;

        if ((runeView != null) && (runeView.runePanel != null) && runeView.isShowing)
        {
            runeView.runePanel.UpdateData();
        }
    }

    /// <summary>
    /// Runes unlock at team level 30. Below that a message is shown and the caller stops.
    /// </summary>
    private bool CheckTeamLevel()
    {
        if (myUserInfo.teamLevel < 30)
        {
            GameUITools.ShowMsg("战队" + 30 + "级开启");
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Sends two independent requests; their replies arrive separately through handleSocketMsg.
    /// </summary>
    private void QueryRuneState()
    {
        QueryRuneList();
        QueryRuneSockList();
    }

    /// <summary>
    /// Data is requested before the view loads, so replies can arrive while runeView is still null;
    /// CheckAndUpdateView allows for that. viewInfo is stored for OpenViewResult to read.
    /// </summary>
    private void OpenView(IEvent obj)
    {
        if (!CheckTeamLevel())
        {
            return;
        }
        QueryRuneState();

        viewInfo = (ViewInfo)obj.eventData;
        // The Unity bool conversion treats a null or destroyed view as absent, which triggers a
        // fresh load.
        if (!runeView)
            ViewUtils.LoadView("RuneView", "RuneViewAtlas", OpenViewResult);
        else
            OpenViewResult();
    }

    /// <summary>
    /// obj is supplied only by the load callback, when the component is first added. On later opens
    /// it is null and the existing view is reused. Only the "runePanel" view type opens the panel.
    /// </summary>
    void OpenViewResult(GameObject obj = null)
    {
        if (!runeView)
        {
            runeView = obj.AddComponent<RuneView>();
            runeView.AddEventListener("eventClose", OnViewClose);
            runeView.Show(true);
        }

        if (viewInfo.viewType == "runePanel")
        {
            runeView.runePanel.Open();
        }
    }

    /// <summary>
    /// Dropping the reference and destroying the view's resources makes the next OpenView load the
    /// view again.
    /// </summary>
    private void OnViewClose(IEvent e)
    {
        runeView.runeUnSockPanel.Show(false);
        runeView.RemoveEventListener("eventClose", OnViewClose);
        runeView = null;
        manager.resourceManager.DestroyUIView("RuneView", "RuneViewAtlas");
    }

    #endregion

    /// <summary>
    /// Templates must be in the model before UpdateAllRuneInfoDict builds the info dictionary from
    /// them. The five registrations route these replies to handleSocketMsg.
    /// </summary>
    public void InjectManager(IManager managerI)
    {
        manager = managerI as Manager;
        model.runeTemplateDict = manager.templateManager.GetTemplateMap<RuneTemplate>();
        model.UpdateAllRuneInfoDict();

        manager.socketManager.RegisterListener((ushort)SocketCmdEnum.RUNE_LIST, (ISocketHandler)this);
        manager.socketManager.RegisterListener((ushort)SocketCmdEnum.RUNE_INSET_LIST, (ISocketHandler)this);
        manager.socketManager.RegisterListener((ushort)SocketCmdEnum.INSET_RUNE, (ISocketHandler)this);
        manager.socketManager.RegisterListener((ushort)SocketCmdEnum.COMBINE_RUNE, (ISocketHandler)this);
        manager.socketManager.RegisterListener((ushort)SocketCmdEnum.DEL_INSET_RUNE, (ISocketHandler)this);
    }

    /// <summary>
    /// The template map is keyed by the id as a string; an unknown id returns null.
    /// </summary>
    public RuneTemplate GetRuneTemplate(int templateId)
    {
        string key = templateId.ToString();
        if (model.runeTemplateDict.ContainsKey(key))
        {
            return (RuneTemplate)model.runeTemplateDict[key];
        }
        else
        {
            return null;
        }
    }

    public void QueryRuneList()
    {
        cs_15401 cs = new cs_15401();
        manager.socketManager.Send((short)SocketCmdEnum.RUNE_LIST, cs);
    }

    public void QueryRuneSockList()
    {
        cs_15402 cs = new cs_15402();
        manager.socketManager.Send((short)SocketCmdEnum.RUNE_INSET_LIST, cs);
    }

    public void SendSockRune(int runeId)
    {
        cs_15403 cs = new cs_15403();
        cs.rune_id = runeId;
        manager.socketManager.Send((short)SocketCmdEnum.INSET_RUNE, cs);
    }

    public void SendCompoundRune(int runeId)
    {
        cs_15404 cs = new cs_15404();
        cs.rune_id = runeId;
        manager.socketManager.Send((short)SocketCmdEnum.COMBINE_RUNE, cs);
    }

    /// <summary>
    /// The slot value goes into the helo_id field.
    /// </summary>
    public void SendUnSockRune(int slot)
    {
        cs_15405 cs = new cs_15405();
        cs.helo_id = slot;
        manager.socketManager.Send((short)SocketCmdEnum.DEL_INSET_RUNE, cs);
    }

    /// <summary>
    /// Each reply updates the model before CheckRedPoint reads it. The socket list is passed to the
    /// hero model only after runeSockDict has been rebuilt. Unlisted command codes are ignored.
    /// </summary>
    public void handleSocketMsg(int cmdCode, object proto)
    {
        switch (cmdCode)
        {
            case (int)SocketCmdEnum.RUNE_LIST:
                ReceiveRuneList((sc_15401)proto);
                CheckRedPoint();
                break;

            case (int)SocketCmdEnum.RUNE_INSET_LIST:
                ReceiveRuneSockList((sc_15402)proto);
                CheckRedPoint();
                heroModel.BuildRuneAttribute(model.GetSockedRuneList());
                break;

            case (int)SocketCmdEnum.INSET_RUNE:
                ReceiveSockRuneRet((sc_15403)proto);
                CheckRedPoint();
                break;

            case (int)SocketCmdEnum.COMBINE_RUNE:
                ReceiveCompoundRuneRet((sc_15404)proto);
                CheckRedPoint();
                break;

            case (int)SocketCmdEnum.DEL_INSET_RUNE:
                ReceiveUnSockRuneRet((sc_15405)proto);
                CheckRedPoint();
                break;


        }
    }

    /// <summary>
    /// The flag becomes true at the first rune that can be socketed at the current team level. It
    /// becomes false when the dictionary is empty or no rune qualifies.
    /// </summary>
    private void CheckRedPoint()
    {
        foreach (KeyValuePair<int, RuneItemInfo> kvp in model.runeInfoDict)
        {
            RuneItemInfo info = kvp.Value;
            if (model.canBeSocked(info.runeId, (int)myUserInfo.teamLevel))
            {
                model.showRedPoint = true;
                return;
            }
        }
        model.showRedPoint = false;
    }

    /// <summary>
    /// The reply replaces all counts: clearing first means runes missing from the reply keep no
    /// count. A null or empty list leaves the count dictionary empty.
    /// </summary>
    private void ReceiveRuneList(sc_15401 sc)
    {
        model.runeCountDict.Clear();
        List<rune_item> runeList = sc.rune_item_list;
        if (runeList != null && runeList.Count > 0)
        {
            foreach (rune_item item in runeList)
            {
                model.UpdateRuneCount(item.rune_id, item.amount);
            }
        }
        model.UpdateAllRuneInfoDict();

        CheckAndUpdateView();
    }

    private void CheckAndUpdateView()
    {
        if ((runeView != null) && (runeView.runePanel != null) && runeView.runePanel.isShowing)
        {
            runeView.runePanel.UpdateData();
        }
    }

    /// <summary>
    /// Same full replacement as ReceiveRuneList, applied to the socket dictionary.
    /// </summary>
    private void ReceiveRuneSockList(sc_15402 sc)
    {
        model.runeSockDict.Clear();

        List<rune_inset> runeSockList = sc.rune_inset_list;
        if (runeSockList != null && runeSockList.Count > 0)
        {
            foreach (rune_inset item in runeSockList)
            {
                model.UpdateRuneSockState(item.rune_id, item.helo_id);
            }
        }
        model.UpdateAllRuneInfoDict();

        CheckAndUpdateView();
    }

    /// <summary>
    /// Result 1 re-queries both lists so counts and sockets refresh. Codes 0, 2, 3 and 4 show a
    /// message, and any other code is silent.
    /// </summary>
    private void ReceiveSockRuneRet(sc_15403 sc)
    {
        switch (sc.@return)
        {
            case 0:
                GameUITools.ShowMsg("镶嵌失败!");
                break;
            case 1:
                GameUITools.ShowMsg("镶嵌成功!");
                QueryRuneState();
                break;
            case 2://凹槽未开启
                GameUITools.ShowMsg("镶嵌失败，凹槽未开放!");
                break;
            case 3://材料不足
                GameUITools.ShowMsg("镶嵌失败，符文数量不足!");
                break;
            case 4://已经镶嵌
                GameUITools.ShowMsg("镶嵌失败，凹槽已经镶嵌!");
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// On success CompoundSuccess is called whenever the panel exists, even if it is not showing.
    /// Codes 5 and 6 show messages, and any other failure code is silent.
    /// </summary>
    private void ReceiveCompoundRuneRet(sc_15404 sc)
    {
        switch (sc.@return)
        {
            case 0:
                GameUITools.ShowMsg("合成失败!");
                break;
            case 1:
                GameUITools.ShowMsg("合成成功!");
                QueryRuneState();
                if (runeView != null && runeView.runePanel != null)
                {
                    runeView.runePanel.CompoundSuccess();
                }
                break;
            case 5://金币不足
                GameUITools.ShowMsg("合成失败，金币不足!");
                break;
            case 6://材料不足
                GameUITools.ShowMsg("合成失败，材料不足!");
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Any result other than 1 is treated as a failure and its code is shown.
    /// </summary>
    private void ReceiveUnSockRuneRet(sc_15405 sc)
    {
        if (sc.@return == 1)
        {
            GameUITools.ShowMsg("拆除成功!");
            QueryRuneState();
        }
        else
        {
            GameUITools.ShowMsg("拆除失败，错误代码" + sc.@return);
        }
    }

    public void Dispose()
    {

    }

}
