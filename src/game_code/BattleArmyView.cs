/*
 * Team view container that finds its main, head-change and rename child panels; when the rename
 * panel closes while the main panel is hidden, it dispatches EVENT_CLOSE on the main panel as
 * well.
 */
using UnityEngine;
using Interface.Base;
//战队
public class BattleArmyView : PopContainer
{

	//主界面
	public BattleArmyMainPanel mainPanel;

	//修改头像
	public BattleArmyChangeHead changeHead;
	
	//修改名称
	public BattleArmyChangeName changeName;

	public BattleArmyView()
	{
	}

	private void Awake()
	{
		this.mainPanel = this.FindChild<BattleArmyMainPanel>("MainPanel");
		this.changeHead = this.FindChild<BattleArmyChangeHead>("ChangeHead");
		this.changeName = this.FindChild<BattleArmyChangeName>("ChangeName");
		this.changeName.AddEventListener(EVENT_CLOSE,OnCloseChangeName);
	}
	
    void OnCloseChangeName(IEvent obj)
	{
		//如果不是激活修改昵称界面
		if(!mainPanel.isShowing)
		{
			mainPanel.DispatchEvent(new CustomEvent(PopContainer.EVENT_CLOSE));
		}
	}
}
