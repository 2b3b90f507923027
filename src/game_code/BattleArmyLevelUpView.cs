/*
 * Popup container that finds its level-up detail panel under the child named LevelUp.
 */
using UnityEngine;
//战队升级显示
public class BattleArmyLevelUpView : PopContainer
{
	//升级信息界面
	public BattleArmyLevelUp levelUp;

	public BattleArmyLevelUpView()
	{
	}

	private void Awake()
	{
		levelUp = this.FindChild<BattleArmyLevelUp>("LevelUp");
	}
}
