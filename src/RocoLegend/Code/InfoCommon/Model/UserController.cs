/*
 * Connects the user model to the socket. InjectManager registers for both commands and subscribes
 * to the login model, after which a successful role login sends both requests. Responses reach
 * handleSocketMsg, which writes each attribute into myUserInfo or passes the notice list to the
 * model. Dispose drops the login subscription.
 */
using System;
using System.Collections.Generic;
using Interface.Base;
using pb;

/// <summary>
/// 玩家数据：角色登录后请求属性(10002)和功能提示(10003)，服务器推送时更新UserModel
/// </summary>
public class UserController : IDisposable, IController, ISocketHandler, IModelInjection, IManagerInjection
{
    public const int CMD_USER_ATTR = 10002;
    public const int CMD_NOTICE_INFO = 10003;

    private UserModel model;
    private LoginModel loginModel;
    private Manager manager;

    public int ModelId
    {
        get { return (int)EnumModel.Id.user; }
    }

    public void InjectModel(IModel modelI)
    {
        model = modelI as UserModel;
    }

    public int[] OtherModelId
    {
        // The login model is requested here and arrives as the first element in InjectOtherModels.
        get { return new int[] { (int)EnumModel.Id.login }; }
    }

    public void InjectOtherModels(List<IModel> modelsI)
    {
        loginModel = modelsI[0] as LoginModel;
    }

    public void InjectManager(IManager managerI)
    {
        manager = managerI as Manager;
        manager.socketManager.RegisterListener(CMD_USER_ATTR, this);
        manager.socketManager.RegisterListener(CMD_NOTICE_INFO, this);
        // loginModel must already be set, so InjectOtherModels has to run before InjectManager.
        loginModel.AddEventListener(LoginModel.EVENT_ROLELOGIN_STATE, OnRoleLogin);
    }

    public void Dispose()
    {
        loginModel.RemoveEventListener(LoginModel.EVENT_ROLELOGIN_STATE, OnRoleLogin);
    }

    private void OnRoleLogin(IEvent obj)
    {
        // Events that arrive while not logged in send nothing.
        if (!loginModel.isLogin)
        {
            return;
        }
        manager.socketManager.Send(CMD_USER_ATTR, new cs_10002());
        manager.socketManager.Send(CMD_NOTICE_INFO, new cs_10003());
    }

    public void handleSocketMsg(int cmdCode, object proto)
    {
        switch (cmdCode)
        {
            case CMD_USER_ATTR:
                // Attributes are applied in the order received, so a repeated type keeps its last
                // value.
                foreach (user_attr attr in (proto as sc_10002).attrs)
                {
                    SetAttr(attr.type, attr.value);
                }
                break;
            case CMD_NOTICE_INFO:
                model.UpdateNoticeInfo((proto as sc_10003).notice_list);
                break;
        }
    }

    // type与MyUserInfo.EVENT_USER_INFO_UPDATE的事件数据相同；21技能点上限，22今日购买技能点次数，23技能点上次恢复时间
    private void SetAttr(int type, long value)
    {
        MyUserInfo info = model.myUserInfo;
        // Types 1 to 12 are stored as long. Types 20 to 23 are cast to int, which in unchecked C#
        // wraps values beyond the int range. Unlisted types, such as 13, are ignored.
        switch (type)
        {
            case 1: info.gold = value; break;
            case 2: info.crystal = value; break;
            case 3: info.teamExp = value; break;
            case 4: info.teamLevel = value; break;
            case 5: info.energy = value; break;
            case 6: info.skillPoint = value; break;
            case 7: info.pirateGold = value; break;
            case 8: info.vipLevel = value; break;
            case 9: info.accRechargeCrystal = value; break;
            case 10: info.dragonGold = value; break;
            case 11: info.honourMedal = value; break;
            case 12: info.dragonScale = value; break;
            case 20: info.maxEnergy = (int)value; break;
            case 21: info.skillPointLimit = (int)value; break;
            case 22: info.buySkillPointTimes = (int)value; break;
            case 23: model.lastRecoverTime = (int)value; break;
        }
    }
}
