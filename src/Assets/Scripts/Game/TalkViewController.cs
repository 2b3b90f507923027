/*
 * Opens dialogue views in response to "show_talk_view" events from its model. The event's info is
 * unpacked, a model position and rotation come from GetModelPos, and the TalkView is loaded once
 * and reused for later talks. InjectModel must run before Dispose, because Dispose removes the
 * listener that InjectModel adds.
 */
using System;
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;

public partial class TalkViewController : IDisposable, IController, IModelInjection, IManagerInjection {
    private TalkViewModel model;

    private Manager manager;

    private TalkView talkView;

    public void InjectModel(IModel modelI) {
        model = modelI as TalkViewModel;

        // This subscription is undone in Dispose with the same handler.
        model.AddEventListener("show_talk_view", OnShowTalkView);
    }

    private void OnShowTalkView(IEvent obj) {
        TalkViewModel.TalkViewInfo info = obj.eventData as TalkViewModel.TalkViewInfo;
        // Events with missing data, or data of another type (the as cast yields null), are logged
        // and dropped.
        if (info == null) {
            Debug.LogWarning("OpenTalkView Failed! info is null");
            return;
        }
        OpenTalkView(info.modelId, info.isLeft, info.msg, info.talkName, info.talkTime, info.action);
    }

    /// <summary>
    /// 打开对话
    /// </summary>
    public void OpenTalkView(int modelId, bool isLeft, string msg, string talkName, float talkTime, Action action) {
        Vector3 pos;
        Vector3 rot;
        // Position and rotation are computed before loading, so the asynchronous callback below
        // captures them.
        GetModelPos(modelId, isLeft, out pos, out rot);

        // Until the load callback assigns talkView, each call takes this branch and requests the
        // view again.
        if (talkView == null) {
            ViewUtils.LoadView("TalkView", "CommonViewAtlas",
                delegate(GameObject obj) {
                    if (obj != null) {
                        talkView = obj.AddComponent<TalkView>();
                    }
                    talkView.Talk(modelId, isLeft, msg, talkName, talkTime, action, pos, rot);
                }, false, false);
        }
        else {
            talkView.Talk(modelId, isLeft, msg, talkName, talkTime, action, pos, rot);
        }
    }

    public void InjectOtherModels(List<IModel> modelsI) {
    }

    public int ModelId {
        get { return (int)EnumModel.Id.talkview; }
    }

    public int[] OtherModelId {
        // No other models are needed, so InjectOtherModels does nothing.
        get { return null; }
    }

    public void Dispose() {
        model.RemoveEventListener("show_talk_view", OnShowTalkView);
    }

    public void InjectManager(IManager managerI) {
        manager = managerI as Manager;
    }
}
