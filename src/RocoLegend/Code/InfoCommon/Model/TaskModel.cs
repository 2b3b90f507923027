/*
 * Joins server task records with their static templates and tells views what to open. TaskInfo
 * couples one task_info with its TaskTemplate. TaskModel keeps these by task id and looks
 * templates up in taskTemplateDic using the id as a string. On each server update it raises
 * TASK_UPDATE_ONE per task and TASK_UPDATE_LIST once. The Open methods fill viewInfo before
 * raising the shared "eventOpenView" event, so listeners read viewInfo when they receive it.
 */
using Interface.Base;
using System.Collections.Generic;
using pb;
using UnityEngine;

public class TaskInfo
{
    private task_info _taskInfo;
    private TaskTemplate _taskTemplate;

    public TaskInfo()
    {
    }

    public task_info taskInfo
    {
        get
        {
            return _taskInfo;
        }
        set
        {
            _taskInfo = value;
        }
    }

    public TaskTemplate taskTemplate
    {
        get
        {
            return _taskTemplate;
        }
        set
        {
            _taskTemplate = value;
        }
    }

    public int taskId
    {
        get
        {
            // Reads the id from the template, not from taskInfo, so taskTemplate must already be
            // set.
            return this.taskTemplate.task_id;
        }
    }
}
public class TaskModel : EventDispatcher, IModel
{
    #region 任务系统
    public static string TASK_UPDATE_ONE = "TASK_UPDATE_ONE";  //任务列表中有一个需要更新
    public static string TASK_UPDATE_LIST = "TASK_UPDATE_LIST";  //任务列表要全部更新
    public static string GET_TASK_AWARD = "GET_TASK_AWARD";
    public ViewInfo viewInfo = new ViewInfo();
    /// <summary>
    /// Must be assigned before GetTaskTemplate is called. Its keys are task ids as strings, and its
    /// values are expected to be TaskTemplate.
    /// </summary>
    public Dictionary<string, object> taskTemplateDic;
    public Dictionary<long, TaskInfo> taskInfoDic = new Dictionary<long, TaskInfo>();
    #endregion

    #region 任务系统方法
    public int Id
    {
        get
        {
            return (int)EnumModel.Id.task;
        }
    }

    public void OpenMainPanel_1()
    {
        this.OpenMainPanel(1);
    }
    public void OpenMainPanel_2()
    {
        this.OpenMainPanel(2);
    }
    private void OpenMainPanel(int taskType)
    {
        // viewType and data are overwritten on each call, so viewInfo only holds the most recent
        // request.
        viewInfo.viewType = "mainPanel";
        viewInfo.data = taskType;
        DispatchEvent(new CustomEvent("eventOpenView"));
    }
    public void OpenFinishPanel(int taskId)
    {
        viewInfo.viewType = "finishPanel";
        viewInfo.data = taskId;
        DispatchEvent(new CustomEvent("eventOpenView"));
    }
    public void OpenVipPanel(string desc)
    {
        viewInfo.viewType = "vipPanel";
        viewInfo.data = desc;
        DispatchEvent(new CustomEvent("eventOpenView"));
    }

    public TaskTemplate GetTaskTemplate(string taskId)
    {
        if (this.taskTemplateDic.ContainsKey(taskId))
        {
            return this.taskTemplateDic[taskId] as TaskTemplate;
        }
        return null;
    }
    public void UpdateTaskInfoDic(List<task_info> taskList)
    {
        List<TaskInfo> updateList = new List<TaskInfo>();
        foreach (task_info ti in taskList)
        {
            TaskInfo info;
            // The template is looked up only when a task id is first seen. Later updates replace
            // taskInfo but keep the first template, even if it was null.
            if (!this.taskInfoDic.ContainsKey(ti.task_id))
            {
                info = new TaskInfo();
                this.taskInfoDic[ti.task_id] = info;
                info.taskTemplate = this.GetTaskTemplate(ti.task_id.ToString() + string.Empty);
            }
            info = this.taskInfoDic[ti.task_id];
            info.taskInfo = ti;
            updateList.Add(info);
            this.DispatchEvent(new CustomEvent(TASK_UPDATE_ONE, info));
        }
        // updateList holds only this batch's tasks, in input order. An empty input still raises
        // TASK_UPDATE_LIST with an empty list.
        this.DispatchEvent(new CustomEvent(TASK_UPDATE_LIST, updateList));
    }

    public void RequestGetTaskAward(int taskId)
    {
        // The request is only built here and handed to listeners through GET_TASK_AWARD; the model
        // does not send it.
        cs_14002 req = new cs_14002();
        req.task_id = taskId;
        this.DispatchEvent(new CustomEvent(GET_TASK_AWARD, req));
    }
    #endregion 
}
