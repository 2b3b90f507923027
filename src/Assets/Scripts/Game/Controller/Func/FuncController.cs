/*
 * Controller behind a debug function menu. Model events open the FuncView menu or the
 * PacketSenderView tool; each is created once as a UIPanel under GameUITools.nobattle and then
 * reused. SEND_TEST_PACKET events send an arbitrary message. On the instance model's
 * eventBattleMsg, it packs the last battle result and the instance result package into a cs_11004
 * message. InjectManager uses instanceModel, so InjectOtherModels must run first.
 */
using System;
using System.Collections.Generic;
using Battle;
using Interface.Base;
using UnityEngine;
using pb;

public class FuncController : IDisposable, IController, ISocketHandler, IModelInjection, IManagerInjection
{
    private FuncModel model;
    private Manager manager;
    private FuncView funcView;
    private PacketSenderView packetSenderView;
    private InstanceModel instanceModel;
    private BattleModel battleModel;

    public int ModelId
    {
        get { return (int)EnumModel.Id.func; }
    }

    public void InjectModel(IModel modelI)
    {
        model = modelI as FuncModel;
        model.AddEventListener("SEND_TEST_PACKET", SendTestPacket);
    }
    public int[] OtherModelId
    {
        get { return new int[] { (int)EnumModel.Id.instance, (int)EnumModel.Id.battle }; }
    }

    public void InjectOtherModels(List<IModel> modelsI)
    {
        instanceModel = modelsI[0] as InstanceModel;
        battleModel = modelsI[1] as BattleModel;
    }

    public void Dispose()
    {

    }

    /// <summary>
    /// The first call creates the panel synchronously and attaches the view; later calls only show
    /// the existing one.
    /// </summary>
    private void OpenPacketSenderView(IEvent obj)
    {
        if (!packetSenderView)
        {
            var view = GameUITools.Creat<UIPanel>();
            view.name = "PacketSenderView";
            OpenPacketSenderViewResult(view.gameObject);
        }
        else
        {
            OpenPacketSenderViewResult();
        }
    }

    private void OpenPacketSenderViewResult(GameObject obj = null)
    {
        if (!packetSenderView)
        {
            packetSenderView = obj.AddComponent<PacketSenderView>();
            packetSenderView.parent = GameUITools.nobattle.gameObject;
        }
        packetSenderView.Show();
    }

    private void OpenView(IEvent obj)
    {
        if (!funcView)
        {
            var view = GameUITools.Creat<UIPanel>();
            view.name = "FuncView";
            OpenViewResult(view.gameObject);
        }
        else
        {
            OpenViewResult();
        }
    }

    private void OpenViewResult(GameObject obj = null)
    {
        if (!funcView)
        {
            funcView = obj.AddComponent<FuncView>();
            funcView.parent = GameUITools.nobattle.gameObject;
        }
        funcView.Show();
    }

    public void InjectManager(Interface.Base.IManager managerI)
    {
        manager = managerI as Manager;
        model.AddEventListener("eventOpenView", OpenView);
        model.AddEventListener("EVENT_OPEN_PACKET_VIEW", OpenPacketSenderView);

        instanceModel.AddEventListener("eventBattleMsg", OnBattleMSG);
    }

    /// <summary>
    /// instance_id is fixed at 0. The result comes from BattleModel, and battle_field_data is
    /// appended from instanceModel.resultPackage.
    /// </summary>
    private void OnBattleMSG(IEvent obj)
    {
        var msg = new pb.cs_11004()
         {
             instance_id = 0,
             result = battleModel.lastBattleResult
         };
        msg.battle_field_data.AddRange(instanceModel.resultPackage);
        manager.socketManager.Send((int)Command.CMD_SET_FUNC_11004, msg);
    }
    public void handleSocketMsg(int cmdCode, object proto)
    {
    }

    /// <summary>
    /// eventData must be a List&lt;object&gt; holding the message at index 0 and the command code
    /// at index 1. The code must be a boxed short, because unboxing to short throws for any other
    /// boxed type, such as int.
    /// </summary>
    private void SendTestPacket(IEvent obj)
    {
        var objList = (List<object>)obj.eventData;
        DebugUtil.Log("objList[0] =" + objList[0] + " type =" + objList[0].GetType().Name);
        DebugUtil.Log("objList[1] =" + objList[1] + " type =" + objList[1].GetType().Name);
        var pb = objList[0];
        var cmd = (short)objList[1];
        manager.socketManager.Send(cmd, pb);
        return;
    }
}
