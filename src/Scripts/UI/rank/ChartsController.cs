/*
 * Controls the rank chart screen. It listens on the charts model for an open event, loads
 * ChartsView on first use, and then shows the panel that the model's viewInfo names. Only
 * "mainPanel" is handled; other view types load the view and show nothing more. InjectManager
 * subscribes through the model, so InjectModel must run first. No socket codes are registered, and
 * handleSocketMsg is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using pb;
using Interface.Base;



public class ChartsController : IController, ISocketHandler {
	private ChartsModel model;
	private Manager manager;
	private ChartsView chartsView;

	public int ModelId {
		get {
			return (int)EnumModel.Id.charts;
		}
	}

	public void InjectModel(IModel modelI){
		this.model = modelI as ChartsModel;
	}

	public int[] OtherModelId{
		get {
			return new int[]{};
		}
	}

	public void InjectOtherModels(List<IModel> modelsI){
	}

	public void Dispose(){
	}

	private void OpenView(IEvent obj){
		if (!this.chartsView) {
			// Loaded with an empty atlas name, unlike the chat view.
			ViewUtils.LoadView("ChartsView", string.Empty, OpenViewResult);
        }
		else
			OpenViewResult();
    }
    private void OpenViewResult(GameObject obj = null){
		if(!this.chartsView){
			this.chartsView = obj.AddComponent<ChartsView>();
			this.chartsView.Show();
		}
		ViewInfo viewInfo = this.model.viewInfo;
		// viewInfo has to be set on the model before the open event fires.
		switch(viewInfo.viewType){
			case "mainPanel":
				this.chartsView.chartsMainPanel.Show();
				break;
		}
	}

	public void InjectManager(IManager managerI){
		this.manager = managerI as Manager;
		model.AddEventListener("eventOpenView", OpenView);
	}

	public void handleSocketMsg(int cmdCode, object proto){
	}
}
