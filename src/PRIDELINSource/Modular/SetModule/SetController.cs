/*
 * Opens the settings popup when its model raises "eventOpenView". The first request loads the
 * "SetView" prefab and attaches a SetView; later requests reuse that view. The model's
 * viewInfo.viewType then picks the panel, and only "mainPanel" is handled. InjectManager registers
 * the listener on the model, so InjectModel must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Interface.Base;
using pb;

public class SetController : IController, ISocketHandler
{
    SetModel model;
    SetView setView;
    Manager manager;

    void ISocketHandler.handleSocketMsg(int cmdCode, object proto)
    {
    }

    void IDisposable.Dispose()
    {
    }

    #region IController

    public int ModelId { get { return (int)EnumModel.Id.set; } }

    public void InjectModel(IModel modelI)
    {
        this.model = modelI as SetModel;
    }

    public int[] OtherModelId { get { return new int[] { }; } }

    public void InjectOtherModels(List<IModel> modelsI)
    {
    }

    public void Dispose()
    {
    }
    #endregion

    private void OpenView(IEvent obj)
    {
        if (setView == null)
        {
            ViewUtils.LoadView("SetView", string.Empty, OpenViewResult);
        }
        else
        {
            // Passing null is harmless here: the GameObject argument is only read while setView is
            // still null.
            OpenViewResult(null);
        }
    }

    private void OpenViewResult(GameObject obj = null)
    {
        if (setView == null)
        {
            // obj is the prefab instance handed back by ViewUtils.LoadView, so the view component
            // lives on the loaded object.
            setView = obj.AddComponent<SetView>();
            setView.Show();
        }
        ViewInfo viewInfo = model.viewInfo;
        switch(viewInfo.viewType)
        {
            case "mainPanel":
                setView.setMainPanel.Show();
                break;
        }
    }

    public void InjectManager(IManager managerI)
    {
        this.manager = managerI as Manager;
        model.AddEventListener("eventOpenView", OpenView);
    }
}
