/*
 * Represents one row in the task list. Awake finds the toggle button, name label and finished
 * sprite, and TaskMainPanel reads and sets them directly. TaskMainPanel also assigns the template,
 * which is what sorting and selection read.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaskTaskItem : UIContainer {
	private TaskModel model;
	
	public UIButton btnBg;
	public UILabel nameLab;
	public UISprite finish;
	private TaskTemplate _taskTemplate;

	private void Awake () {
		btnBg = Find<UIButton>("btnBg");
		nameLab = Find<UILabel>("Label");
		finish = Find<UISprite>("finish");
	}
	/// <summary>
	/// Set by TaskMainPanel when the row is built. Sorting, selection and guide lookup all read
	/// task_id from here.
	/// </summary>
	public TaskTemplate taskTemplate {
		get { return _taskTemplate; }
		set { _taskTemplate = value; }
	}

	public override void Start () {
		base.Start ();
	}
	public override int ModelId {
		get { return (int)EnumModel.Id.task; }
	}
	
	public override void InjectModel (Interface.Base.IModel modelI) {
		this.model = modelI as TaskModel;
	}
	
	public override int[] OtherModelId {
		get { return new int[]{ (int)EnumModel.Id.user, (int)EnumModel.Id.system }; }
	}
	
	public override void InjectOtherModels (List<Interface.Base.IModel> modelsI) {}
}
