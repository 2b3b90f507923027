/*
 * Links the task model to the server and the UI. After role login, or a full server-time update
 * carrying 5, it requests the task list (14001); it forwards reward claims (14002) and stores list
 * replies in the model. Task list updates set two main-view red points. The model's
 * "eventOpenView" opens TaskView on the panel named by model.viewInfo, and closing it destroys the
 * view and atlas. Injection must run InjectModel, then InjectOtherModels, then InjectManager,
 * since each uses fields set by the one before.
 */
using System;
using System.Collections.Generic;
using Interface.Base;
using pb;
using UnityEngine;
using Utils;

public class TaskController : IDisposable, IController, ISocketHandler, IModelInjection, IManagerInjection {
    private TaskModel model;
    private LoginModel loginModel;
    private SystemModel systemModel;
    private MainViewModel mainViewModel;
    private Manager manager;

    private TaskView taskView;

    public int ModelId {
        get { return (int)EnumModel.Id.task; }
    }

    public void InjectModel(IModel modelI) {
        model = modelI as TaskModel;
    }

    public int[] OtherModelId {
        get {
            // The order here fixes the indexes read in InjectOtherModels.
            return new int[] {(int)EnumModel.Id.login, (int)EnumModel.Id.system, (int)EnumModel.Id.mainview};
        }
    }

    public void InjectOtherModels(List<IModel> modelsI) {
        loginModel = modelsI[0] as LoginModel;
        systemModel = modelsI[1] as SystemModel;
        mainViewModel = modelsI[2] as MainViewModel;
        // Registered here because model is already set by InjectModel.
        model.AddEventListener(TaskModel.TASK_UPDATE_LIST, OnUpdateTaskList);
    }

    private void OnUpdateTaskList(IEvent obj) {
        // isRed covers type 1 tasks with reward 1, and isRed2 covers types 2 or 3; an empty
        // dictionary turns both off. For example, a single type 3 task with reward 1 turns point 1
        // on and point 2 off.
        bool isRed = false;
        bool isRed2 = false;
        foreach (TaskInfo task in model.taskInfoDic.Values) {
            if (task.taskInfo.reward == 1) {
                if (task.taskTemplate.type == 1) {
                    isRed = true;
                }
                if (task.taskTemplate.type == 2 || task.taskTemplate.type == 3) {
                    isRed2 = true;
                }
            }
        }
        mainViewModel.ShowRedPoint(2, isRed);
        mainViewModel.ShowRedPoint(1, isRed2);
    }

    public void Dispose() {
    }

    private void OpenView(IEvent obj) {
        // Unity's bool conversion treats a destroyed view as missing, so a destroyed view is
        // loaded again.
        if (!taskView) {
            ViewUtils.LoadView("TaskView", "TaskViewAtlas", OpenViewResult, false, true);
        }
        else {
            OpenViewResult();
        }
    }

    private void OpenViewResult(GameObject obj = null) {
        // On first load obj is the loaded GameObject; when the view already exists obj is null and
        // unused.
        if (!taskView) {
            taskView = obj.AddComponent<TaskView>();
            taskView.AddEventListener("eventClose", OnViewClose);
            taskView.Show(true);
        }

        ViewInfo viewInfo = model.viewInfo;
        // viewInfo.data is cast to int or string to match viewType, and a mismatch throws; an
        // unknown viewType leaves the view open with no panel updated.
        switch (viewInfo.viewType) {
            case "mainPanel":
                taskView.taskMainPanel.taskType = (int) viewInfo.data;
                taskView.taskMainPanel.Show();
                break;
            case "finishPanel":
                taskView.taskFinishPanel.currTaskId = (int)viewInfo.data;
                taskView.taskFinishPanel.Show(true);
                break;
            case "vipPanel":
                taskView.taskVipPanel.Open((string)viewInfo.data);
                break;
        }
    }

    private void OnViewClose(IEvent e) {
        taskView.RemoveEventListener("eventClose", OnViewClose);
        // Clearing the reference makes the next OpenView reload, after the assets below are
        // destroyed.
        taskView = null;

        manager.resourceManager.DestroyUIAtlas("TaskViewAtlas");
        manager.resourceManager.DestroyUIView("TaskView");
    }

    public void InjectManager(IManager managerI) {
        manager = managerI as Manager;
        model.taskTemplateDic = manager.templateManager.GetTemplateMap<TaskTemplate>();
        model.AddEventListener("eventOpenView", OpenView);
        model.AddEventListener(TaskModel.GET_TASK_AWARD, GetTaskAward);
        // Uses loginModel and, below, systemModel, so InjectOtherModels must already have run.
        loginModel.AddEventListener(LoginModel.EVENT_ROLELOGIN_STATE, RequestTaskInfo);

        systemModel.AddEventListener(SystemModel.UPDATE_SERVER_TIME_FULL, OnUpdateTiemFull);

        manager.socketManager.RegisterListener(14001, this);
        manager.socketManager.RegisterListener(14002, this);
    }

    private void OnUpdateTiemFull(IEvent obj)
    {
        // eventData is unboxed as an int; only the value 5 triggers a new task request.
        if ((int)obj.eventData == 5)
        {
            RequestTaskInfo(null);
        }
    }

    private void RequestTaskInfo(IEvent obj) {
        cs_14001 proto = new cs_14001();
        manager.socketManager.Send(14001, proto);
    }

    private void GetTaskAward(IEvent obj) {
        // The event data must already be a cs_14002 built by the sender.
        cs_14002 proto = (cs_14002)obj.eventData;
        manager.socketManager.Send(14002, proto);
    }

    public void handleSocketMsg(int cmdCode, object proto) {
        switch (cmdCode) {
            case 14001:
                model.UpdateTaskInfoDic((proto as sc_14001).task_list);
                break;
            // The 14002 reply is received but ignores its payload here.
            case 14002:
                break;
        }
    }

    private static Dictionary<string, int> tn;
}
