/*
 * Connects the battle army model to the server and to its windows. After injection it sends the
 * model's rename, head-change and name-check events as socket messages 10011, 10014 and 10024, and
 * handleSocketMsg applies the replies to the user info and the model. Open-view events load the
 * main view or the level-up view on demand, keep a single instance of each, and destroy it when
 * its close event fires. Team-level changes on the user info open the level-up view.
 * InjectOtherModels must run before InjectManager, which reads guideModel.
 */
using pb;
using System; 
using Interface.Base;
using System.Collections.Generic;
using UnityEngine;

public class BattleArmyController : IDisposable, IController, ISocketHandler, IModelInjection, IManagerInjection
{
    private BattleArmyModel model;
    private UserModel userModel;
    private GuideModel guideModel;
    private MyUserInfo myUserInfo;
    private Manager manager;

    private BattleArmyView battleArmyView;

    /// <summary>
    /// Stays false until the first team-level update has been seen; see OnUpdateArmyInfo.
    /// </summary>
    private bool isUpdateArmyInfo = false;
    /// <summary>
    /// Request from the latest open event, kept for the load callback that runs later.
    /// </summary>
    private ViewInfo viewInfo;
    private BattleArmyLevelUpView battleArmyLevelUpView;

    public int ModelId
    {
        get { return (int)EnumModel.Id.battleArmy; }
    }
    public void InjectModel(IModel modelI)
    {
        model = modelI as BattleArmyModel;
    }
    public int[] OtherModelId
    {
        get
        {
            return new int[] {
                (int)EnumModel.Id.user,
                (int)EnumModel.Id.guide
            };
        }
    }
    public void InjectOtherModels(List<IModel> modelsI)
    {
        userModel = modelsI[0] as UserModel;
        guideModel = modelsI[1] as GuideModel;
        myUserInfo = userModel.myUserInfo;
        myUserInfo.AddEventListener("eventUserInfoUpdate", OnUpdateArmyInfo);
    }

    /// <summary>
    /// Only team-level changes count, and the first one after injection only sets isUpdateArmyInfo;
    /// every later one opens the level-up view. With two level updates, the first is absorbed and
    /// the second calls OpenLevelUp.
    /// </summary>
    void OnUpdateArmyInfo(IEvent obj)
    {
        int type = (int)obj.eventData;
        if (type != UserConst.TEAM_LEVEL)
        {
            return;
        }
        if (!isUpdateArmyInfo)
        {
            isUpdateArmyInfo = true;
            return;
        }
        model.OpenLevelUp();
    }

    public void Dispose() {
    
    }

    /// <summary>
    /// Unity's bool test on a component is false for a null or destroyed view, which starts an
    /// asynchronous load; otherwise the existing view is reused directly.
    /// </summary>
    private void OpenView(IEvent obj)
    {
        viewInfo = (ViewInfo)obj.eventData;
        if (!battleArmyView)
        {
            ViewUtils.LoadView("BattleArmyView", "BattleArmyViewAtlas", OpenViewResult);
        }
        else
        {
            OpenViewResult();
        }
    }

    /// <summary>
    /// obj is read only when no view exists, which is the load-callback path, and the close
    /// listener is attached once, at creation. viewType picks the panel to show, and for
    /// "changeName" the data field carries the bool passed to Open.
    /// </summary>
    private void OpenViewResult(GameObject obj = null)
    {
        if (!battleArmyView)
        {
            battleArmyView = obj.AddComponent<BattleArmyView>();
            battleArmyView.Show(true);
            battleArmyView.mainPanel.AddEventListener("eventClose", OnPanelClose);
        }

        if (viewInfo.viewType == "mainPanel")
        {
            battleArmyView.mainPanel.Show();
        }

        if (viewInfo.viewType == "changeName")
        {
            bool showCancel = (bool)viewInfo.data;
            battleArmyView.changeName.Open(showCancel);
        }
        if (viewInfo.viewType == "changeHead")
        {
            battleArmyView.changeHead.Show();
        }
    }
    private void OpenLevelUpView(IEvent obj)
    {
        viewInfo = (ViewInfo)obj.eventData;
        if (!battleArmyLevelUpView)
        {
            ViewUtils.LoadView("BattleArmyLevelUpView", "BattleArmyViewAtlas", OpenLevelUpViewResult);
        }
        else
        {
            OpenLevelUpViewResult();
        }
    }

