/*
 * Sets up globals and keeps a client clock in step with the server. InjectManager passes the
 * manager to the static utilities and subscribes to model events. It registers the socket handler
 * and loads the font and common views; the common view then opens login and loading. A time
 * request goes out when the login or system model raises its event, and the reply starts ticking.
 * Scene id changes trigger scene loading, and readiness toggles a UI object. InjectManager reads
 * loginModel, model and sceneModel, so both model injections must come first.
 */
using System;
using System.Collections.Generic;
using Interface.Base;
using pb;
using UnityEngine;
using Battle;

public class SystemController : IDisposable,IController,ISocketHandler,IModelInjection,IManagerInjection,IRenderTick,ITick
{
	private SystemModel model;
	private LoginModel loginModel;
	private InstanceModel instanceModel;
    private SceneModel sceneModel;
    private Manager manager;

    public static PopContainer commonView;

    /// <summary>
    /// The real time and the server time taken from the last CSTIME reply; every later estimate is
    /// measured from them.
    /// </summary>
    private float initRealTime;
    private int initServerTime;
    /// <summary>
    /// Real time of the last push to the model, which limits pushes to one per second.
    /// </summary>
    private float updateRealTime;

    public SystemController()
	{
	}

    /// <summary>
    /// Runs once ticking starts. For example, with server_now 1000 received at real time 50, a tick
    /// at 53.4 pushes (int)3.4 + 1000 = 1003. The network state is refreshed on every tick.
    /// </summary>
    void ITick.Update(int count, float deltaTime)
    {
        float curRealTime = Time.realtimeSinceStartup;

        float diffTime = curRealTime - updateRealTime;

        if (diffTime >= 1.0f)
        {
            updateRealTime = Time.realtimeSinceStartup;
            model.UpdateServerTime((int)(updateRealTime - initRealTime) + initServerTime);
        }

        model.UpdateNetWorkState();
    }

    #region IController implementation
	
	public int ModelId
	{
		get{
			return (int)EnumModel.Id.system;
		}
    }
    
    public void InjectModel(IModel modelI)
	{
		model = modelI as SystemModel;
	}
	
	public int[] OtherModelId 
	{
		get{
			return new int[]{
                (int)EnumModel.Id.login,
                (int)EnumModel.Id.instance,
                (int)EnumModel.Id.scene
            };
		}
	}
	
	/// <summary>
	/// The indexes follow the order of OtherModelId.
	/// </summary>
	public void InjectOtherModels(List<IModel> modelsI)
	{
		loginModel = modelsI[0] as LoginModel;
		instanceModel = modelsI[1] as InstanceModel;
        sceneModel = modelsI[2] as SceneModel;
	}
	
	public void Dispose()
	{
	}

    #endregion

    #region interface

    public void InjectManager(IManager managerI)
    {
        manager = managerI as Manager;

        IconUtils.manager = manager;
        DynamicAtlasUtils.manager = manager;
        ViewUtils.resourceManager = manager.resourceManager;
        TimerUtils.manager = manager;

        loginModel.AddEventListener(LoginModel.EVENT_ROLELOGIN_STATE, RequestServerTime);
        model.AddEventListener(SystemModel.EVENT_REQUEST_SERVER_TIME, RequestServerTime);

        sceneModel.AddEventListener("eventSceneReadyChange", OnSceneReady);
        sceneModel.AddEventListener(SceneModel.EVENT_SCENE_ID_CHANGE, OnSceneIdChange);

        manager.socketManager.RegisterListener((int)SocketCmd.CSTIME, this);
        manager.tickManager.AddTick(Singleton<CameraHelper>.inst);

        LoadCommon();
    }

    private void LoadSomeRes()
    {
        manager.resourceManager.GetUIView("FontView", delegate(GameObject go) { });
        manager.resourceManager.GetUIAtlas("CommonViewAtlas", delegate(GameObject go) { }, false);
        manager.resourceManager.GetUIView("CommonView", delegate(GameObject go) { });
        manager.resourceManager.GetUIAtlas("LoginViewAtlas", delegate(GameObject go) { }, false);
        manager.resourceManager.GetUIAtlas("LoginBgViewAtlas", delegate(GameObject go) { }, false);
        manager.resourceManager.GetUIView("LoginView", delegate(GameObject go) { });
        manager.resourceManager.GetUIView("LoadingView", delegate(GameObject go) { });
    }

    /// <summary>
    /// Both loads finish through callbacks. The font view supplies commonFont, and the common view
    /// opens login and loading.
    /// </summary>
    private void LoadCommon()
    {
        ViewUtils.LoadView("FontView", string.Empty, LoadFontViewResult);
        ViewUtils.LoadView("CommonView", "CommonViewAtlas", LoadCommonResult);
    }

    private void LoadFontViewResult(GameObject obj)
    {
        ViewUtils.commonFont = GameUITools.FindChild<UILabel>(obj, "fontLabel").trueTypeFont;
    }

    /// <summary>
    /// Keeps the popup container in a static field so other code can reach it.
    /// </summary>
    private void LoadCommonResult(GameObject obj)
    {
        commonView = NGUITools.AddMissingComponent<PopContainer>(obj);
        commonView.Show();

        //show login panel
        loginModel.OpenLoginPanel(true);

        OpenLoadingView();
    }

    public void OpenLoadingView()
    {
        ViewUtils.LoadView("LoadingView", string.Empty, OpenLoadingViewResult);
    }

    private void OpenLoadingViewResult(GameObject obj = null)
    {
        LoadingView loadingView = NGUITools.AddMissingComponent<LoadingView>(obj);
        loadingView.parent = GameUITools.ui.gameObject;
        loadingView.resourceManager = manager.resourceManager;
        loadingView.Show();
        LoadingView.ins = loadingView;
    }
    //场景id改变：加载场景和预加载资源，完成后场景就绪
    private void OnSceneIdChange(IEvent obj)
    {
        int sceneId = sceneModel.sceneId;
        manager.resourceManager.GetScene(sceneId, sceneModel.preLoadInfos, delegate(UnityEngine.Object scene)
        {
            if (sceneModel.sceneId == sceneId)
            {
                sceneModel.sceneReady = true;
            }
        });
    }

    /// <summary>
    /// The ready-change event also fires when the scene becomes not ready, and that case is
    /// ignored.
    /// </summary>
    private void OnSceneReady(IEvent obj)
    {
        if (!sceneModel.sceneReady)
        {
            return;
        }

        if (sceneModel.sceneId == 45001)
        {
            GameUITools.nobattle.gameObject.SetActive(true);
        }
        else
        {
            GameUITools.nobattle.gameObject.SetActive(false);
        }
    }


    private void RequestServerTime(IEvent obj)
    {
        cs_10004 p = new cs_10004();

        manager.socketManager.Send((int)SocketCmd.CSTIME, p);
    }
	
	/// <summary>
	/// A CSTIME reply resets the time baseline, pushes the exact server time and starts the ticks.
	/// </summary>
	public void handleSocketMsg(int cmdCode, object proto)
	{
		switch (cmdCode)
        {
            case (int)SocketCmd.CSTIME:
                {
                    initServerTime = (proto as sc_10004).server_now;
                    initRealTime = Time.realtimeSinceStartup;
                    updateRealTime = Time.realtimeSinceStartup;

                    model.UpdateServerTime(initServerTime);
                    manager.tickManager.AddRenderTick(this);

                    break;
                }

        }
    }

    #endregion
}
