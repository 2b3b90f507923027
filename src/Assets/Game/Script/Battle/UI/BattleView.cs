/*
 * Holds the battle screen's five child panels, looked up by child name in Awake, and satisfies
 * Battle.IRadio with explicit members that do nothing.
 */
using UnityEngine;
using Interface.Base;

/// <summary>
/// 战斗界面
/// </summary>
public class BattleView : PopContainer, Battle.IRadio
{
    //主界面
    public BattleMainPanel battleMainPanel;
    //停止界面
    public BattleStopPanel battleStopPanel;
    //胜利界面
    public BattleWinPanel battleWinPanel;
    //失败界面
    public BattleLosePanel battleLosePanel;
    //Boss头像界面
    public BattleBossPanel battleBossPanel;

    private void Awake()
    {
        battleMainPanel = this.FindChild<BattleMainPanel>("mainPanel");
        battleStopPanel = this.FindChild<BattleStopPanel>("stopPanel");
        battleBossPanel = this.FindChild<BattleBossPanel>("bossPanel");
        battleWinPanel = this.FindChild<BattleWinPanel>("winPanel");
        battleLosePanel = this.FindChild<BattleLosePanel>("losePanel");
    }

    #region IRadio 成员

    /// <summary>
    /// Every IRadio member is a no-op: the actions are empty and the pausing, playing and stoping
    /// flags always report false.
    /// </summary>
    void Battle.IRadio.Pause()
    {
    }

    bool Battle.IRadio.pausing
    {
        get { return false; }
    }

    void Battle.IRadio.Play()
    {
    }

    bool Battle.IRadio.playing
    {
        get { return false; }
    }

    void Battle.IRadio.Stop()
    {
    }

    bool Battle.IRadio.stoping
    {
        get { return false; }
    }

    void Battle.IRadio.Update(int count, float deltaTime)
    {
    }

    /// <summary>
    /// The getter always returns 0 and the setter discards the value, so speed changes have no
    /// effect on this view.
    /// </summary>
    public float speed
    {
        get
        {
            return 0f;
        }
        set
        {
        }
    }

    #endregion
}
