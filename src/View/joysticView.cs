/*
 * Shows the joystick view when its model dispatches eventOpenView. The view is loaded once and
 * gets a RockerView attached; after that it is shown or hidden according to the model's
 * viewInfo.isShow.
 */
using System.Collections.Generic;
using Utils;
using Interface.Base;
using UnityEngine;
public class JoystController : System.IDisposable, IController, IModelInjection, IManagerInjection
{

    private RockerView rockerView=null;
	private Manager manager;
	private JoysModel model;

    /// 接口约定ID列表
    public int ModelId
    {
        get
        {
            return (int)EnumModel.Id.joys;
        }
    }

    /// 注入Model实例
    public void InjectModel(IModel modelI)
    {
        model = modelI as JoysModel;
    }

    /// 注入Manager实例
    public void InjectManager(IManager managerI)
    {
        manager = managerI as Manager;
        // This uses model, so InjectModel must run before InjectManager.
        model.AddEventListener("eventOpenView", OpenView);
    }
    private void OpenView(IEvent obj)
    {
        // Unity's object test treats a destroyed view as absent, so the view is loaded again.
        if (rockerView)
        {
            OpenViewResult();
        }
        else
        { 
            ViewUtils.LoadView("RockerView", "RockerViewAtlas",OpenViewResult);
        }
    }

    private void OpenViewResult(GameObject obj=null)
    {
        if (!rockerView)
        {
            // On the first load only, the loaded object receives the RockerView component; later
            // calls reuse it.
            rockerView = obj.AddComponent<RockerView>();
        }
        ViewInfo info = model.viewInfo;
        rockerView.Show(info.isShow);
    }




    /// 注入其它Model实例
    public void InjectOtherModels(List<IModel> modelsI)
    {
         
    }

    /// 获取其它依赖ModelID列表
    public int[] OtherModelId
    {
        get { return null; }
    }
	public void Dispose () {
	}
}
