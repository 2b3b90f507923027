/*
 * Abstract controller base whose subclasses supply the model IDs, the injection methods and a
 * Dispatcher. InjectManager stores the manager before calling OnInit, so manager is already usable
 * inside OnInit.
 */
using System;
using System.Collections.Generic;
using Interface.Base;

/// <summary>
/// 控制器基类：注入manager后OnInit，AddListener监听Dispatcher的事件
/// </summary>
public abstract class BaseListenController : IController
{
    protected Manager manager;

    public abstract int ModelId { get; }
    public abstract void InjectModel(IModel modelI);
    public abstract int[] OtherModelId { get; }
    public abstract void InjectOtherModels(List<IModel> modelsI);
    public abstract EventDispatcher Dispatcher { get; }

    public void InjectManager(IManager managerI)
    {
        // A manager that is not a Manager leaves this field null.
        manager = managerI as Manager;
        OnInit();
    }

    public virtual void OnInit()
    {
    }

    protected void AddListener(string type, Action<IEvent> listener)
    {
        Dispatcher.AddEventListener(type, listener);
    }

    public void Dispose()
    {
    }
}
