/*
 * Opens the hero-gather view when the injected model raises "eventOpenView". On the first open it
 * loads the view prefab and its atlases; while the view exists, later opens reuse it.
 * ViewInfo.viewType then picks the info panel or the main panel to show. InjectManager
 * dereferences the model, so InjectModel must run before it. Closing the view unsubscribes, drops
 * the reference and destroys the UI view, so the next open loads it again. OnCharactorComplete
 * places a loaded character model under the viewport in place of a placeholder cube.
 */
using UnityEngine;
using System;
using Interface.Base;


/// <summary>
/// 英雄之门的控制类
/// </summary>
public class HeroGatherController : IController, ISocketHandler, IModelInjection, IManagerInjection, IDisposable
{
    private HeroGatherModel model;
    private Manager manager;
    private bool show3DCameraInit;
    private HeroGatherView heroGetherView;
    private ViewInfo viewInfo;
    private UIViewport viewPort;
    private GameObject curShowModel;
    private Vector3 showPos;
    private float showX;
    private float showY;
    private float showZ;

    public void Dispose()
    {
     
    }

    /// <summary>
    /// 接收界面打开的事件(传参:要打开的界面的ViewInfo类)
    /// </summary>
    /// <param name="obj"></param>
    void OpenView(IEvent obj)
    {
        // Kept in a field because OpenViewResult may run later as the load callback and reads it
        // from here.
        viewInfo = (ViewInfo)obj.eventData;

        if (!heroGetherView)
        {
            // The loaded GameObject is passed to OpenViewResult, which attaches the view component
            // to it.
            ViewUtils.LoadView("HeroGatherView", "HeroGatherViewAtlas|HeroCommonViewAtlas2", OpenViewResult, false, true);
        }
        else
        {
            OpenViewResult();
        }
    }

    /// <summary>
    /// obj is used only when no view exists yet; the direct call from OpenView passes null and
    /// relies on heroGetherView already being set.
    /// </summary>
    void OpenViewResult(GameObject obj = null)
    {
        if (!heroGetherView)
        {
            heroGetherView = obj.AddComponent<HeroGatherView>();
            heroGetherView.AddEventListener("eventClose", OnViewClose);
            heroGetherView.Show(true);
        }

        // "heroInfoPanel" requires eventData's data to be a HeroTemplate; any viewType other than
        // these two shows only the view itself.
        if (viewInfo.viewType == "heroInfoPanel")
        {
            HeroTemplate heroTemplate = (HeroTemplate)viewInfo.data;
            heroGetherView.heroGatherHeroInfoPanel.heroTemplate = heroTemplate;
            heroGetherView.heroGatherHeroInfoPanel.Show();
        }

        if (viewInfo.viewType == "mainPanel")
        {
            heroGetherView.heroGatherMainPanel.Show();
        }
    }

    private void OnViewClose(IEvent e)
    {
        // Unsubscribing before nulling the reference keeps a closed view from calling back into
        // this controller.
        heroGetherView.RemoveEventListener("eventClose", OnViewClose);
        heroGetherView = null;
        // Because heroGetherView is now null, the next OpenView loads the prefab again rather than
        // reusing this one.
        manager.resourceManager.DestroyUIView("HeroGatherView", "HeroGatherViewAtlas");
    }

    void OnCharactorComplete(GameObject obj)
    {
        curShowModel = obj;

        Transform parent = viewPort.transform;
        //在这里只是UI的model才会和视口关联，然后才在camera的可视范围，其他地方的model不要做参考
        obj.SetActive(true);
        obj.transform.parent = parent;
        obj.rigidbody.useGravity = false;
        obj.transform.localPosition = showPos;
        // Rotate adds to the model's current rotation rather than setting an absolute one.
        obj.transform.Rotate(showX, showY, showZ);
        //移除占位的cube
        Transform cube = parent.FindChild("Cube");
        // Hides the placeholder once the real model is parented; if no child named "Cube" exists,
        // cube is null and this line throws.
        cube.gameObject.SetActive(false);
        obj.transform.localScale = new Vector3(1, 1, 1);
    }

    #region IController的实现
    public int ModelId
    {
        get { return (int)EnumModel.Id.heroGather; }
    }

    public void InjectModel(IModel modelI)
    {
        model = modelI as HeroGatherModel;
    }

    public int[] OtherModelId
    {
        get { return new int[0]; }
    }

    public void InjectOtherModels(System.Collections.Generic.List<IModel> modelsI)
    {
        
    }

    public void InjectManager(IManager managerI)
    {
        manager = managerI as Manager;

        // Runs after InjectModel has set model; the template map is shared through the model with
        // the view panels.
        model.HeroTemplateDic = manager.templateManager.GetTemplateMap<HeroTemplate>();

        #region 监听视图的事件
        model.AddEventListener("eventOpenView", OpenView);
        #endregion
    }

    #endregion

    #region ISocketHandler的实现
    /// <summary>
    /// 处理接收到的socket消息
    /// </summary>
    /// <param name="cmdCode">代码生成器的code</param>
    /// <param name="proto">内容</param>
    public void handleSocketMsg(int cmdCode, object proto)
    {

    }
    #endregion
}
