/*
 * Main panel of the charts view. It shows with a cover panel and holds the injected charts model;
 * UpdateShow checks for a model and does nothing more.
 */
using UnityEngine;
using pb;
using Interface.Base;

public class ChartsMainPanel : PopContainer {
	private ChartsModel model;

	private void Awake(){
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        base.ToShow();
    }

    public override void Start(){
		base.Start();
	}

	public override int ModelId {
		get {
			return (int)EnumModel.Id.charts;
		}
	}

	public override void InjectModel(IModel modelI){
		this.model = modelI as ChartsModel;
	}
    private void UpdateShow(IEvent obj = null){
		if(this.model == null){
			return;
		}
    }
}
