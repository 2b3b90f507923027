/*
 * Shows a popup with a description and a looping effect. The effect, label and confirm button are
 * set up once, on the first show. On hiding, the popup asks the guide model to re-check the
 * "SignMain" panel state and destroys the effect.
 */
using Interface.Base;
using UnityEngine;
using System.Collections.Generic;

public class TaskVipPanel : PopContainer {

	private UIEffectDisplay wingRing;
	private GuideModel guideModel;
	//---Component------
	private UILabel txtDesc;
	//---no Component
	private bool mInitDone = false;

	public override int[] OtherModelId {
		get {
			return new int[] {
				(int)EnumModel.Id.guide,
			};
		}
	}

	public override void InjectOtherModels (List<Interface.Base.IModel> modelsI) {
		this.guideModel = modelsI[0] as GuideModel;
	}
	protected override void ToShow () {
		isShowCoverPanel = true;
		isShowTweenDown = true;
		base.ToShow ();
		if (isShowing) {
			if (!mInitDone) {
				mInitDone = true;
				wingRing = NGUITools.AddMissingComponent<UIEffectDisplay> (Find ("wingRing"));
				wingRing.targetTexture = (wingRing.GetComponent<UITexture> ());
				txtDesc = Find<UILabel>("txt_desc");
				UIEventListener.Get (Find ("btnConfirm")).onClick = OnClose;
			}
			// The effect is replayed on every show, because hiding destroys it.
			wingRing.PlayEffect (16001, new Vector3 (0, 0, 5));
		} else {
			if (guideModel != null) {
				guideModel.DispatchEvent (new CustomEvent (GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "SignMain"));
			}
			wingRing.DestroyEffect ();
		}
	}

	/// <summary>
	/// Show(true) must come first, because txtDesc is only found during the first show.
	/// </summary>
	public void Open(string desc) {
		Show (true);
		txtDesc.text = desc;
	}
}
