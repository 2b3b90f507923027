/*
 * Drives army screens and naming. Each Open* call builds a fresh ViewInfo and sends it as event
 * data, and name and head changes are wrapped in pb requests dispatched as events. Random naming
 * runs as a loop with the caller: UpdateIsRepeat receives whether a name is taken and, while it
 * is, asks again with a new random name.
 */
using Interface.Base;
using System.Collections.Generic;
using pb;

public class BattleArmyModel : EventDispatcher, Interface.Base.IModel
{
	public const string CHANGE_ARMY_NAME = "changeArmyName";
    public static string EVENT_OPEN_LEVEL_UP_VIEW = "EVENT_OPEN_LEVEL_UP_VIEW";
    public static string CHANGE_ARMY_HEAD = "CHANGE_ARMY_HEAD";
    public static string REQUIRED_IS_REPEAT = "REQUIRED_IS_REPEAT";
    public static string UPDATE_IS_REPEAT = "UPDATE_IS_REPEAT";
    public bool isFirstChangeName;
    public Dictionary<string, object> teamTemplateDic;
    public int requiredNameCount;//随机请求次数
    public string randomNickName;
    public int Id
    {
        get
        {
            return (int)EnumModel.Id.battleArmy;

        }
    }

    public void OpenView()
    {
        ViewInfo viewInfo = new ViewInfo();
        viewInfo.viewType = "mainPanel";
        DispatchEvent(new CustomEvent("eventOpenView", viewInfo));    
    }

    public void OpenLevelUp()
    {
        ViewInfo viewInfo = new ViewInfo();
        viewInfo.viewType = "levelUp";
        DispatchEvent(new CustomEvent(EVENT_OPEN_LEVEL_UP_VIEW, viewInfo));
    }

    public void OpenChangeName(bool showCancel=true)
    {
        ViewInfo viewInfo = new ViewInfo();
        viewInfo.viewType = "changeName";
        viewInfo.data = showCancel;
        DispatchEvent(new CustomEvent("eventOpenView", viewInfo));
    }
    public void OpenChangeHead()
    {
        ViewInfo viewInfo = new ViewInfo();
        viewInfo.viewType = "changeHead";
        DispatchEvent(new CustomEvent("eventOpenView", viewInfo));
    }
    
    public void ChangeArmyName(string name)
    {
    	cs_10011 req = new cs_10011();
		req.nick_name = name;
		DispatchEvent(new CustomEvent(CHANGE_ARMY_NAME, req));
    }

    public TeamTemplate GetTeamTemplate(string teamLevel)
    {
        // Keyed by team level as a string; an unknown level returns null.
        if (teamTemplateDic.ContainsKey(teamLevel))
        {
            return teamTemplateDic[teamLevel] as TeamTemplate;
        }
        return null;
    }

    /// <summary>
    /// 更换头像
    /// </summary>
    /// <param name="headId"></param>
    internal void ChangeArmyHead(int headId)
    {
        cs_10014 req = new cs_10014() { head_id = headId };
        DispatchEvent(new CustomEvent(CHANGE_ARMY_HEAD, req));
    }

    /// <summary>
    /// Asks whether a name is taken. It is private and reached only from UpdateIsRepeat.
    /// </summary>
    private void RequiredIsRepeat(string name)
    {
        cs_10024 req = new cs_10024 { nick_name = name };
        DispatchEvent(new CustomEvent (REQUIRED_IS_REPEAT, req));
    }

    /// <summary>
    /// When the name is taken, draws another random name and asks again. After more than 1000
    /// attempts, counted over this instance's life, it stops with no event. When the name is free,
    /// it fires UPDATE_IS_REPEAT so listeners can read randomNickName.
    /// </summary>
    internal void UpdateIsRepeat(bool isRepeat)
    {
        
        if (isRepeat)
        {
            requiredNameCount++;
            if (requiredNameCount > 1000) { return; }
            randomNickName = Battle.Singleton<BattleArmyName>.inst.GetName();            
            RequiredIsRepeat(randomNickName);
        }
        else {  DispatchEvent(new CustomEvent(UPDATE_IS_REPEAT)); }
    }
}
