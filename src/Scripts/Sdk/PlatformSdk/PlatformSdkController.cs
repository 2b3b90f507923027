/*
 * Opens the platform SDK view when its model raises "eventOpenView". InjectModel must come before
 * InjectManager, which subscribes on the model. The first open loads the view prefab through
 * ViewUtils, and the result callback then adds and shows the view. Later opens reuse the existing
 * view. Socket messages and other models are not used.
 */
using System.Collections.Generic;
using Interface.Base;
using Utils;

public class PlatformSdkController : IController, ISocketHandler
{
    private PlatformSdkModel model;
    private PlatformSdkView platformSdkView;
    private Manager manager;

    #region 监听后端返回的的网络消息
    //================< 接收后端返回的网络消息 >============================

    public void handleSocketMsg(int cmdCode, object proto)
    {
    }
    #endregion

    #region IController 成员

    public int ModelId
    {
        get
        {
            return (int)EnumModel.Id.platformSdk;
        }
    }

    public void InjectModel(IModel modelI)
    {
        model = modelI as PlatformSdkModel;
    }

    public int[] OtherModelId
    {
        get
        {
            return new int[] { };
        }
    }

    public void InjectOtherModels(List<IModel> modelsI)
    {
    }

    public void Dispose() 
    {
    }

    #endregion

    private void OpenView(IEvent obj)
    {
        if (platformSdkView == null)
        {
            // The loader later calls OpenViewResult with the loaded GameObject.
            ViewUtils.LoadView("PlatformSdkView", "", OpenViewResult, false, true);
        }
        else
        {
            // With no argument obj stays null, which is fine because the view already exists.
            OpenViewResult();
        }
    }

    private void OpenViewResult(UnityEngine.GameObject obj = null)
    {
        if (platformSdkView == null)
        {
            // The component is added only on the first load, so obj must be the loaded object
            // here.
            platformSdkView = obj.AddComponent<PlatformSdkView>();
            platformSdkView.Show(true);
        }

        ViewInfo viewInfo = model.viewInfo;
        switch (viewInfo.viewType)
        {
            // Only "mainPanel" shows a panel. Any other viewType leaves the panels as they are.
            case "mainPanel":
                platformSdkView.platformSdkMainPanel.Show();
                break;
        }
    }

    /// <summary>
    /// 注入自己的Manager
    /// </summary>
    /// <param name="managerI"></param>
    public void InjectManager(IManager managerI) 
    {
        manager = managerI as Manager;
        // Needs model to be set already by InjectModel.
        model.AddEventListener("eventOpenView", OpenView);
    }
}
