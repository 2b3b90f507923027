/*
 * Holds state for this mode; apart from Id it has no methods. It defines event names for requests,
 * view changes and server replies, and keeps the chosen and current battle type and level,
 * three-slot arrays and the latest battle results. Callers read and write the public fields
 * directly.
 */
using Interface.Base;
using System.Collections.Generic;
using pb;

/// <summary>
/// 永恒之井模型
/// </summary>
public class TheWellOfEtemityModel : EventDispatcher, IModel
{
    public const string REQUEST_SYNC = "request_sync";
    public const string REQUEST_BEGIN = "request_begin";
    public const string REQUEST_REPORT = "request_report";
    public const string REQUEST_SYNC_ALL = "request_sync_all";

    public const string UPDATE_VIEW = "update_view";
    public const string CLOSE = "close_view";
    public const string OPEN_ENTER = "open_enter";


    public const string ON_SYNC = "on_sync";
    public const string ON_FIGHT_RESULT = "on_fight_result";

    public int chooseType = 0;
    public int chooseLevel = 0;

    public int nowBattleType = 0;
    public int nowBattleLevel = 0;

    /// <summary>
    /// leftTimes, nextTime and isOpenList each have exactly three slots, so only indexes 0 to 2 are
    /// valid.
    /// </summary>
    public int[] leftTimes = new int[3];
    public int[] nextTime = new int[3];

    public bool[] isOpenList = new bool[3];

    private List<instance_battle> _resultPackage = new List<instance_battle>();
    public string Detail = "这里是永恒之井";

    public List<instance_battle> ResultPackage
    {
        get { return _resultPackage; }
        // The setter replaces the list outright and accepts null.
        set { _resultPackage = value; }
    }
    public int MaxTimes = 5;

    public int Id
    {
        get
        {
            return (int)EnumModel.Id.the_well_of_etemity;
        }
    }

    public Dictionary<string, object> TemplateMap { get; set; }

    public TemplateManager templateManager { get; set; }
}
