/*
 * One row of the level-up popup, holding an old and a new value label.
 */
using UnityEngine;

public class BattleArmyLevelUpItem : UIContainer
{
	private BattleArmyModel model;

	/// <summary>
	/// Public so BattleArmyLevelUp can write the text; Awake fills both labels from the children
	/// named "old" and "new".
	/// </summary>
	public UILabel oldValue;

	public UILabel newValue;

	public BattleArmyLevelUpItem()
	{
	}

	private void Awake()
	{
		oldValue = Find<UILabel>("old");
		newValue = Find<UILabel>("new");
	}

	public override void Start()
	{
		base.Start();
	}


	public override int ModelId { get { return (int)EnumModel.Id.battleArmy; } }

	/*
     * 战队模块，用户模型
     * */
	public override void InjectModel(Interface.Base.IModel modelI)
	{
		this.model = modelI as BattleArmyModel;
	}
}
