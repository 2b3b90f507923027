/*
 * Two-valued battle states: control mode, end status, play or pause, and in or out.
 */
using UnityEngine;
using Battle;

public enum BattleControllType
{
    NORMAL = 0,
    AUTO = 1,
}

public enum BattleEndStatus
{
    NONE,
    ENDING,
}

public enum BattleRadioState
{
    PLAY = 0,
    PAUSE = 1,
}

public enum BattleState
{
    OUT = 0,
    IN = 1,
}
