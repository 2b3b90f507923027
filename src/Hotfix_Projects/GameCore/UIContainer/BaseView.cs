/*
 * Subclasses override the id properties and Inject hooks; the defaults request no model. The
 * dispatcher is created only by the first AddEventListener, so removing or dispatching before that
 * does nothing. While playing, destruction runs Dispose unless OnApplicationQuit came first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Interface.Base;

/// <summary>
/// 界面基类：Start时（Awake之后）按ModelId/OtherModelId取得模块数据，自带事件派发
/// </summary>
public class BaseView : MonoBehaviour, IModelInjection, IDisposable
{
    public EventDispatcher dispatcher;
    private bool isInjected;

    public virtual int ModelId
    {
        get { return (int)EnumModel.Id.none; }
    }

    public virtual void InjectModel(IModel modelI)
    {
    }

    public virtual int[] OtherModelId
    {
        get { return null; }
    }

    public virtual void InjectOtherModels(List<IModel> modelsI)
    {
    }

    public virtual void Start()
    {
        // If Injector.ins is still null, isInjected stays false and a later Start call can inject.
        if (!isInjected && Injector.ins != null)
        {
            isInjected = true;
            Injector.ins.Inject(this);
        }
    }

    public void AddEventListener(string type, Action<IEvent> listener)
    {
        if (dispatcher == null)
        {
            dispatcher = new EventDispatcher(this);
        }
        dispatcher.AddEventListener(type, listener);
    }

    public void RemoveEventListener(string type, Action<IEvent> listener)
    {
        if (dispatcher != null)
        {
            dispatcher.RemoveEventListener(type, listener);
        }
    }

    public void DispatchEvent(IEvent e)
    {
        if (dispatcher != null)
        {
            dispatcher.DispatchEvent(e);
        }
    }

    public virtual void Dispose()
    {
        // Drops all listeners with the dispatcher; a later AddEventListener creates a fresh one.
        dispatcher = null;
    }

    bool isQuit = false;
    void OnDestroy()
    {
        if (Application.isPlaying && !isQuit)
        {
            Dispose();
        }
    }

    void OnApplicationQuit()
    {
        isQuit = true;
    }
}
