/*
 * Chest model made of two parts. ChestData is a plain record of one box's free-open limit and
 * count, timers and costs. ChestModel keeps the day's remaining count, the last open result and
 * its item list, and waiting and free flags. Its only action raises the open-view event, which
 * carries no payload.
 */
using System.Collections.Generic;
using Interface.Base;
using pb;

public class ChestData
{
    public int boxId;
    public int freeLimit;
    public int freeCount;
    public int currentTime;
    public int overTime;
    public int costType;
    public int cost;
    public int tenCost;

    public ChestData()
    {
    }
}
public class ChestModel : EventDispatcher, IModel
{
    #region 常量
    public const string EVENT_OPEN_VIEW = "eventOpenView";

    public const string REFRESH_VIEW = "refresh_model";

    public const string SYNC_STATE = "sync_state";

    public const string OPEN_CHEST = "open_chest";

    public const string SURE_PANEL = "sure_panel";

    public const string AWARD_SHOW = "award_show";

    public const string CHECK_FREE = "check_free";
    #endregion
    #region 变量
    public int todayLeftTime;
    public int[] NextFree = { 0,1,2};
    public ChestOpenInfo LastOpenInfo;
    public List<boxitem_get> itemList;
    public bool isWaitAwarding = false;
    public bool hasFree = false;
    #endregion
    #region 构造函数
    public ChestModel()
    {
    }
    #endregion
    #region 方法

    public int Id
    {
        get { return (int)EnumModel.Id.chest; }
    }
    #endregion

    public void OpenView()
    {
        DispatchEvent(new CustomEvent(EVENT_OPEN_VIEW));
    }
}