    private void OpenLevelUpViewResult(GameObject obj = null)
    {
        if (!battleArmyLevelUpView)
        {
            battleArmyLevelUpView = obj.AddComponent<BattleArmyLevelUpView>();
            // The level-up view is parented to the message layer's object.
            battleArmyLevelUpView.parent = GameUITools.message.gameObject;

            battleArmyLevelUpView.Show(true);
            battleArmyLevelUpView.levelUp.AddEventListener("eventClose", OnLevelUpPanelClose);
        }

        if (viewInfo.viewType == "levelUp")
        {
            battleArmyLevelUpView.levelUp.Show(true);
        }
    }

    /// <summary>
    /// Clearing the field makes the next open event load a fresh view.
    /// </summary>
    void OnPanelClose(IEvent e)
    {
        battleArmyView.mainPanel.RemoveEventListener("eventClose", OnPanelClose);
        battleArmyView = null;
        manager.resourceManager.DestroyUIView("BattleArmyView", "BattleArmyViewAtlas");
    }

    void OnLevelUpPanelClose(IEvent e)
    {
        battleArmyLevelUpView.levelUp.RemoveEventListener("eventClose", OnLevelUpPanelClose);
        battleArmyLevelUpView = null;
        manager.resourceManager.DestroyUIView("BattleArmyLevelUpView", "BattleArmyViewAtlas");
    }

    public void InjectManager(IManager managerI)
    {
        manager = managerI as Manager;
        // The model receives its team templates from the template manager here.
        model.teamTemplateDic = manager.templateManager.GetTemplateMap<TeamTemplate>();

        model.AddEventListener("eventOpenView", OpenView);
        model.AddEventListener(BattleArmyModel.EVENT_OPEN_LEVEL_UP_VIEW, OpenLevelUpView);
        model.AddEventListener("changeArmyName", ChangeArmyName);
        model.AddEventListener(BattleArmyModel.CHANGE_ARMY_HEAD, ChangeArmyHead);
        model.AddEventListener(BattleArmyModel.REQUIRED_IS_REPEAT, OnRequiredIsRepeat);

        guideModel.AddEventListener(GuideModel.EVENT_SHOWING_GUIDE, OnShowingGuide);

        // The controller receives replies for the same three codes it sends.
        manager.socketManager.RegisterListener(10011, this);
        manager.socketManager.RegisterListener(10014, this);
        manager.socketManager.RegisterListener(10024, this);

        Battle.Singleton<BattleArmyName>.inst.Setup();
    }

    /// <summary>
    /// When a guide starts while the level-up panel is showing, that panel is raised to the top of
    /// the message layer.
    /// </summary>
    void OnShowingGuide(IEvent obj)
    {
        if (battleArmyLevelUpView != null && battleArmyLevelUpView.isShowing
            && battleArmyLevelUpView.levelUp != null && battleArmyLevelUpView.levelUp.isShowing)
        {
            GameUITools.ToTop(GameUITools.message.gameObject, battleArmyLevelUpView.levelUp.gameObject);
        }
    }

    private void ChangeArmyHead(IEvent obj)
    {
        cs_10014 c = (cs_10014)obj.eventData;
        manager.socketManager.Send(10014, c);
    }

    private void ChangeArmyName(IEvent obj)
    {
        cs_10011 c = (cs_10011)obj.eventData;
        manager.socketManager.Send(10011, c); 
    }

    private void OnRequiredIsRepeat(IEvent obj)
    {
        cs_10024 c = (cs_10024)obj.eventData;
        manager.socketManager.Send(10024, c);
    }

    public void handleSocketMsg(int cmdCode, object proto)
    {
        switch (cmdCode)
        {
            case 10011:
                sc_10011 c1 = (sc_10011) proto;
                if (c1.@return == 1)
                {
                    myUserInfo.teamName = c1.nick_name;

                    // 战队命名 成功后 请求平台 创建角色
                    if (model.isFirstChangeName && PlatformSdkManager.ins != null)
                    {
                        PlatformSdkManager.ins.CreateRoleLog(c1.nick_name);
                    }

                    model.OpenChangeName(true);

                }
                GameUITools.ShowMsg(new string[] { "失败", "","水晶不够", "战队名字含有敏感词", "有非法字符", "名字长度不够", "游戏中已有此战队名"}[c1.@return]);
                break;

            case 10014:
                sc_10014 c2 = (sc_10014) proto;
                if (c2.@return == 1)
                {
                    myUserInfo.headId = c2.head_id;
                }
                GameUITools.ShowMsg(new string[] { "失败", "成功","水晶不够"}[c2.@return]);
                break;

            case 10024:
                sc_10024 c3 = (sc_10024) proto;
                // A result of 2 passes true to UpdateIsRepeat; any other result passes false.
                model.UpdateIsRepeat(c3.result == 2);
                break;


        }
    }
}
